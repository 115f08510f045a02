/*
 * Holds one page of a song listing: its songs, a date and the page numbers.
 */
using System;
using System.Collections.Generic;

namespace PrinoZa.Entities
{
    public class SongPage
    {
        public DateTime Date { get; set; }

        public int Page { get; set; }

        public int NextPage { get; set; }

        public int TotalPages { get; set; }

        public List<SongBase> Songs { get; set; }
    }
}
