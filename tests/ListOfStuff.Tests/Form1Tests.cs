/*
 * Runs Form1 as a real shown window: tests open forms through Open, drive them by calling the
 * protected On* event raisers through reflection or by PerformClick, and pump the message loop so
 * the handlers have run before anything is asserted. The constructor deletes the list file and the
 * Width/Height registry values so every test starts from defaults. Dispose disposes every form
 * opened and writes back what was there before. Parallel runs are turned off because all tests
 * share that one file, that registry key and the process-wide Application message loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using List_of_Stuff;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ListOfStuff.Tests
{
    /// <summary>
    /// Drives Form1 as InitializeComponent wires it, raising the controls' own events on a shown
    /// form; puts back the list file and the registry values that the program changes.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        const string ListFile = "c:\\stufflist.txt";
        const string Key = @"HKEY_CURRENT_USER\SOFTWARE\List Of Stuff";

        /// <summary>
        /// These are read when the fields are initialized, before the constructor body deletes the
        /// file and values, so Dispose can put back the machine's own state; null means the file or
        /// value was absent.
        /// </summary>
        readonly byte[] savedList = File.Exists(ListFile) ? File.ReadAllBytes(ListFile) : null;
        readonly object savedWidth = Registry.GetValue(Key, "Width", null);
        readonly object savedHeight = Registry.GetValue(Key, "Height", null);
        /// <summary>
        /// Every form a test creates is added here, so Dispose still disposes it when an assertion
        /// fails partway.
        /// </summary>
        readonly List<Form> forms = new List<Form>();

        public Form1Tests()
        {
            File.Delete(ListFile);
            SetSize(null, null);
        }

        public void Dispose()
        {
            forms.ForEach(f => f.Dispose());
            File.Delete(ListFile);
            if (savedList != null)
                File.WriteAllBytes(ListFile, savedList);
            SetSize(savedWidth, savedHeight);
        }

        static void SetSize(object width, object height)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\List Of Stuff"))
            {
                foreach (var value in new[] { Tuple.Create("Width", width), Tuple.Create("Height", height) })
                {
                    // A null removes the value, and the false argument means a value that is
                    // already missing throws nothing; any other object is written as given, so an
                    // int is stored as a DWORD.
                    if (value.Item2 == null)
                        key.DeleteValue(value.Item1, false);
                    else
                        key.SetValue(value.Item1, value.Item2);
                }
            }
        }

        Form1 Open()
        {
            var form = new Form1();
            forms.Add(form);
            form.Show();
            // DoEvents lets Load and the first paint finish before the test inspects the form.
            Application.DoEvents();
            return form;
        }

        static void Raise(object target, string method, EventArgs e)
        {
            // Picks the overload whose one parameter is exactly the argument's runtime type, for
            // example OnKeyPress(KeyPressEventArgs), so the event goes through the control's own
            // handlers as real input would.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(target, new object[] { e });
            Application.DoEvents();
        }

        // The window manager answers a change of window state in its own time.
        static bool Until(Func<bool> condition)
        {
            // Polls up to 100 times, 50 ms apart, so about five seconds, and pumps messages
            // between checks; the last call reports whether the condition finally held.
            for (int i = 0; i < 100 && !condition(); i++)
            {
                System.Threading.Thread.Sleep(50);
                Application.DoEvents();
            }
            return condition();
        }

        static void Enter(Form1 form, string text)
        {
            form.TextBox1.Text = text;
            // A carriage return is the character the Enter key produces; Handled set to true shows
            // that the form consumed it.
            var e = new KeyPressEventArgs('\r');
            Raise(form.TextBox1, "OnKeyPress", e);
            Assert.True(e.Handled);
        }

        // Acts once on the first shown form of type T while run() keeps its message loop going.
        static void WhenShown<T>(Action run, Action<T> act) where T : Form
        {
            T shown = null;
            // Idle fires whenever the loop that run() keeps going runs out of messages, so act can
            // work on the form while run() has not yet returned; the null check makes act run only
            // once.
            EventHandler idle = (s, e) =>
            {
                if (shown == null && (shown = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null)
                    act(shown);
            };
            Application.Idle += idle;
            try
            {
                run();
            }
            finally
            {
                // Removed in finally so a handler that holds this test's variables never fires
                // during a later test.
                Application.Idle -= idle;
            }
        }

        static string[] Items(Form1 form) => form.ListBox1.Items.Cast<string>().ToArray();

        [Fact]
        public void StartShowsAnEmptyListAtTheDesignerSizeWithTheTrayIconHidden()
        {
            // Built without Open so the size can be read before Show, when Load could apply a
            // stored size; the constructor has deleted the stored size, so the designer size must
            // remain.
            var form = new Form1();
            forms.Add(form);
            var designed = form.Size;
            form.Show();
            Application.DoEvents();

            Assert.Equal("List", form.Text);
            Assert.Empty(form.ListBox1.Items);
            Assert.Equal(designed, form.Size);
            Assert.False(form.NotifyIcon1.Visible);
        }

        [Fact]
        public void EnterAddsTheTextToTheEndOfListAndFileButNotAnEmptyBox()
        {
            var form = Open();
            Enter(form, "milk");
            Enter(form, "eggs");
            // Empty input must add neither an item nor a line to the file.
            Enter(form, "");

            Assert.Equal(new[] { "milk", "eggs" }, Items(form));
            Assert.Equal("", form.TextBox1.Text);
            Assert.Equal(new[] { "milk", "eggs" }, File.ReadAllLines(ListFile));
        }

        [Fact]
        public void TheSavedListIsLoadedInOrderByTheNextStart()
        {
            var first = Open();
            Enter(first, "bread");
            Enter(first, "apples");
            first.Close();

            // The second Open builds a new Form1, which must read back the file that the first one
            // wrote.
            Assert.Equal(new[] { "bread", "apples" }, Items(Open()));
        }

        [Fact]
        public void DoubleClickRemovesTheSelectedItemAndWithNoneSelectedLeavesAll()
        {
            File.WriteAllLines(ListFile, new[] { "a", "b", "c" });
            var form = Open();

            // Index -1 means nothing is selected, and the double-click must then remove nothing.
            form.ListBox1.SelectedIndex = -1;
            Raise(form.ListBox1, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(new[] { "a", "b", "c" }, Items(form));
            Assert.Equal(new[] { "a", "b", "c" }, File.ReadAllLines(ListFile));

            form.ListBox1.SelectedIndex = 1;
            Raise(form.ListBox1, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(new[] { "a", "c" }, Items(form));
            Assert.Equal(new[] { "a", "c" }, File.ReadAllLines(ListFile));
        }

        [Fact]
        public void ClearEmptiesTheListAndTheFile()
        {
            File.WriteAllLines(ListFile, new[] { "a", "b" });
            var form = Open();

            form.Button2.PerformClick();

            Assert.Empty(form.ListBox1.Items);
            // Length 0 rather than a missing file: clearing leaves the file in place but empties
            // it.
            Assert.Equal(0, new FileInfo(ListFile).Length);
        }

        [Fact]
        public void MinimisingHidesToTheTrayAndTheIconOrShowBringsItBack()
        {
            var form = Open();
            // Each way of restoring is tried from a fresh minimise, so both the tray icon's
            // double-click and the Show menu item are checked.
            var restores = new Action[]
            {
                () => Raise(form.NotifyIcon1, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)),
                () => form.ShowToolStripMenuItem.PerformClick(),
            };
            foreach (var restore in restores)
            {
                form.WindowState = FormWindowState.Minimized;
                // The window manager handles the minimise, so the test waits for the result
                // instead of checking at once.
                Assert.True(Until(() => !form.Visible));
                Assert.True(form.NotifyIcon1.Visible);

                restore();
                Assert.True(Until(() => form.WindowState == FormWindowState.Normal));
                Assert.True(form.Visible);
                Assert.False(form.NotifyIcon1.Visible);
            }
        }

        [Fact]
        public void AboutOpensTheAboutBoxWithNameAndVersionAndOkClosesIt()
        {
            var form = Open();
            AboutBox1 about = null;
            string[] shown = null;
            // The labels are read and OK is pressed from the Idle hook, inside the message loop
            // that keeps running while the click is handled.
            WhenShown<AboutBox1>(() => form.AboutToolStripMenuItem.PerformClick(), box =>
            {
                about = box;
                shown = new[] { box.LabelProductName.Text, box.LabelVersion.Text };
                box.OKButton.PerformClick();
            });

            Assert.Equal(new[] { "List Of Stuff", "Version 1.0.0.4" }, shown);
            Assert.False(about.Visible);
        }

        [Fact]
        public void ResizeEndStoresTheSizeThatTheNextStartApplies()
        {
            var form = Open();
            form.Size = new Size(600, 450);
            // Setting Size in code does not raise ResizeEnd, which normally follows a user's drag,
            // so the event is raised directly.
            Raise(form, "OnResizeEnd", EventArgs.Empty);

            // Registry.GetValue returns a DWORD as a boxed int, so it compares equal to 600.
            Assert.Equal(600, Registry.GetValue(Key, "Width", null));
            Assert.Equal(450, Registry.GetValue(Key, "Height", null));
            Assert.Equal(new Size(600, 450), Open().Size);
        }

        [Fact]
        public void ThePlaceIsSavedInTheSettingsOnceTheWindowHasClosed()
        {
            // The user's own stored location is kept and saved back in finally, because this test
            // writes to the real settings.
            var saved = List_of_Stuff.My.MySettings.Default.MainFormLocation;
            try
            {
                // Program.Main runs the program's own message loop; closing the form from the Idle
                // hook ends that loop, and the location is saved on the way out.
                WhenShown<Form1>(Program.Main, form =>
                {
                    form.Location = new Point(123, 45);
                    form.Close();
                });
                // A new MySettings instance reads the stored values again, so this checks what was
                // saved, not the shared Default instance in memory.
                Assert.Equal(new Point(123, 45), new List_of_Stuff.My.MySettings().MainFormLocation);
            }
            finally
            {
                List_of_Stuff.My.MySettings.Default.MainFormLocation = saved;
                List_of_Stuff.My.MySettings.Default.Save();
            }
        }
    }
}
