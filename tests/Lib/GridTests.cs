/*
 * Drives BasicDbGrid and DbGrid on a visible form. It covers binding a People collection, the
 * columns built from its View, selection, removal, filtering, swapping the data source, and the
 * search box on DbGrid's tool strip. Show hosts each control on a form that the test closes in its
 * finally block, and Ids reads back the Person behind each grid row, in display order.
 */
using System.Linq;
using System.Windows.Forms;
using NETCommon.DataAccessLayer;
using Xunit;

namespace Tests.Lib
{
    public class GridTests
    {
        private static T Show<T>(T control) where T : Control
        {
            Form f = new Form { Width = 600, Height = 400 };
            control.Dock = DockStyle.Fill;
            f.Controls.Add(control);
            f.Show();
            // Pumping pending messages lets the form create its handles and finish binding before
            // the test inspects any rows.
            Application.DoEvents();
            return control;
        }

        private static int[] Ids(DataGridView g)
        {
            // Every row must have a bound Person. A new-row placeholder would have none, which is
            // why the basic grid is created with AllowUserToAddRows false.
            return g.Rows.Cast<DataGridViewRow>().Select(r => ((Person)r.DataBoundItem).Id).ToArray();
        }

        [Fact]
        public void BasicGrid_BindsSelectsAndRemoves()
        {
            BasicDbGrid grid = Show(new BasicDbGrid { AllowUserToAddRows = false });
            try
            {
                People people = new People { People.P(1, "Ann"), People.P(2, "Bob") };
                grid.Init(people);
                Assert.Equal(new[] { "Id", "Name", "Score", "Born", "Active" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
                Assert.IsType<DataGridViewCheckBoxColumn>(grid.Columns["Active"]);
                // Active is the last column, and it fills the remaining width.
                Assert.Equal(DataGridViewAutoSizeColumnMode.Fill, grid.Columns["Active"].AutoSizeMode);
                Assert.Equal("Bob", grid.Rows[1].Cells["Name"].Value);

                Person cy = People.P(3, "Cy");
                // The true argument selects the added item, which is why Cy is then the selected
                // object.
                grid.Add(cy, true);
                Assert.Equal(new[] { 1, 2, 3 }, Ids(grid));
                Assert.Same(cy, grid.GetSelectedObject());
                Assert.Equal(new XmlDataObject[] { cy }, grid.GetSelectedObjects());
                Assert.Same(people[0], grid.GetObjectAtIndex(0));
                // An index past the last row returns null instead of throwing.
                Assert.Null(grid.GetObjectAtIndex(3));

                grid.RemoveCurrent();
                Assert.Equal(new[] { 1, 2 }, Ids(grid));
                // Removal reaches the bound collection as well as the grid.
                Assert.Equal(2, people.Count);

                // SetFilter takes the same filter text as People.Filter, and an empty string shows
                // every row again.
                grid.SetFilter("Name=b");
                Assert.Equal(new[] { 2 }, Ids(grid));
                grid.SetFilter("");
                Assert.Equal(new[] { 1, 2 }, Ids(grid));

                grid.SetObjects(new[] { People.P(8, "Hal") });
                Assert.Equal(new[] { 8 }, Ids(grid));
                // Setting the original collection back restores its rows.
                grid.SetObjects(people);
                Assert.Equal(new[] { 1, 2 }, Ids(grid));
            }
            finally { grid.FindForm().Close(); }
        }

        [Fact]
        public void DbGrid_SearchBoxFilters()
        {
            DbGrid grid = Show(new DbGrid());
            try
            {
                grid.Init(new People { People.P(1, "Ann", 5), People.P(2, "Bob", 12), People.P(3, "Abe", 20) });
                ToolStripComboBox fields = grid.ToolStrip.Items.OfType<ToolStripComboBox>().Single();
                ToolStripTextBox text = grid.ToolStrip.Items.OfType<ToolStripTextBox>().Single();
                // The hidden Id column (object) cannot be searched.
                Assert.Equal(new[] { "Name", "Score", "Born", "Active" }, fields.Items.Cast<DataGridViewColumn>().Select(c => c.Name));
                // The text box stays disabled until a field is picked.
                Assert.False(text.Enabled);

                fields.SelectedIndex = 0;
                Assert.True(text.Enabled);
                text.Text = "a";
                // On Name, 'a' selects Ann and Abe but not Bob, ignoring case.
                Assert.Equal(new[] { 1, 3 }, Ids(grid.Grid));

                fields.SelectedIndex = 1;
                // Picking another field clears the text, and with it the filter.
                Assert.Equal("", text.Text);
                Assert.Equal(new[] { 1, 2, 3 }, Ids(grid.Grid));
                text.Text = ">10";
                Assert.Equal(new[] { 2, 3 }, Ids(grid.Grid));
                text.Text = ">";
                // An operator with no number filters nothing, so all three rows remain.
                Assert.Equal(3, grid.Grid.Rows.Count);
                text.Text = "12";
                // A bare number is an equality test, so only Bob's 12 matches.
                Assert.Equal(new[] { 2 }, Ids(grid.Grid));
            }
            finally { grid.FindForm().Close(); }
        }
    }
}
