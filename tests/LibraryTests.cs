/*
 * Checks the regex set library and the binding collection under it. Sets must survive an XML round
 * trip, and a set must apply its enabled items in order. The collection must raise ListChanged for
 * edits, replacements, removals, AddNew, sorting and failed adds, and keep its property index on
 * row positions. The attribute below turns off parallel runs for the whole test assembly, so tests
 * that touch Program's static arguments and regex sets never run at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using PelteDor.Core;
using PelteDor.RegexBatchProcessor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelteDor.LogMonitor.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Items are enabled unless told otherwise, so only a disabled item needs the flag.
        /// </summary>
        private static RegexBatchItem Item(string pattern, string replacement, bool enabled = true)
        {
            return new RegexBatchItem { RegexPattern = pattern, RegexReplacePattern = replacement, Enabled = enabled };
        }

        private static RegexBatchSet Set(string name)
        {
            return new RegexBatchSet { Name = name };
        }

        [Fact]
        public void SavedSetsLoadBackInOrder()
        {
            var sets = new RegexBatchSets();
            var set = Set("first");
            set.BatchItems.Add(Item("a+", "b"));
            set.BatchItems.Add(Item("c", "d", false));
            sets.Add(set);
            sets.Add(Set("second"));
            // GetTempFileName already makes the file; Save opens it with FileMode.Create and
            // writes over it.
            var fileName = Path.GetTempFileName();

            XMLSerializer<RegexBatchSets>.Save(sets, fileName);
            var loaded = XMLSerializer<RegexBatchSets>.Load(fileName);

            // The round trip must keep the sets' order, each item's two patterns, and a false
            // Enabled as well as a true one.
            Assert.Equal(new[] { "first", "second" }, new[] { loaded[0].Name, loaded[1].Name });
            var items = loaded[0].BatchItems;
            Assert.Equal(2, items.Count);
            Assert.Equal(new object[] { "a+", "b", true }, new object[] { items[0].RegexPattern, items[0].RegexReplacePattern, items[0].Enabled });
            Assert.Equal(new object[] { "c", "d", false }, new object[] { items[1].RegexPattern, items[1].RegexReplacePattern, items[1].Enabled });
        }

        [Fact]
        public void ProcessStringAppliesEnabledItemsInOrder()
        {
            var set = Set("chain");
            set.BatchItems.Add(Item("a", "b"));
            set.BatchItems.Add(Item("b", "c"));
            set.BatchItems.Add(Item("c", "d", false));

            // Traced: "ab" becomes "bb" by a to b, then "cc" by b to c; the third item is
            // disabled, so it never turns them into "dd".
            Assert.Equal("cc", set.ProcessString("ab"));
        }

        [Fact]
        public void ItemEditRaisesItemChanged()
        {
            // The collection reports edits made inside its items, not just adds and removals,
            // which is what lets the grids and the log follow a changed pattern.
            var items = new Collection<RegexBatchItem>();
            items.Add(Item("a", "b"));
            items.Add(Item("c", "d"));
            var changes = new List<ListChangedEventArgs>();
            items.ListChanged += (sender, e) => changes.Add(e);

            items[1].RegexPattern = "e";

            // Editing the item at index 1 gives exactly one ItemChanged whose NewIndex is 1.
            var change = Assert.Single(changes);
            Assert.Equal(ListChangedType.ItemChanged, change.ListChangedType);
            Assert.Equal(1, change.NewIndex);

            // A replaced or removed row no longer reports; the replacement does.
            var replaced = items[0];
            items[0] = Item("x", "y");
            replaced.RegexPattern = "f";
            items[0].RegexPattern = "g";
            var removed = items[1];
            items.Remove(removed);
            removed.RegexPattern = "h";

            // Traced: the indexer replacement gives ItemChanged at 0; the edit to the old row
            // gives nothing; the edit to its replacement gives ItemChanged at 0; the removal gives
            // ItemDeleted at 1; the edit to the removed row gives nothing.
            Assert.Equal(new[] { ListChangedType.ItemChanged, ListChangedType.ItemChanged, ListChangedType.ItemChanged, ListChangedType.ItemDeleted },
                changes.ConvertAll(e => e.ListChangedType).ToArray());
            Assert.Equal(new[] { 1, 0, 0, 1 }, changes.ConvertAll(e => e.NewIndex).ToArray());
        }

        [Fact]
        public void AddNewIsAnnouncedOnEndNewAndCancelNewTakesTheRowOut()
        {
            var sets = new RegexBatchSets();
            var changes = new List<ListChangedType>();
            sets.ListChanged += (sender, e) => changes.Add(e.ListChangedType);
            IBindingList list = sets;

            // A row from AddNew stays unannounced until EndNew, so a grid doesn't see a row that
            // may still be cancelled.
            list.AddNew();
            Assert.Empty(changes);
            ((ICancelAddNew)sets).EndNew(0);
            Assert.Equal(ListChangedType.ItemAdded, Assert.Single(changes));

            list.AddNew();
            ((ICancelAddNew)sets).CancelNew(1);
            Assert.Equal(1, sets.Count);
        }

        [Fact]
        public void IndexFindsTheFirstRowWithAValue()
        {
            var sets = new RegexBatchSets();
            var name = TypeDescriptor.GetProperties(typeof(RegexBatchSet))["Name"];
            sets.AddIndex(name);
            sets.Add(Set("a"));
            // AddReturnT hands back the row it added, so Assert.Same below can show FindObject
            // returns that first "b" row and not the later one.
            var b = sets.AddReturnT(Set("b"));
            sets.Add(Set("b"));

            // Find is used both with a property name and with its PropertyDescriptor; with two "b"
            // rows it gives the first, index 1.
            Assert.Equal(1, sets.Find("Name", "b"));
            Assert.Same(b, sets.FindObject(name, "b"));
            Assert.Equal(-1, sets.Find(name, "none"));
            Assert.Null(sets.FindObject(name, "none"));

            // Rows that are removed or inserted keep the index on the rows' positions.
            sets.RemoveAt(2);
            Assert.Equal(1, sets.Find("Name", "b"));
            sets.RemoveAt(0);
            Assert.Equal(0, sets.Find("Name", "b"));
            sets.Insert(0, Set(null));
            sets.Add(Set("c"));
            Assert.Equal(1, sets.Find("Name", "b"));
            Assert.Equal(2, sets.Find("Name", "c"));
        }

        [Fact]
        public void ApplySortOrdersByTheProperty()
        {
            var sets = new RegexBatchSets();
            var name = TypeDescriptor.GetProperties(typeof(RegexBatchSet))["Name"];
            sets.AddIndex(name);
            sets.Add(Set("b"));
            sets.Add(Set("c"));
            sets.Add(Set("a"));
            var changes = new List<ListChangedType>();
            sets.ListChanged += (sender, e) => changes.Add(e.ListChangedType);

            // Traced: b, c, a in descending Name order become c, b, a; one Reset is raised for the
            // whole sort rather than a move per row, and the index follows, so "c" is found at 0.
            sets.ApplySort(name, ListSortDirection.Descending);

            Assert.Equal(new[] { "c", "b", "a" }, new[] { sets[0].Name, sets[1].Name, sets[2].Name });
            Assert.Equal(ListChangedType.Reset, Assert.Single(changes));
            Assert.Equal(0, sets.Find(name, "c"));
        }

        /// <summary>
        /// Has no parameterless constructor, so AddNew has no way to build one.
        /// </summary>
        private class NoDefault
        {
            public NoDefault(int value) { }
        }

        [Fact]
        public void FailedAddNewAndCloneAreReported()
        {
            var list = new Collection<NoDefault>();
            var changes = new List<ListChangedType>();
            list.ListChanged += (sender, e) => changes.Add(e.ListChangedType);

            // ThrowsAny also accepts a type derived from MissingMethodException.
            Assert.ThrowsAny<MissingMethodException>(() => list.AddNew());
            list.Add(new NoDefault(1));

            // The failed AddNew raises nothing and leaves no row behind; only the later Add is
            // announced.
            Assert.Equal(ListChangedType.ItemAdded, Assert.Single(changes));
            // Assert.Throws matches the exact type, so Clone must throw a plain Exception here,
            // not a subclass.
            Assert.Throws<Exception>(() => list.Clone());
        }
    }
}
