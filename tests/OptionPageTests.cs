/*
 * Tests the plug-in's option pages through their controls, which Values flattens into one string
 * in control order. RoundTrip starts each page in a new data folder, changes it, saves it and
 * rebuilds it with Reopen to compare the stored values. It then checks that restore-defaults
 * resets only the page and that saving afterwards stores the defaults. Further tests check that
 * saving one page keeps values written by another, and that each page has its help file and topic.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.ServerDiscovery.Engine.Configuration;
using Quest.Toad.Controls;
using Quest.Toad.Settings;
using Quest.Toad.ToadServerDiscovery.Options;
using Xunit;

namespace Quest.Toad.ToadServerDiscovery.Tests
{
    public class OptionPageTests
    {
        /// <summary>
        /// The values of the page's check boxes, numeric fields and login lists, in their order.
        /// </summary>
        private static string Values(Control page)
        {
            // Controls of any other type give null and are dropped. A grid shows as [first
            // cell/second cell,...], with the empty new-row line left out, for example
            // [sqlLoginsControl1/one,sqlLoginsControl2/two].
            return string.Join(" ", UI.All(page).Select(control =>
                control is CheckBox ? ((CheckBox)control).Checked.ToString() :
                control is NumericUpDown ? ((NumericUpDown)control).Value.ToString() :
                control is DataGridView ? "[" + string.Join(",", ((DataGridView)control).Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow).Select(row => row.Cells[0].Value + "/" + row.Cells[1].Value)) + "]" :
                null).Where(value => value != null));
        }

        /// <summary>
        /// A new page that loads the stored settings again.
        /// </summary>
        private static T Reopen<T>() where T : Control, new()
        {
            DiscoveryOptions.SetDiscoveryUserFolder(Path.GetTempPath());
            return new T();
        }

        private static void RoundTrip<T>(string defaults, Action<T> change, string changed) where T : BaseOptionPage, IConfigControl, new()
        {
            // A new, empty data folder, so the first page shows the defaults and not values saved
            // by an earlier test.
            UI.NewFolder();
            T page = new T();
            Assert.Equal(defaults, Values(page));
            change(page);
            page.SaveConfig();

            T stored = Reopen<T>();
            Assert.Equal(changed, Values(stored));
            HyperLinkEdit link = UI.Find<HyperLinkEdit>(stored, "linkRestoreDefaults");
            // OnLinkClicked is LinkLabel's protected method that raises LinkClicked, so invoking
            // it by reflection acts as a click; the call works only if the found control is a
            // LinkLabel.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            Assert.Equal(defaults, Values(stored));
            // Restoring changes only the page on screen: a page rebuilt from storage must still
            // show the changed values.
            Assert.Equal(changed, Values(Reopen<T>()));

            // Once the restored page is saved, storage is expected to hold the defaults again.
            stored.SaveConfig();
            Assert.Equal(defaults, Values(Reopen<T>()));
        }

        private static void Toggle(Control page)
        {
            foreach (CheckBox box in UI.All(page).OfType<CheckBox>())
                box.Checked = !box.Checked;
        }

        [Fact]
        public void GeneralPageStoresAndRestoresItsOptions()
        {
            // Toggle flips all four check boxes, so the changed string is the defaults inverted.
            RoundTrip<GeneralOptionsPage>("False True True True", Toggle, "True False False False");
        }

        [Fact]
        public void DiscoveryPageStoresAndRestoresItsOptions()
        {
            // The order is the domain search timeout, a check box, the ping timeout, then a check
            // box.
            RoundTrip<OptionsDiscoveryPage>("60 True 300 False", page =>
            {
                Toggle(page);
                UI.Find<NumericUpDown>(page, "domainSearchTimeoutBox").Value = 15;
                UI.Find<NumericUpDown>(page, "pingTimeoutBox").Value = 2000;
            }, "15 False 2000 True");
        }

        [Fact]
        public void LoginsPageStoresTwoLoginsOfEachTypeAndNoneWithoutAName()
        {
            RoundTrip<LoginsOptionsPage>("[] False True [] False True", page =>
            {
                Toggle(page);
                foreach (DataGridView grid in UI.All(page).OfType<DataGridView>())
                {
                    // Each grid gets three rows named after the grid's parent control. The row
                    // without a name is expected to be dropped on save, leaving two logins per
                    // grid.
                    grid.Rows.Add(grid.Parent.Name + "1", "one");
                    grid.Rows.Add("", "no name");
                    grid.Rows.Add(grid.Parent.Name + "2", "two");
                }
            }, "[sqlLoginsControl1/one,sqlLoginsControl2/two] True False [winLoginsControl1/one,winLoginsControl2/two] True False");
        }

        [Fact]
        public void SettingsWrittenByOnePageAreReadByTheOthers()
        {
            UI.NewFolder();
            OptionsDiscoveryPage discovery = new OptionsDiscoveryPage();
            UI.Find<NumericUpDown>(discovery, "pingTimeoutBox").Value = 2000;
            discovery.SaveConfig();
            // Saving the logins page and then the general page must keep the ping timeout of 2000
            // written by the discovery page.
            Reopen<LoginsOptionsPage>().SaveConfig();
            Reopen<GeneralOptionsPage>().SaveConfig();
            Assert.Equal("60 True 2000 False", Values(Reopen<OptionsDiscoveryPage>()));
        }

        [Fact]
        public void EachPageHasItsHelpTopic()
        {
            UI.NewFolder();
            // helpTopicProvider is a private field of BaseUserControl, read by reflection.
            FieldInfo field = typeof(BaseUserControl).GetField("helpTopicProvider", BindingFlags.NonPublic | BindingFlags.Instance);
            // Expected keywords are 3 for the general and discovery pages and 4 for the logins
            // page, all in the same help file.
            foreach (Tuple<BaseOptionPage, string> page in new[] { Tuple.Create<BaseOptionPage, string>(new GeneralOptionsPage(), "3"), Tuple.Create<BaseOptionPage, string>(new LoginsOptionsPage(), "4"), Tuple.Create<BaseOptionPage, string>(new OptionsDiscoveryPage(), "3") })
            {
                HelpProvider help = (HelpProvider)field.GetValue(page.Item1);
                Assert.Equal("SQLServerDiscovery.chm", help.HelpNamespace);
                Assert.Equal(HelpNavigator.Topic, help.GetHelpNavigator(page.Item1));
                Assert.Equal(page.Item2, help.GetHelpKeyword(page.Item1));
            }
        }
    }
}
