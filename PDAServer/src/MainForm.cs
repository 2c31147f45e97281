/*
 * Runs the server's startup in the main window's constructor: it loads settings, starts the
 * connector and the PDA remoting channel, and reports each step on a progress bar, which at its
 * maximum marks startup as finished. A separate thread, SourceSearch, keeps the "PDA Source" combo
 * box in step with the configured user-data server id and blinks the header while that id is not
 * among PDBHandler's known ids. Combo and farm-id edits are written back through XmlHandler and
 * saved at once. Closing sets a shared flag, stops the connector and set-point holder, and waits
 * on closingLock for the search thread's current pass before closing the trace log opened in Load.
 */
namespace PDA_Server
{
    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.IO;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Server_Communicator;

    /// <summary>
    /// Main window of the server.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        private Logger logger = Logger.Instance;

        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem menuItemShowPens;
        private System.Windows.Forms.MenuItem menuItemShowErrorLog;
        private System.Windows.Forms.MenuItem menuItemShowProgressLog;
        private System.Windows.Forms.MenuItem menuItemView;
        private System.Windows.Forms.MenuItem menuItemShowSows;
        private System.Windows.Forms.MenuItem menuItemShowPenLogs;
        private System.Windows.Forms.MenuItem menuItemShowASinglePen;
        private System.Windows.Forms.Label labelPDBServer;
        private System.Windows.Forms.Label labelComboHeader;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.ComboBox comboBoxServerIds;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Pause in milliseconds between checks in SourceSearch once a source is shown, so a
        /// vanished server is noticed on the next check, up to ten seconds later.
        /// </summary>
        private int timeBetweenSourceCheck = 10000;
        private Connector connector;
        /// <summary>
        /// Set only by MainForm_Closing on the UI thread and polled by the SourceSearch thread to
        /// leave its loops; it also keeps Closing from running its shutdown twice.
        /// </summary>
        private bool closeServerHasBeenCalled = false;
        /// <summary>
        /// SourceSearch holds this for each whole pass and MainForm_Closing takes it, so shutdown
        /// waits until the current pass, including its sleep, has finished.
        /// </summary>
        private object closingLock = new object();
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.GroupBox grbFarmId;
        private System.Windows.Forms.NumericUpDown numFarmId;
        private System.Windows.Forms.Label lblFarmId;
        private System.Windows.Forms.Panel pnlShow;

        //Are set in farmidValueChanged  to control if message should show
        private bool shownFarmidChangeWarning = false;
        /// <summary>
        /// Stays false until the constructor has loaded the stored farm id into numFarmId, so the
        /// ValueChanged raised by that assignment shows no restart warning.
        /// </summary>
        private bool farmIdValueSet = false;
        
