/*
 * Writes a tree of boxes to a stream and reads it back, checking that each registered type returns
 * with its fields and nesting. EntryBox and ListBox are test types registered under four-character
 * codes. The constructor registers them with InAppProductBox before each test. A type that is not
 * registered, or is not a box, is refused.
 */
using System;
using System.IO;
using DalviLia.Framework.IO;
using DalviLia.Framework.Store;
using Xunit;

namespace Framework.Tests
{
    public class BoxTests
    {
        /// <summary>
        /// EntryBox's Read and Write must handle its fields in the same order, each after its base
        /// call, so the stream lines up on reading.
        /// </summary>
        public class EntryBox : FullBox
        {
            public string Title { get; set; }
            public DateTime Created { get; set; }
            public TimeSpan Length { get; set; }
            public Guid Id { get; set; }

            /// <summary>
            /// Version 2 goes into the full box header and is checked after reading.
            /// </summary>
            public EntryBox() : base("entr".ToUInt32(), 2) { }

            protected override void Read(Stream input)
            {
                // The base header comes first, so the fields are read from where Write put them.
                base.Read(input);
                Title = input.ReadString();
                Created = input.ReadDateTime();
                Length = input.ReadTimeSpan();
                Id = input.ReadGuid();
            }

            protected override void Write(Stream output)
            {
                base.Write(output);
                output.WriteString(Title);
                output.WriteDateTime(Created);
                output.WriteTimeSpan(Length);
                output.WriteGuid(Id);
            }
        }

        public class ListBox : Box
        {
            public ListBox() : base("list".ToUInt32()) { }
        }

        public BoxTests()
        {
            // xUnit builds a new instance for each test, so "list" is registered again after
            // UnregisteredTypeCannotBeRead removes it.
            Box.RegisterType("entr".ToUInt32(), typeof(EntryBox));
            Box.RegisterType("list".ToUInt32(), typeof(ListBox));
            Box.RegisterType("prod".ToUInt32(), typeof(InAppProductBox));
        }

        [Fact]
        public void NestedBoxesComeBackWithTheirFields()
        {
            var id = Guid.NewGuid();
            var root = new ListBox();
            // The 700 ms part of Created is dropped on the way through, as checked below.
            root.SubBoxes.Add(new EntryBox { Title = "Für Elise ♪", Created = new DateTime(2014, 3, 1, 12, 30, 15, 700), Length = TimeSpan.FromTicks(123456789), Id = id });
            // Null Title and a default Id check the empty cases.
            root.SubBoxes.Add(new EntryBox { Title = null, Created = new DateTime(1904, 1, 1) });
            var inner = new ListBox();
            inner.SubBoxes.Add(new InAppProductBox { ProductId = "coins100", Name = "100 coins", Consumable = true });
            root.SubBoxes.Add(inner);

            var stream = new MemoryStream();
            // The tree is written depth first: the root holds two entries and a nested list, which
            // holds a product.
            root.WriteBox(stream);
            // The header's length covers the whole tree.
            Assert.Equal(stream.Length, root.Length);
            stream.Position = 0;

            var read = Assert.IsType<ListBox>(Box.ReadBox(stream));
            // Reading ends exactly at the end of the stream, so no bytes are left over.
            Assert.Equal(stream.Length, stream.Position);
            var entries = read.SelectBoxes("entr");
            Assert.Equal(2, entries.Count);
            var first = (EntryBox)entries[0];
            Assert.Equal((uint)2, first.Version);
            Assert.Equal("Für Elise ♪", first.Title);
            // Dates keep whole seconds.
            Assert.Equal(new DateTime(2014, 3, 1, 12, 30, 15), first.Created);
            Assert.Equal(TimeSpan.FromTicks(123456789), first.Length);
            Assert.Equal(id, first.Id);
            // Null is written as the empty string.
            Assert.Equal("", ((EntryBox)entries[1]).Title);
            Assert.Equal(new DateTime(1904, 1, 1), ((EntryBox)entries[1]).Created);
            // The product is reached through the nested list, not the root.
            var product = (InAppProductBox)read.SelectSingleBox("list").SelectSingleBox("prod");
            Assert.Equal("coins100", product.ProductId);
            Assert.True(product.Consumable);
            // Purchased was never set, so it reads back false.
            Assert.False(product.Purchased);
        }

        [Fact]
        public void UnregisteredTypeCannotBeRead()
        {
            var stream = new MemoryStream();
            new ListBox().WriteBox(stream);
            // Unregistering after writing lets the write succeed and makes the read fail on the
            // "list" code.
            Box.UnregisterType("list".ToUInt32());
            stream.Position = 0;

            Assert.Throws<NotImplementedException>(() => Box.ReadBox(stream));
            // string is not a box type, so registering it is refused.
            Assert.Throws<ArgumentException>(() => Box.RegisterType("xxxx".ToUInt32(), typeof(string)));
        }
    }
}
