/*
 * Keeps a list of text lines in a window, saving them to a fixed text file and restoring them at
 * start-up. Load first ends the process if another instance with the same executable name is
 * running. It then restores the window size from the registry and fills the list box from the
 * file. Adding text, double-clicking an item or pressing Clear changes the list box and then
 * rewrites the whole file from it, so the list box alone decides what is saved. Minimising hides
 * the window behind a tray icon whose menu restores it, exits, shows the about box or opens web
 * pages. Size is stored in the registry after each resize, and location in application settings
 * through a data binding.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Drawing;
using System.Windows.Forms;
using System.IO;


namespace List_of_Stuff
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class Form1 : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        [System.Diagnostics.DebuggerNonUserCode()]
        public Form1()
        {
            // Handlers are attached before InitializeComponent; Load is only raised later, when
            // the form is first shown, so the controls built below already exist when its handler
            // runs.
            this.FormClosing += this.Form1_FormClosing;
            this.SizeChanged += this.Form1_SizeChanged;
            this.ResizeEnd += this.Form1_ResizeEnd;
            this.Load += this.Form1_Load;

            //This call is required by the designer.
            InitializeComponent();
        }

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block makes sure the base form is disposed even if disposing the
            // component container throws.
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));

            this.Button2 = new System.Windows.Forms.Button();
            this.ListBox1 = new System.Windows.Forms.ListBox();
            this.TextBox1 = new System.Windows.Forms.TextBox();
            this.LinkLabel1 = new System.Windows.Forms.LinkLabel();
            this.NotifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.ContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AESitesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AuctionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.JobsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AppzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Tips = new System.Windows.Forms.ToolTip(this.components);
            this.LinkLabel2 = new System.Windows.Forms.LinkLabel();
            this.ContextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            //Button2
            //
            this.Button2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.Button2.Location = new System.Drawing.Point(390, 7);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(58, 23);
            this.Button2.TabIndex = 1;
            this.Button2.Text = "Clear";
            this.Button2.UseVisualStyleBackColor = true;
            this.Button2.Click += this.Button2_Click;
            //
            //ListBox1
            //
            this.ListBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ListBox1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ListBox1.FormattingEnabled = true;
            this.ListBox1.Location = new System.Drawing.Point(12, 59);
            this.ListBox1.Name = "ListBox1";
            this.ListBox1.Size = new System.Drawing.Size(436, 316);
            this.ListBox1.TabIndex = 2;
            this.ListBox1.DoubleClick += this.ListBox1_DoubleClick;
            //
            //TextBox1
            //
            this.TextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.TextBox1.Location = new System.Drawing.Point(12, 32);
            this.TextBox1.Name = "TextBox1";
            this.TextBox1.Size = new System.Drawing.Size(436, 20);
            this.TextBox1.TabIndex = 3;
            this.TextBox1.KeyPress += this.TextBox1_KeyPress;
            //
            //LinkLabel1
            //
            this.LinkLabel1.AutoSize = true;
            this.LinkLabel1.Location = new System.Drawing.Point(9, 12);
            this.LinkLabel1.Name = "LinkLabel1";
            this.LinkLabel1.Size = new System.Drawing.Size(62, 13);
            this.LinkLabel1.TabIndex = 4;
            this.LinkLabel1.TabStop = true;
            this.LinkLabel1.Text = "AE Projects";
            this.LinkLabel1.LinkClicked += this.LinkLabel1_LinkClicked;
            //
            //NotifyIcon1
            //
            this.NotifyIcon1.ContextMenuStrip = this.ContextMenuStrip1;
            this.NotifyIcon1.Icon = (System.Drawing.Icon)resources.GetObject("NotifyIcon1.Icon");
            this.NotifyIcon1.Text = "List Of Stuff";
            this.NotifyIcon1.Visible = true;
            this.NotifyIcon1.MouseDoubleClick += this.NotifyIcon1_MouseDoubleClick;
            //
            //ContextMenuStrip1
            //
            this.ContextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.AESitesToolStripMenuItem,
                this.AboutToolStripMenuItem,
                this.ShowToolStripMenuItem,
                this.ExitToolStripMenuItem
            });
            this.ContextMenuStrip1.Name = "ContextMenuStrip1";
            this.ContextMenuStrip1.Size = new System.Drawing.Size(116, 92);
            //
            //AESitesToolStripMenuItem
            //
            this.AESitesToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.AuctionsToolStripMenuItem,
                this.SearchToolStripMenuItem,
                this.JobsToolStripMenuItem,
                this.AppzToolStripMenuItem
            });
            this.AESitesToolStripMenuItem.Name = "AESitesToolStripMenuItem";
            this.AESitesToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.AESitesToolStripMenuItem.Text = "AE Sites";
            //
            //AuctionsToolStripMenuItem
            //
            this.AuctionsToolStripMenuItem.Name = "AuctionsToolStripMenuItem";
            this.AuctionsToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.AuctionsToolStripMenuItem.Text = "Auctions";
            //
            //SearchToolStripMenuItem
            //
            this.SearchToolStripMenuItem.Name = "SearchToolStripMenuItem";
            this.SearchToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.SearchToolStripMenuItem.Text = "Search";
            //
            //JobsToolStripMenuItem
            //
            this.JobsToolStripMenuItem.Name = "JobsToolStripMenuItem";
            this.JobsToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.JobsToolStripMenuItem.Text = "Jobs";
            //
            //AppzToolStripMenuItem
            //
            this.AppzToolStripMenuItem.Name = "AppzToolStripMenuItem";
            this.AppzToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.AppzToolStripMenuItem.Text = "Appz";
            //
            //AboutToolStripMenuItem
            //
            this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
            this.AboutToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.AboutToolStripMenuItem.Text = "About";
            this.AboutToolStripMenuItem.Click += this.AboutToolStripMenuItem_Click;
            this.AuctionsToolStripMenuItem.Click += this.AuctionsToolStripMenuItem_Click;
            this.SearchToolStripMenuItem.Click += this.SearchToolStripMenuItem_Click;
            this.JobsToolStripMenuItem.Click += this.JobsToolStripMenuItem_Click;
            this.AppzToolStripMenuItem.Click += this.AppzToolStripMenuItem_Click;
            //
            //ShowToolStripMenuItem
            //
            this.ShowToolStripMenuItem.Name = "ShowToolStripMenuItem";
            this.ShowToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.ShowToolStripMenuItem.Text = "Show";
            this.ShowToolStripMenuItem.ToolTipText = "Just Double Click Icon Next Time";
            this.ShowToolStripMenuItem.Click += this.ShowToolStripMenuItem_Click;
            //
            //ExitToolStripMenuItem
            //
            this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
            this.ExitToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.ExitToolStripMenuItem.Text = "Exit";
            this.ExitToolStripMenuItem.Click += this.ExitToolStripMenuItem_Click;
            //
            //LinkLabel2
            //
            this.LinkLabel2.AutoSize = true;
            this.LinkLabel2.Location = new System.Drawing.Point(77, 12);
            this.LinkLabel2.Name = "LinkLabel2";
            this.LinkLabel2.Size = new System.Drawing.Size(42, 13);
            this.LinkLabel2.TabIndex = 7;
            this.LinkLabel2.TabStop = true;
            this.LinkLabel2.Text = "Donate";
            this.LinkLabel2.LinkClicked += this.LinkLabel2_LinkClicked_1;
            //
            //Form1
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 386);
            this.Controls.Add(this.TextBox1);
            this.Controls.Add(this.LinkLabel1);
            this.Controls.Add(this.ListBox1);
            this.Controls.Add(this.LinkLabel2);
            this.Controls.Add(this.Button2);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", My.MySettings.Default, "MainFormLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Location = My.MySettings.Default.MainFormLocation;
            this.Name = "Form1";
            this.Text = "List";
            this.ContextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        internal virtual System.Windows.Forms.Button Button2 { get; set; }

        /// <summary>
        /// Empties the list and then rewrites the file from it; since the list is already empty the
        /// loop writes nothing, leaving a file with no lines, so the next start also shows an empty
        /// list.
        /// </summary>
        private void Button2_Click(object sender, EventArgs e)
        {
            ListBox1.Items.Clear();
            // Creating a StreamWriter on a path overwrites any existing file, so every save
            // replaces the file with the full current list rather than appending to it.
            w = new StreamWriter("c:\\stufflist.txt");
            for (int i = 0; i < ListBox1.Items.Count; i++)
                NewLateBinding.LateCall(w, null, "WriteLine", new object[] { ListBox1.Items[i] }, null, null, new bool[] { true }, true);
            NewLateBinding.LateCall(w, null, "Close", new object[0], null, null, null, true);
        }

        internal virtual System.Windows.Forms.ListBox ListBox1 { get; set; }

        internal virtual System.Windows.Forms.TextBox TextBox1 { get; set; }

        internal virtual System.Windows.Forms.LinkLabel LinkLabel1 { get; set; }

        internal virtual System.Windows.Forms.NotifyIcon NotifyIcon1 { get; set; }

        internal virtual System.Windows.Forms.ContextMenuStrip ContextMenuStrip1 { get; set; }

        internal virtual System.Windows.Forms.ToolStripMenuItem ExitToolStripMenuItem { get; set; }

        internal virtual System.Windows.Forms.ToolStripMenuItem ShowToolStripMenuItem { get; set; }

        internal virtual System.Windows.Forms.ToolStripMenuItem AboutToolStripMenuItem { get; set; }

        internal virtual System.Windows.Forms.ToolTip Tips { get; set; }
        internal virtual System.Windows.Forms.ToolStripMenuItem AESitesToolStripMenuItem { get; set; }

        internal virtual System.Windows.Forms.ToolStripMenuItem AuctionsToolStripMenuItem { get; set; }

        internal virtual System.Windows.Forms.ToolStripMenuItem SearchToolStripMenuItem { get; set; }

        internal virtual System.Windows.Forms.ToolStripMenuItem JobsToolStripMenuItem { get; set; }

        internal virtual System.Windows.Forms.ToolStripMenuItem AppzToolStripMenuItem { get; set; }

        internal virtual System.Windows.Forms.LinkLabel LinkLabel2 { get; set; }
        /// <summary>
        /// Reader and writer are typed as object, so their Peek, ReadLine, WriteLine and Close
        /// calls go through Visual Basic late binding and are resolved by name at run time; each
        /// load or save replaces the previous instance.
        /// </summary>
        object r;
        object w;


        /// <summary>
        /// Another instance is detected by counting running processes that share this executable's
        /// file name; a count above one means this process is a duplicate and ends itself.
        /// </summary>
        private void CheckInstanceOfApp()
        {
            string ModuleName = Process.GetCurrentProcess().MainModule.ModuleName;
            string AppFile = System.IO.Path.GetFileNameWithoutExtension(ModuleName);
            Process[] procs = Process.GetProcessesByName(AppFile);
            if (procs.Length > 1)
            {
                // The icon is hidden before ending so this duplicate process does not leave its
                // own tray icon behind.
                NotifyIcon1.Visible = false;
                MessageBox.Show("This application is already running.", "stuffdev says");
                Microsoft.VisualBasic.CompilerServices.ProjectData.EndApp();
            }
        }
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            // Minimising hides the window and shows the tray icon; double-clicking the icon or
            // choosing Show reverses this. While the icon shows, the window is being brought back:
            // making a minimised window visible raises SizeChanged, which must not hide it again.
            if (this.WindowState == FormWindowState.Minimized && !NotifyIcon1.Visible)
            {
                this.Visible = false;
                NotifyIcon1.Visible = true;
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            this.CheckInstanceOfApp();
            // Width and Height are written by Form1_ResizeEnd; the size is restored only when both
            // exist, e.g. after a resize to 500 by 400 the next start opens at 500 by 400.
            object width = My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\List Of Stuff", "Width", null);
            object height = My.MyProject.Computer.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\List Of Stuff", "Height", null);
            if (width != null && height != null)
            {
                // Registry values come back as object; converting through string to integer
                // accepts them whether stored as a number or as text.
                this.Size = new System.Drawing.Size(Conversions.ToInteger(Conversions.ToString(width)), Conversions.ToInteger(Conversions.ToString(height)));
            }

            if (File.Exists("c:\\stufflist.txt") == true)
            {
                r = new StreamReader("c:\\stufflist.txt");
                // Peek returns -1 once the stream is exhausted, so every remaining line is added
                // in file order; a file holding lines a and b yields two items, a then b.
                while ((int)NewLateBinding.LateGet(r, null, "Peek", new object[0], null, null, null) > -1)
                {
                    ListBox1.Items.Add(NewLateBinding.LateGet(r, null, "ReadLine", new object[0], null, null, null));
                }
                NewLateBinding.LateCall(r, null, "Close", new object[0], null, null, null, true);
            }
            // The designer makes the icon visible; hiding it here lets Form1_SizeChanged treat a
            // later minimise as one that should move the window to the tray.
            NotifyIcon1.Visible = false;
        }
        private void TextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is the Enter key; marking it handled keeps the text box from processing it, and
            // empty input adds and saves nothing.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                if (TextBox1.TextLength != 0)
                {
                    ListBox1.Items.Add(TextBox1.Text);
                    TextBox1.Clear();
                    // Same save as Button2_Click: the whole list is written one item per line,
                    // replacing the file's previous contents.
                    w = new StreamWriter("c:\\stufflist.txt");
                    for (int i = 0; i < ListBox1.Items.Count; i++)
                        NewLateBinding.LateCall(w, null, "WriteLine", new object[] { ListBox1.Items[i] }, null, null, new bool[] { true }, true);
                    NewLateBinding.LateCall(w, null, "Close", new object[0], null, null, null, true);
                }
            }
        }
        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passing an address to Process.Start opens it with the shell's default handler; the
            // menu handlers below work the same way.
            Process.Start("www.classifieds.example");
        }

        private void NotifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The window is made visible before restoring its state so it comes back at normal
            // size rather than staying minimised; the icon is hidden last (see Form1_SizeChanged).
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            NotifyIcon1.Visible = false;
        }

        /// <summary>
        /// Performs the same restore as NotifyIcon1_MouseDoubleClick, for users who open the tray
        /// menu instead.
        /// </summary>
        private void ShowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            NotifyIcon1.Visible = false;
        }

        private void ListBox1_DoubleClick(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected; the file is still rewritten in that
            // case, with unchanged content.
            if (ListBox1.SelectedIndex != -1)
            {
                ListBox1.Items.RemoveAt(ListBox1.SelectedIndex);
            }
            w = new StreamWriter("c:\\stufflist.txt");
            for (int i = 0; i < ListBox1.Items.Count; i++)
                NewLateBinding.LateCall(w, null, "WriteLine", new object[] { ListBox1.Items[i] }, null, null, new bool[] { true }, true);
            NewLateBinding.LateCall(w, null, "Close", new object[0], null, null, null, true);
        }

        private void AEHomePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("www.classifieds.example");
        }

        private void LinkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AboutBox1 aboutbox = new AboutBox1();
            aboutbox.ShowDialog(this);
        }
        private void AuctionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("www.classifieds.example/auctions");
        }

        private void SearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("www.classifieds.example/search");
        }

        private void JobsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("www.classifieds.example/jobs");
        }

        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tray icon is hidden before the process ends, as in CheckInstanceOfApp.
            NotifyIcon1.Visible = false;
            Microsoft.VisualBasic.CompilerServices.ProjectData.EndApp();
        }

        private void AppzToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("www.classifieds.example/appz");
        }

        private void LinkLabel2_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens a donation page through the default handler, with a fixed recipient, item name
            // and currency in the query string.
            Process.Start("https://www.paypal.com/au/cgi-bin/webscr?cmd=_xclick&business=donate@classifieds.example&item_name=List Of Stuff v1.0.0.4 Donation&currency_code=AUD&notify_url=http://www.classifieds.example/appz/ipn.php");
        }

        private void AboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modally with this form as owner, so the main window takes no input until the
            // about box closes.
            AboutBox1 aboutbox = new AboutBox1();
            aboutbox.ShowDialog(this);
        }
        private void Form1_ResizeEnd(object sender, EventArgs e)
        {
            // ResizeEnd is raised when the user finishes a resize or move drag, so the size is
            // written once then rather than on every intermediate SizeChanged.
            List_of_Stuff.My.MyProject.Computer.Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\List Of Stuff", "Width", this.Size.Width);
            List_of_Stuff.My.MyProject.Computer.Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\List Of Stuff", "Height", this.Size.Height);
        }
    }
}
