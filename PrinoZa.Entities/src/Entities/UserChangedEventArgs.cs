/*
 * Carries the previous name to NameChanged handlers; the sender's Name already holds the new
 * value.
 */
using System;

namespace PrinoZa.Entities
{
    public class UserChangedEventArgs : EventArgs
    {
        public string OldName { get; private set; }

        public UserChangedEventArgs(string oldName)
        {
            OldName = oldName;
        }
    }
}
