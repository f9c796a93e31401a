using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.Plugin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quest.Toad.ToadServerDiscovery.Tests
{
    /// <summary>
    /// Works the plug-in's windows as a user would.
    /// </summary>
    internal static class UI
    {
        /// <summary>
        /// Points the host's data folder at a new empty folder.
        /// </summary>
        public static string NewFolder()
        {
            Plugin.Plugin.ApplicationDataDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            return Plugin.Plugin.ApplicationDataDirectory;
        }

        public static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return All(parent).OfType<T>().Single(control => control.Name == name);
        }

        public static void Click(Form form, string text)
        {
            All(form).OfType<Button>().Single(button => button.Text == text).PerformClick();
        }

        /// <summary>
        /// Runs open; when it shows a form of type T, answer is given that form. Tells whether it
        /// showed one.
        /// </summary>
        public static bool Answer<T>(Action open, Action<T> answer) where T : Form
        {
            bool shown = false;
            EventHandler idle = null;
            idle = delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(shownForm => shownForm.Visible);
                if (form != null)
                {
                    Application.Idle -= idle;
                    shown = true;
                    answer(form);
                }
            };
            Application.Idle += idle;
            try
            {
                open();
            }
            finally
            {
                Application.Idle -= idle;
            }
            return shown;
        }
    }
}
