/*
 * Exercises the People collection as a data-binding list: change notifications through
 * IBindingList, string filters that narrow the visible items without losing edits made through the
 * filtered view, and sorting by property. Each test starts from Sample, four people whose names,
 * scores and birth dates are chosen so that each filter or sort case picks a distinct subset,
 * including one person with a null name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using NETCommon.DataAccessLayer;
using Xunit;

namespace Tests.Lib
{
    public class CollectionTests
    {
        /// <summary>
        /// Person 4 has a null Name and the default birth date 2000-01-01. Person 1 is born at
        /// 10:00, so a date filter has to ignore the time to match it.
        /// </summary>
        private static People Sample()
        {
            return new People { People.P(1, "Ann", 5, "2001-03-04 10:00"), People.P(2, "andy", 2.5m, "2001-03-04"),
                                People.P(3, "Bob", 7, "1999-12-31"), People.P(4, null, 1) };
        }

        [Fact]
        public void BindingList_RaisesListChanged()
        {
            People people = Sample();
            List<string> events = new List<string>();
            // Each event is recorded as its type and index, so the assertion checks both which
            // change was reported and where it happened.
            people.ListChanged += (s, e) => events.Add(e.ListChangedType + " " + e.NewIndex);
            IBindingList list = people;

            // Through IList, as a BindingSource calls it: one event a change.
            list.Add(People.P(5, "Cy"));
            list.Insert(1, People.P(6, "Dee"));
            list.Remove(people[2]);
            list.RemoveAt(0);
            // A new Person with Id 9 is not in the list, so this removes nothing and raises no
            // event; that is why six calls give only five expected events.
            people.Remove(People.P(9, "none"));
            list[1] = People.P(7, "Eve");
            // Traced from [1,2,3,4]: Add gives [1,2,3,4,5], Insert gives [1,6,2,3,4,5], Remove at
            // index 2 drops 2, RemoveAt(0) drops 1, and the set replaces 3 at index 1, leaving
            // [6,7,4,5].
            Assert.Equal(new[] { "ItemAdded 4", "ItemAdded 1", "ItemDeleted 2", "ItemDeleted 0", "ItemChanged 1" }, events);
            Assert.Equal(new[] { 6, 7, 4, 5 }, people.Select(p => p.Id));

            IList readOnly = new ReadOnlyPeople(people.ToArray());
            // With true as its second base argument, the collection rejects writes through the
            // indexer, and the item at index 0 stays Id 6.
            Assert.Throws<InvalidOperationException>(() => readOnly[0] = People.P(8, "Fay"));
            Assert.Equal(6, ((Person)readOnly[0]).Id);
        }

        private class ReadOnlyPeople : XmlDataObjectCollection<Person>
        {
            public ReadOnlyPeople(Person[] items) : base(items, true) { }
            public override void ReadFromXml(XmlElement el) { }
            public override void WriteToXml(XmlWriter writer, bool writeElement) { }
        }

        [Fact]
        public void Filter_KeepsChangesMadeWhileFiltering()
        {
            People people = Sample();
            // Name=a keeps Ann and andy, so the view starts as [1,2].
            people.Filter = "Name=a";
            people.Add(People.P(5, "Cy"));
            people.Insert(1, People.P(6, "Dee"));
            people.RemoveAt(0);
            people.Remove(people[1]);
            people[0] = People.P(7, "Eve", 9);
            // Edits go through the view. Cy is appended and shown even though it does not match,
            // Dee lands before andy, Ann and then andy are removed, and Dee is replaced by Eve,
            // giving [7,5].
            Assert.Equal(new[] { 7, 5 }, people.Select(p => p.Id));

            // A new filter is applied to the whole underlying list, now [7,3,4,5]; only Eve (9)
            // and Bob (7) have a Score above 1.
            people.Filter = "Score>1";
            Assert.Equal(new[] { 7, 3 }, people.Select(p => p.Id));
            people.RemoveFilter();
            // Removing the filter shows the underlying order, in which Dee (now Eve) was inserted
            // at index 1 of the full list.
            Assert.Equal(new[] { 7, 3, 4, 5 }, people.Select(p => p.Id));
        }

        /// <summary>
        /// Name=an matches both Ann and andy, so the match ignores case and does not need the whole
        /// name. An asterisk matches inside the name. Numeric comparisons are strict, so 2.5 is not
        /// above 2.5. A date matches whatever the time. '&gt;' on Name, an unknown property, a
        /// missing value or a missing operator selects nothing.
        /// </summary>
        [Theory]
        [InlineData("Name=an", new[] { 1, 2 })]
        [InlineData("Name=*o*", new[] { 3 })]
        [InlineData("Name>a", new int[0])]
        [InlineData("Score>2.5", new[] { 1, 3 })]
        [InlineData("Score<2.5", new[] { 4 })]
        [InlineData("Score=7", new[] { 3 })]
        [InlineData("Born=2001-03-04", new[] { 1, 2 })]
        [InlineData("Nope=1", new int[0])]
        [InlineData("Score=", new int[0])]
        [InlineData("Score", new int[0])]
        public void Filter_SelectsMatchingItems(string filter, int[] ids)
        {
            People people = Sample();
            int resets = 0;
            // Setting Name=b, setting the case's filter and removing the filter each raise exactly
            // one Reset, which gives the expected three.
            people.ListChanged += (s, e) => { if (e.ListChangedType == ListChangedType.Reset) resets++; };
            people.Filter = "Name=b";
            people.Filter = filter;
            Assert.Equal(ids, people.Select(p => p.Id));

            people.RemoveFilter();
            Assert.Equal(new[] { 1, 2, 3, 4 }, people.Select(p => p.Id));
            Assert.Equal("", people.Filter);
            Assert.Equal(3, resets);
        }

        [Fact]
        public void ApplySort_OrdersByPropertyWithNullsFirst()
        {
            People people = Sample();
            List<ListChangedType> events = new List<ListChangedType>();
            people.ListChanged += (s, e) => events.Add(e.ListChangedType);
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(Person));
            people.ApplySort(props["Name"], ListSortDirection.Ascending);
            // Ascending by Name puts the null name first, then andy before Ann, so the order
            // ignores case: [4,2,1,3].
            Assert.Equal(new[] { 4, 2, 1, 3 }, people.Select(p => p.Id));
            // The whole sort is reported as a single Reset rather than as one event per moved
            // item.
            Assert.Equal(ListChangedType.Reset, Assert.Single(events));
            Assert.True(people.IsSorted);

            people.ApplySort(props["Score"], ListSortDirection.Descending);
            // Descending by Score orders the values 7, 5, 2.5, 1.
            Assert.Equal(new[] { 3, 1, 2, 4 }, people.Select(p => p.Id));
            Assert.Equal(ListSortDirection.Descending, people.SortDirection);
            people.RemoveSort();
            Assert.False(people.IsSorted);
        }
    }
}
