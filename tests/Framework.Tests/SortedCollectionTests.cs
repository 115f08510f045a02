/*
 * Checks SortedCollection. It keeps elements ordered by CompareTo and puts equal keys in insertion
 * order. Contains and Remove find an instance by equality, not by key. A key change is done by
 * removing the element, changing it and adding it back. Both a reference type compared by position
 * and Guid values are used.
 */
using System;
using System.Linq;
using DalviLia.Framework.Collections.Generic;
using Xunit;

namespace Framework.Tests
{
    public class SortedCollectionTests
    {
        /// <summary>
        /// Note compares only Position and does not override Equals, so two notes can have equal
        /// keys and still be different instances.
        /// </summary>
        private class Note : IComparable<Note>
        {
            public int Position;
            public string Name;

            public int CompareTo(Note other)
            {
                return Position.CompareTo(other.Position);
            }
        }

        [Fact]
        public void KeepsOrderAndEqualKeysInInsertionOrder()
        {
            var a = new Note { Position = 5, Name = "a" };
            var b = new Note { Position = 1, Name = "b" };
            var c = new Note { Position = 5, Name = "c" };
            var d = new Note { Position = 3, Name = "d" };
            var list = new SortedCollection<Note> { a, b, c, d };

            // Positions 1, 3, 5, 5 give b, d, a, c, and a comes before c because it was added
            // first.
            Assert.Equal("bdac", string.Concat(list.Select(n => n.Name)));
            Assert.Equal(4, list.Count);
            Assert.Same(a, list[2]);
            // c is last, at index 3, behind a, which has the same key.
            Assert.Equal(3, list.IndexOf(c));
        }

        [Fact]
        public void RemoveTakesThatInstanceAmongEqualKeys()
        {
            var a = new Note { Position = 5, Name = "a" };
            var c = new Note { Position = 5, Name = "c" };
            var twin = new Note { Position = 5, Name = "a" };
            var list = new SortedCollection<Note> { a, c };

            // twin has a's key and name, but it is another instance, so it is neither found nor
            // removed.
            Assert.False(list.Contains(twin));
            Assert.False(list.Remove(twin));
            Assert.True(list.Remove(c));
            Assert.Same(a, list.Single());

            // A moved element is taken out before its key changes and put back after, as
            // SheetElement does.
            list.Add(c);
            list.Remove(a);
            a.Position = 9;
            list.Add(a);
            // c stays at 5 and a now sits at 9, so c comes first.
            Assert.Equal("ca", string.Concat(list.Select(n => n.Name)));
        }

        [Fact]
        public void ValuesAreFoundByEquality()
        {
            var ids = Enumerable.Range(0, 20).Select(i => Guid.NewGuid()).ToList();
            // The collection is filled from a sequence through its constructor.
            var set = new SortedCollection<Guid>(ids);

            Assert.Equal(ids.OrderBy(g => g), set);
            // Guid is a value type compared by Equals, so a copy rebuilt from the bytes is found.
            Assert.True(set.Contains(new Guid(ids[7].ToByteArray())));
            Assert.True(set.Remove(ids[7]));
            Assert.False(set.Contains(ids[7]));
        }
    }
}