        public MainForm()
        {
            try
            {
                InitializeComponent();
                comboBoxServerIds.Enabled = false;

                //sets the menudisplay
                if (IDHandler.Instance.FileExists)
                    menuItemView.Visible = true;

                //Setting the mouse to a clock ...
                Show();
                Cursor.Current = Cursors.WaitCursor;
                
                // Enables or disables the GUI components.
                this.EnableOrDisableGUIComponents(false);

                // Each call advances the bar by its Step, 10 by default, out of a Maximum of 200;
                // the five calls before PDBHandler starts reach 50, and a sixth reaches 60 before
                // EndInitialization jumps to 200.
                this.IncrementProgressBar();
                
                this.logger.LogALineToProgressFile("Server startet.");

                // Loads the xmlSettings-file
                XmlHandler.Instance.StartHolder();

                this.IncrementProgressBar();

                // The connector receives this form; the loop after it polls every 10 ms with no
                // timeout, so the UI thread blocks until the connector reports Running.
                this.connector = new Connector(this);
                // The PDA listener takes port 8888 before the remoting channel below picks the first free port from 8888.
                while (!this.connector.Running) Thread.Sleep(10);

                this.IncrementProgressBar();

                logger.LogALineToProgressFile("Userdata server is set to ObdeNixServer " +
                    XmlHandler.Instance.UserDataPDBServerId + ".");
                
                this.IncrementProgressBar();

                // Creates the pda network part.
                StartPdaServiceInterface.Instance.setupNetworkConnections();

                // Starts a threadt that search for pdb servers.
                Thread sourceSearchThread = new Thread(new ThreadStart(this.SourceSearch));
                sourceSearchThread.Start();

                this.IncrementProgressBar();

                // The bar reaches its maximum here only when the PDB holder starts; otherwise the
                // bar stays below it, the View menu stays disabled, and
                // ComboBoxServerIds_SelectedIndexChanged ignores every selection.
                if (PDBHandler.Instance.StartHolder())
                {
                    this.IncrementProgressBar();

                    this.EndInitialization();

                    // Enables or disables the GUI components.
                    this.EnableOrDisableGUIComponents(true);
                }

                // Assigning the stored id raises numFarmId_ValueChanged when it differs from the
                // designer default of 1, which saves the settings again; an id outside 1 to 1000
                // throws and lands in the catch block.
                this.numFarmId.Value = XmlHandler.Instance.FarmId;
                farmIdValueSet = true;

                this.Text = this.Text + " - Farm " + XmlHandler.Instance.FarmId;

                Cursor.Current = Cursors.Default;
                // Re-enabled whether or not PDBHandler started, since it was disabled at the start
                // of the constructor and again by EnableOrDisableGUIComponents(false).
                comboBoxServerIds.Enabled = true;
                SetPointHolder setPointHolder = SetPointHolder.Instance;

            }
            catch (Exception ex)
            {
                if (ex.Message != null)
                {
                    this.logger.LogALineToErrorFile(ex.Message);
                }

                // On a startup failure the label, which otherwise describes the PDA source, shows
                // "User server: 0".
                this.labelPDBServer.Text = "User server: 0";

                ErrorMessageForm erm = new ErrorMessageForm("Startup Error!",
                    "The ImportExport Server failed to start."
                    + ex.Message + ex.StackTrace);
                // ShowDialog is modal, so the constructor does not return until the error dialog
                // is closed; EndInitialization then fills the bar, so the selection handler
                // accepts later choices.
                erm.ShowDialog();
                erm.Dispose();
                this.EndInitialization();
            }
            finally
            {
                // Restores the cursor on every path, including after the error dialog.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuItemView = new System.Windows.Forms.MenuItem();
            this.menuItemShowASinglePen = new System.Windows.Forms.MenuItem();
            this.menuItemShowPens = new System.Windows.Forms.MenuItem();
            this.menuItemShowSows = new System.Windows.Forms.MenuItem();
            this.menuItemShowPenLogs = new System.Windows.Forms.MenuItem();
            this.menuItemShowErrorLog = new System.Windows.Forms.MenuItem();
            this.menuItemShowProgressLog = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.labelPDBServer = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.comboBoxServerIds = new System.Windows.Forms.ComboBox();
            this.labelComboHeader = new System.Windows.Forms.Label();
            this.grbFarmId = new System.Windows.Forms.GroupBox();
            this.numFarmId = new System.Windows.Forms.NumericUpDown();
            this.lblFarmId = new System.Windows.Forms.Label();
            this.pnlShow = new System.Windows.Forms.Panel();
            this.grbFarmId.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFarmId)).BeginInit();
            this.pnlShow.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemView});
            // 
            // menuItemView
            // 
            this.menuItemView.Index = 0;
            this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemShowASinglePen,
            this.menuItemShowPens,
            this.menuItemShowSows,
            this.menuItemShowPenLogs,
            this.menuItemShowErrorLog,
            this.menuItemShowProgressLog,
            this.menuItem1});
            this.menuItemView.Text = "View";
            this.menuItemView.Visible = false;
            // 
            // menuItemShowASinglePen
            // 
            this.menuItemShowASinglePen.Index = 0;
            this.menuItemShowASinglePen.Text = "Show a single pen";
            this.menuItemShowASinglePen.Click += new System.EventHandler(this.ShowASinglePen_Click);
            // 
            // menuItemShowPens
            // 
            this.menuItemShowPens.Index = 1;
            this.menuItemShowPens.Text = "Show pens";
            this.menuItemShowPens.Click += new System.EventHandler(this.ShowPens_Click);
            // 
            // menuItemShowSows
            // 
            this.menuItemShowSows.Index = 2;
            this.menuItemShowSows.Text = "Show sows";
            this.menuItemShowSows.Click += new System.EventHandler(this.ShowSows_Click);
            // 
            // menuItemShowPenLogs
            // 
            this.menuItemShowPenLogs.Index = 3;
            this.menuItemShowPenLogs.Text = "Show PenLogs";
            this.menuItemShowPenLogs.Click += new System.EventHandler(this.ShowPenLogs_Click);
            // 
            // menuItemShowErrorLog
            // 
            this.menuItemShowErrorLog.Index = 4;
            this.menuItemShowErrorLog.Text = "Show Error Log";
            this.menuItemShowErrorLog.Click += new System.EventHandler(this.ShowErrorLog_Click);
            // 
            // menuItemShowProgressLog
            // 
            this.menuItemShowProgressLog.Index = 5;
            this.menuItemShowProgressLog.Text = "Show Progress Log";
            this.menuItemShowProgressLog.Click += new System.EventHandler(this.ShowProgressLog_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 6;
            this.menuItem1.Text = "Test Operationmessage";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // labelPDBServer
            // 
            this.labelPDBServer.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelPDBServer.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelPDBServer.Location = new System.Drawing.Point(8, 128);
            this.labelPDBServer.Name = "labelPDBServer";
            this.labelPDBServer.Size = new System.Drawing.Size(240, 56);
            this.labelPDBServer.TabIndex = 20;
            this.labelPDBServer.Text = "PDA Source is the Ixvario Net Server, from which language data and user data is ret" +
                "reived, when a PDA connects to this server.";
            // 
            // progressBar
            // 
            this.progressBar.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.progressBar.Location = new System.Drawing.Point(8, 104);
            this.progressBar.Maximum = 200;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(240, 16);
            this.progressBar.TabIndex = 24;
            // 
            // comboBoxServerIds
            // 
            this.comboBoxServerIds.BackColor = System.Drawing.SystemColors.ControlLight;
            this.comboBoxServerIds.Location = new System.Drawing.Point(160, 24);
            this.comboBoxServerIds.Name = "comboBoxServerIds";
            this.comboBoxServerIds.Size = new System.Drawing.Size(64, 21);
            this.comboBoxServerIds.TabIndex = 1;
            this.comboBoxServerIds.Text = "Select";
            this.comboBoxServerIds.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ComboBoxServerIds_KeyUp);
            this.comboBoxServerIds.Click += new System.EventHandler(this.ComboBoxServerIds_Click);
            this.comboBoxServerIds.SelectedIndexChanged += new System.EventHandler(this.ComboBoxServerIds_SelectedIndexChanged);
            // 
            // labelComboHeader
            // 
            this.labelComboHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelComboHeader.Location = new System.Drawing.Point(8, 24);
            this.labelComboHeader.Name = "labelComboHeader";
            this.labelComboHeader.Size = new System.Drawing.Size(88, 16);
            this.labelComboHeader.TabIndex = 27;
            this.labelComboHeader.Text = "PDA Source:";
            // 
            // grbFarmId
            // 
            this.grbFarmId.Controls.Add(this.lblFarmId);
            this.grbFarmId.Controls.Add(this.numFarmId);
            this.grbFarmId.Controls.Add(this.comboBoxServerIds);
            this.grbFarmId.Controls.Add(this.labelComboHeader);
            this.grbFarmId.Location = new System.Drawing.Point(8, 8);
            this.grbFarmId.Name = "grbFarmId";
            this.grbFarmId.Size = new System.Drawing.Size(240, 88);
            this.grbFarmId.TabIndex = 28;
            this.grbFarmId.TabStop = false;
            this.grbFarmId.Text = "Process controller and farmId";
            // 
            // numFarmId
            // 
            this.numFarmId.BackColor = System.Drawing.SystemColors.ControlLight;
            this.numFarmId.Location = new System.Drawing.Point(160, 56);
            this.numFarmId.Maximum = new System.Decimal(new int[] {
                                                                      1000,
                                                                      0,
                                                                      0,
                                                                      0});
            this.numFarmId.Minimum = new System.Decimal(new int[] {
                                                                      1,
                                                                      0,
                                                                      0,
                                                                      0});
            this.numFarmId.Name = "numFarmId";
            this.numFarmId.Size = new System.Drawing.Size(64, 20);
            this.numFarmId.TabIndex = 25;
            this.numFarmId.TabStop = false;
            this.numFarmId.Value = new System.Decimal(new int[] {
                                                                    1,
                                                                    0,
                                                                    0,
                                                                    0});
            this.numFarmId.ValueChanged += new System.EventHandler(this.numFarmId_ValueChanged);
            // 
            // lblFarmId
            // 
            this.lblFarmId.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblFarmId.Location = new System.Drawing.Point(8, 56);
            this.lblFarmId.Name = "lblFarmId";
            this.lblFarmId.Size = new System.Drawing.Size(88, 16);
            this.lblFarmId.TabIndex = 28;
            this.lblFarmId.Text = "Farm id:";
            // 
            // pnlShow
            // 
            this.pnlShow.Controls.Add(this.grbFarmId);
            this.pnlShow.Controls.Add(this.progressBar);
            this.pnlShow.Controls.Add(this.labelPDBServer);
            this.pnlShow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlShow.Location = new System.Drawing.Point(0, 0);
            this.pnlShow.Name = "pnlShow";
            this.pnlShow.Size = new System.Drawing.Size(258, 195);
            this.pnlShow.TabIndex = 29;
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(258, 195);
            this.Controls.Add(this.pnlShow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Menu = this.mainMenu;
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ImportExport";
            this.TransparencyKey = System.Drawing.Color.MediumSpringGreen;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.grbFarmId.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numFarmId)).EndInit();
            this.pnlShow.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void ShowASinglePen_Click(object sender, System.EventArgs e)
        {
            // Each menu handler opens a new modeless window on every click; Show does not wait for
            // it to close.
            ShowASinglePenForm sasp = new ShowASinglePenForm();
            sasp.Show();
        }

        private void ShowPens_Click(object sender, System.EventArgs e)
        {
            ShowPensOrSowsForm pjt = new ShowPensOrSowsForm((int) StaticObjectsType.staticObjectTypePen);
            pjt.Show();
        }

        private void ShowSows_Click(object sender, System.EventArgs e)
        {
            ShowPensOrSowsForm pjt = new ShowPensOrSowsForm((int) StaticObjectsType.staticObjectTypeSow);
            pjt.Show();
        }

        private void ShowErrorLog_Click(object sender, System.EventArgs e)
        {
            ShowErrorOrProgressForm pjt =
                new ShowErrorOrProgressForm((int) DataType.dataTypeError);
            pjt.Show();
        }

        private void ShowProgressLog_Click(object sender, System.EventArgs e)
        {
            ShowErrorOrProgressForm pjt =
                new ShowErrorOrProgressForm((int) DataType.dataTypeProgress);
            pjt.Show();
        }

        private void ShowPenLogs_Click(object sender, System.EventArgs e)
        {
            ShowPenLogsForm spf = new ShowPenLogsForm();
            spf.Show();
        }

        private void ComboBoxServerIds_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Selections take effect only after startup has finished, which is when the progress
            // bar is at its maximum.
            if (this.progressBar.Value == this.progressBar.Maximum)
            {
                // Convert.ToInt32 returns 0 for a null SelectedItem, and 0 is not saved; the log
                // line is still written and then names the unchanged id.
                int tempNumber = Convert.ToInt32(this.comboBoxServerIds.SelectedItem);

                if (tempNumber != 0)
                {
                    XmlHandler.Instance.UserDataPDBServerId = tempNumber;
                    XmlHandler.Instance.SaveSettings();
                }

                this.logger.LogALineToProgressFile("Userdata server has been changed to ObdeNixServer " +
                    XmlHandler.Instance.UserDataPDBServerId + ".");
            }
        }

        private void ComboBoxServerIds_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Disable the event.
            this.comboBoxServerIds.SelectedIndexChanged -= new
                System.EventHandler(this.ComboBoxServerIds_SelectedIndexChanged);
            // The handler is detached first so that clearing and refilling the list, which can
            // change the selected index, does not save a server id.
            this.comboBoxServerIds.Items.Clear();

            // The list is rebuilt from PDBHandler's current ids on every click, so it shows only
            // servers known at that moment.
            foreach (int i in PDBHandler.Instance.PdbIds)
            {
                this.comboBoxServerIds.Items.Add(i);

            }

            // Enables the event.
            this.comboBoxServerIds.SelectedIndexChanged += new
                EventHandler(this.ComboBoxServerIds_SelectedIndexChanged);
            Cursor.Current = Cursors.Default;
        }

        private void ComboBoxServerIds_KeyUp(object sender, KeyEventArgs e)
        {
            // Any key press restores the text to the saved id, so typed text never changes the
            // setting; only picking from the list does.
            this.comboBoxServerIds.Text = XmlHandler.Instance.UserDataPDBServerId.ToString();
        }

        /// <summary>
        /// Watches whether the selected PDA source server is available
        /// </summary>
        private void SourceSearch()
        {
            // Runs on its own thread, so every control read or write goes through Invoke to the UI
            // thread.
            try
            {
                bool seeIfSourceConnectionExists = false;

                while (!this.closeServerHasBeenCalled)
                {
                    lock(this.closingLock)
                    {
                        // While the combo shows "Select", this inner loop looks for the configured
                        // id among the known ids and displays it, which ends the loop.
                        while ((string)this.Invoke((Func<string>)(() => this.comboBoxServerIds.Text)) == "Select")
                        {
                            if (this.closeServerHasBeenCalled)
                                break;
                            
                            foreach (int i in PDBHandler.Instance.PdbIds)
                            {
                                if (i == XmlHandler.Instance.UserDataPDBServerId)
                                {
                                    this.Invoke((MethodInvoker)(() => this.comboBoxServerIds.Text = XmlHandler.Instance.UserDataPDBServerId.ToString()));
                                }
                            }


                            if ((string)this.Invoke((Func<string>)(() => this.comboBoxServerIds.Text)) == "Select" &&
                                !this.closeServerHasBeenCalled)
                            {
                                // Blinks the header in red: the text is blank for 200 ms, then
                                // shown for 500 ms, repeating until a source is shown or closing
                                // starts.
                                this.Invoke((MethodInvoker)(() => this.labelComboHeader.ForeColor = Color.Red));

                                if ((string)this.Invoke((Func<string>)(() => this.labelComboHeader.Text)) == "")
                                {
                                    this.Invoke((MethodInvoker)(() => this.labelComboHeader.Text = "PDA Source :"));
                                    Thread.Sleep(500);
                                }
                                else
                                {
                                    this.Invoke((MethodInvoker)(() => this.labelComboHeader.Text = ""));
                                    Thread.Sleep(200);
                                }
                            }
                        }

                        if (!this.closeServerHasBeenCalled)
                        {
                        this.Invoke((MethodInvoker)(() => this.labelComboHeader.ForeColor = Color.Black));
                        this.Invoke((MethodInvoker)(() => this.labelComboHeader.Text = "PDA Source :"));
                            // Once a source is shown, the header goes back to black and the thread
                            // waits timeBetweenSourceCheck before checking that the configured id
                            // is still known.
                            Thread.Sleep(this.timeBetweenSourceCheck);
                            
                            foreach (int i in PDBHandler.Instance.PdbIds)
                            {
                                if (i == XmlHandler.Instance.UserDataPDBServerId)
                                {
                                    seeIfSourceConnectionExists = true;
                                }
                            }

                            // If the id is gone, resetting the text to "Select" sends the next
                            // pass back into the blinking loop.
                            if (!seeIfSourceConnectionExists)
                                this.Invoke((MethodInvoker)(() => this.comboBoxServerIds.Text = "Select"));
                    // Cleared for the next pass, since only the search above sets it.
                    seeIfSourceConnectionExists = false;
                        }
                        

                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends the thread after it is logged; the loops are not restarted.
                this.logger.LogALineToErrorFile("SourceSearch in MainForm catched an Exception: " + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Set the data navigation componenta in the userinterface to Enabled = true or false.
        /// </summary>
        private void EnableOrDisableGUIComponents(bool trueOrFalse)
        {
            // Only the View menu and the server combo are toggled; the farm-id box stays editable
            // throughout.
            this.menuItemView.Enabled = trueOrFalse;
            this.comboBoxServerIds.Enabled = trueOrFalse;
        }

        /// <summary>
        /// Sets the prosessbar to end of bar (ProgressBar.Maximum)
        /// </summary>
        private void EndInitialization()
        {
            // The selection handler tests for this maximum to treat startup as finished.
            this.progressBar.Value = this.progressBar.Maximum;
        }

        /// <summary>
        /// Advances the progress bar one step while it is below its maximum
        /// </summary>
        public void IncrementProgressBar()
        {
            // Once the bar is full, further calls, including any from outside this form, do
            // nothing.
            if (this.progressBar.Value < this.progressBar.Maximum)
            {
                this.progressBar.PerformStep();
            }
        }

        /// <summary>
        /// Ends the closing of the incomming and outgoing threades, exits the application.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_Closing(object sender, CancelEventArgs e)
        {
            // The flag makes the shutdown run once; a later Closing skips straight to closing the
            // trace.
            if (!this.closeServerHasBeenCalled)
            {
                this.closeServerHasBeenCalled = true;

                // The connector is null when the constructor failed before creating it.
                if (this.connector != null && connector.Running)
                {
                    this.connector.Running = false;
                }

                if (SetPointHolder.Instance.IsRunning)
                    SetPointHolder.Instance.IsRunning = false;

                // Waiting for closingLock lets the SourceSearch pass in progress finish, up to its
                // ten-second sleep, before the form closes.
                lock(this.closingLock)
                {
                    lock(this)
                    {
                        this.Close();
                    }
                }
            }
            // Closes the trace listeners, including the file listener added in MainForm_Load.
            Trace.Close();
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void menuItem1_Click(object sender, System.EventArgs e)
        {

        }

        private void MainForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                // FileMode.Create truncates PdaServerLog.txt in the startup folder on each start,
                // and FileShare.Read lets other programs read it while the server writes.
                FileStream fs = new FileStream(Application.StartupPath +
                    @"\PdaServerLog.txt",
                    FileMode.Create,
                    FileAccess.Write,
                    FileShare.Read);
                Trace.Listeners.Add(new TextWriterTraceListener(fs));
                // AutoFlush writes each trace line to the file at once instead of buffering it.
                Trace.AutoFlush = true;
            }
            catch (Exception ex)
            {
                // A failure to open the file is only logged; the server keeps running without the
                // file trace.
                Logger.Instance.LogALineToErrorFile("TraceSwitch error: " + ex.Message);

            }
        }

        private void numFarmId_ValueChanged(object sender, System.EventArgs e)
        {
            // The restart warning appears at most once per run, and only for changes made after
            // startup loaded the stored id.
            if (!this.shownFarmidChangeWarning && farmIdValueSet)
            {
                MessageBox.Show("You will need to restart the importExport server before " 
                    + "the change will have effect.");
                this.shownFarmidChangeWarning = true;
            }


            // The value is saved on every change, including the one raised by the initial load;
            // the control keeps it within 1 to 1000.
            XmlHandler.Instance.FarmId = (int) this.numFarmId.Value;
            XmlHandler.Instance.SaveSettings();
        }
    }
}
