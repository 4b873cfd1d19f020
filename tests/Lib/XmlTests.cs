/*
 * Round-trips objects through XML and reads XML back with the library's helpers: data objects to
 * strings and files, object collections, typed DataProperty values and their collections, a
 * PropertyDictionary, and the ElementRW and DbxReader readers. The tests check that loading
 * replaces earlier contents and that foreign or malformed input is skipped or ignored. They also
 * check which bad values fall back on defaults and which throw.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using NETCommon.DataAccessLayer;
using Xunit;

namespace Tests.Lib
{
    public class XmlTests
    {
        /// <summary>
        /// Parses the text into a fresh document and returns its root element, so reader tests can
        /// start from literal XML.
        /// </summary>
        private static XmlElement El(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        [Fact]
        public void DataObject_ToXmlFromXmlToFileFromFile()
        {
            Person p = People.P(7, "Ann", 12.25m, "1990-02-03 04:05:06", false);
            // The root element is named after the class, with no XML declaration in this form.
            string xml = p.ToXml(ConformanceLevel.Document, true);
            Assert.StartsWith("<Person>", xml);
            Person back = new Person();
            // FromXml fills an existing instance rather than returning a new one.
            back.FromXml(xml);
            Assert.Equal(new object[] { 7, "Ann", 12.25m, p.Born, false }, new object[] { back.Id, back.Name, back.Score, back.Born, back.Active });

            string path = Path.GetTempFileName();
            try
            {
                p.ToFile(path);
                // Unlike the string form above, the file starts with an XML declaration.
                Assert.StartsWith("<?xml", File.ReadAllText(path));
                Person fromFile = new Person();
                fromFile.FromFile(path);
                Assert.Equal("Ann", fromFile.Name);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void ObjectsEx_SkipsOtherElementsAndFailingItems()
        {
            People people = new People { People.P(1, "Ann"), People.P(2, "Bob") };
            string xml = people.ToXml(ConformanceLevel.Document, true);
            Assert.StartsWith("<People>", xml);

            // Starts with a stale item to show that FromXml replaces the contents rather than
            // appending.
            People back = new People { People.P(9, "old") };
            // Adds an element of another name, a Person without Id and stray text; only Ann and
            // Bob are expected back, so all three are skipped.
            back.FromXml(xml.Replace("</People>", "<Other><Id>3</Id></Other><Person><Name>no id</Name></Person>text</People>"));
            Assert.Equal(new[] { "Ann", "Bob" }, back.Select(p => p.Name));
        }

        /// <summary>
        /// Numeric text gets group separators and two decimals, 1234.5 becoming "1,234.50"; a null
        /// Text value and an Image value both show as empty text.
        /// </summary>
        [Theory]
        [InlineData(DataPropertyType.Text, "abc", "abc")]
        [InlineData(DataPropertyType.Numeric, "1234.5", "1,234.50")]
        [InlineData(DataPropertyType.DateTime, "2020-05-06 07:08:09", "2020/05/06 07:08:09")]
        [InlineData(DataPropertyType.YesNo, "True", "True")]
        [InlineData(DataPropertyType.Text, null, "")]
        [InlineData(DataPropertyType.Image, "x", "")]
        public void DataProperty_RoundTripsEachType(DataPropertyType type, string value, string text)
        {
            DataProperty p;
            switch (type)
            {
                case DataPropertyType.Numeric: p = new DataProperty("P", decimal.Parse(value)); break;
                case DataPropertyType.DateTime: p = new DataProperty("P", DateTime.Parse(value)); break;
                case DataPropertyType.YesNo: p = new DataProperty("P", bool.Parse(value)); break;
                // Text and Image have no typed constructor here, so the type is given and the
                // value is set afterwards.
                default: p = new DataProperty("P", type) { Value = value }; break;
            }
            DataPropertyCollection c = new DataPropertyCollection { p };
            // The stale "old" entry must be gone after loading, which is what Assert.Single
            // checks.
            DataPropertyCollection back = new DataPropertyCollection { new DataProperty("old", "x") };
            back.FromXml(c.ToXml(ConformanceLevel.Document, true));

            Assert.Single(back);
            Assert.Equal(type, back["P"].Type);
            Assert.Equal(text, back["P"].ToString());
        }

        [Fact]
        public void DataPropertyCollection_KeepsOneEntryPerName()
        {
            DataPropertyCollection c = new DataPropertyCollection { new DataProperty("A", "1"), new DataProperty("B", 2m) };
            DataProperty a = c["A"];
            c.Add(new DataProperty("A", "3"));
            c["B"] = new DataProperty("B", 4m);
            Assert.Equal(2, c.Count);
            // Adding or assigning under an existing name updates the stored instance instead of
            // adding a second entry.
            Assert.Same(a, c["A"]);
            Assert.Equal("3", a.StringValue);
            Assert.Equal(4m, c["B"].DecimalValue);
            // Name lookup is case-sensitive.
            Assert.Null(c["a"]);
            Assert.False(c.Contains("C"));
            // Equality ignores the value: "3" and 9m under the same name compare equal.
            Assert.Equal(new DataProperty("A", 9m), a);

            // A value of another type under an existing name takes that type along.
            c.Add(new DataProperty("A", 1234.5m));
            Assert.Equal(new object[] { DataPropertyType.Numeric, "1,234.50" }, new object[] { a.Type, a.ToString() });
            // The XML keeps the raw number, not the grouped display text.
            Assert.Contains("<Value>1234.5</Value>", c.ToXml(ConformanceLevel.Document, true));
            Assert.Throws<ArgumentNullException>(() => c.Add(null));
        }

        [Fact]
        public void PropertyDictionary_RoundTripAndDefaults()
        {
            PropertyDictionary d = new PropertyDictionary();
            d.WriteInt32("Count", 5);
            d.WriteBool("On", true);
            d.WriteString("Name", "x<y");
            // A non-numeric string, used below to test fallbacks of the typed readers.
            d.WriteString("Bad", "five");

            PropertyDictionary back = new PropertyDictionary();
            back.WriteString("Stale", "s");
            back.FromXml(d.ToXml());
            // "five" read as Int32 gives the supplied default 3 and as bool gives false; the stale
            // key reads as empty, so loading cleared it.
            Assert.Equal(new object[] { 5, true, "x<y", 3, false, "none", "" },
                new object[] { back.ReadInt32("Count"), back.ReadBool("On"), back.ReadString("Name"),
                               back.ReadInt32("Bad", 3), back.ReadBool("Bad"), back.ReadString("Missing", "none"), back.ReadString("Stale") });

            // Empty or malformed input is ignored and leaves the loaded values in place.
            back.FromXml("");
            back.FromXml("<not xml");
            Assert.Equal(5, back.ReadInt32("Count"));
        }

        [Fact]
        public void ElementRW_ReadsWithDefaults()
        {
            ElementRW r = new ElementRW(El("<r><I>12</I><B>yes</B><F>1.5</F><D>2.25</D><M>x</M><T>2020/01/02 03:04:05</T><U>bad</U></r>"));
            // "x" is not a decimal, so GetDecimal returns its default 7; a missing string reads as
            // empty unless a default is given.
            Assert.Equal(new object[] { 12, 4, true, 1.5f, 2.25, 7m, "", "z" },
                new object[] { r.GetInt32("I"), r.GetInt32("None", 4), r.GetBool("B", true), r.GetFloat("F"), r.GetDouble("D"),
                               r.GetDecimal("M", 7m), r.GetString("None"), r.GetString("None", "z") });
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), r.GetDateTime("T"));
            // An unparsable date falls back on the current time rather than throwing.
            Assert.True((DateTime.Now - r.GetDateTime("U")).TotalMinutes < 1);
            Assert.False(r.HasValue("None"));
        }

        [Fact]
        public void DbxReader_RecordsDefaultsAndParseErrors()
        {
            // Read steps only through child elements named "row", passing over text, other
            // elements and comments.
            DbxReader r = new DbxReader(El("<rows><row><Id>1</Id><On>true</On></row>x<other/><!--c--><row><Id>2</Id></row><row><Id>z</Id></row></rows>"), "row");
            Assert.True(r.Read());
            // A missing field such as Name gives the supplied default.
            Assert.Equal(new object[] { 1, true, "d" }, new object[] { r.GetInt32("Id", 0), r.GetBool("On", false), r.GetString("Name", "d") });
            Assert.True(r.Read());
            Assert.Equal(new object[] { 2, false }, new object[] { r.GetInt32("Id", 0), r.GetBool("On", false) });
            Assert.True(r.Read());
            // Unlike ElementRW, an unparsable value throws here instead of falling back on the
            // default.
            Assert.Throws<FormatException>(() => r.GetInt32("Id", 0));
            Assert.False(r.Read());
            // Read keeps returning false once the rows are exhausted.
            Assert.False(r.Read());

            // Without a row name, the element itself is the current record and can be read without
            // calling Read.
            DbxReader one = new DbxReader(El("<row><Id>5</Id></row>"));
            Assert.Equal(5, one.GetInt32("Id", 0));
            Assert.False(one.Read());
            Assert.False(new DbxReader(El("<rows/>"), "row").Read());
        }
    }
}
