/*
 * Holds one dated message with a title, text and a read-more link, sortable by date.
 */
using System;

using DalviLia.Framework.Forms;

namespace PrinoZa.Entities
{
    public class MessageOfTheDay : INotifyPropertyChanged, IComparable
    {
        public DateTime Date { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public Uri ReadMoreLink { get; set; }

        public event EventHandler PropertyChanged;

        /// <summary>
        /// Compares the other date to this one, so an ascending sort puts newest first; null or
        /// non-message arguments return 1.
        /// </summary>
        public int CompareTo(object obj) { MessageOfTheDay other = obj as MessageOfTheDay; return other == null ? 1 : other.Date.CompareTo(Date); }
    }
}
