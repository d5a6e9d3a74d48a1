/*
 * A settings page for the setup tool that stores grabber options in the TV server's settings
 * table, shows them in its controls, and runs a listings download and import on a background
 * worker. On the first activation it reads each setting into its control, lists the enabled
 * analogue cards, wires the worker and removes the Channel Config tab. Later activations do
 * nothing. Save writes every control back as a string setting. Go starts the worker: DoWork reads
 * control values through Invoke, has the grabber build and then process the guide file, and relays
 * its Status events as progress reports that update the bar and text on the page thread.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.IO;
using System.Windows.Forms;

#region MP Includes
using TvControl;
using TvDatabase;
using System.Collections.Generic;
using TvLibrary.Interfaces;
#endregion


namespace SetupTv.Sections
{
    /// <summary>
    /// Overrides the two section activation hooks. The controls are built in the constructor, but
    /// no setting is read until the section is first activated.
    /// </summary>
    public class OzTiVoGrabberSetup : SectionSettings
    {
        #region Properties
        /// <summary>
        /// Owns the two binding sources created in InitializeComponent and is disposed with the
        /// page.
        /// </summary>
        private IContainer components = null;
        #endregion

        #region Fields
        private System.Windows.Forms.GroupBox groupUsernamePassword;
        /// <summary>
        /// Day count for a manual run. doMPImport passes it to CreateTVGuide. The designer limits
        /// it to 1–7.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericDaystoGrab;
        /// <summary>
        /// Day count for scheduled runs, also 1–7. This page only loads and saves it and never
        /// passes it to the grabber.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericDaystoGrabOnSchedule;
        private System.Windows.Forms.Label labelDaysofData;
        private System.Windows.Forms.CheckBox checkRemoveDownloadedFilesAfterImport;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.CheckBox checkForceDownload;
        private System.Windows.Forms.Label lblOzTiVoPassWord;
        private System.Windows.Forms.Label lblOzTivOUserName;
        private System.Windows.Forms.TextBox txtOzTiVoPassWord;
        private System.Windows.Forms.TextBox txtOzTiVoUserName;
        private System.Windows.Forms.TabControl tabControlOzTiVoGrabber;
        private System.Windows.Forms.TabPage tabPageOzTiVoGrabberConfig;
        private System.Windows.Forms.TabPage tabPageMediaPortalOptions;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxBuildTVGuide;
        private System.Windows.Forms.CheckBox checkBoxImportTVGuide;
        private System.Windows.Forms.CheckBox checkBoxClearChannelEPGData;
        private System.Windows.Forms.CheckBox checkUpdateMPExternalChannels;
        private System.Windows.Forms.CheckBox checkBoxUseSTBChannelNumbers;
        private System.Windows.Forms.ComboBox comboAssignToCard;
        private System.Windows.Forms.CheckBox checkBoxAssignToCard;
        private System.Windows.Forms.TabPage tabPageChannelConfig;
        private System.Windows.Forms.TabPage tabPageProxies;
        private System.Windows.Forms.GroupBox groupProxy;
        private System.Windows.Forms.TextBox txtProxyPassWord;
        private System.Windows.Forms.TextBox txtProxyPort;
        private System.Windows.Forms.Label lblProxyPort;
        private System.Windows.Forms.Label lblProxyPassWord;
        private System.Windows.Forms.Label lblProxyServer;
        private System.Windows.Forms.TextBox txtProxyServer;
        private System.Windows.Forms.Label lblProxyUserName;
        private System.Windows.Forms.CheckBox checkIEProxy;
        private System.Windows.Forms.TextBox txtProxyUserName;
        private System.Windows.Forms.CheckBox checkPlaintextPassword;
        private System.Windows.Forms.TabPage tabPageAbout;
        private System.Windows.Forms.Label labelCompanyName;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.PictureBox logoPictureBox;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelProductName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonDownload;
        private System.Windows.Forms.BindingSource foxtelChannelBindingSource;
        private System.Windows.Forms.BindingSource foxtelChannelDataSetBindingSource;
        private System.Windows.Forms.CheckBox checkEnableSchedule;
        private System.Windows.Forms.GroupBox groupScheduling;
        /// <summary>
        /// Only the time part is shown. Its Text is what gets saved and is parsed back on load.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dateTimeToGrabAt;
        private System.Windows.Forms.Label labelDays2;
        private System.Windows.Forms.NumericUpDown numericRunEveryXDays;
        private System.Windows.Forms.Label labelEachDay;
        private System.Windows.Forms.Label labelRunEvery;
        private System.Windows.Forms.Label labelAt;
        private System.Windows.Forms.Label labelDays;
        private System.Windows.Forms.Label labelImportXDays;
        private System.Windows.Forms.Label labelForceDownload;
        private System.Windows.Forms.Label labelDeleteDownloadedFiles;
        private System.Windows.Forms.Button buttonChannelConfig;
        private System.Windows.Forms.CheckBox checkBoxAssignToAllCards;
        private System.Windows.Forms.CheckBox checkBoxAssignExternalIDsToChannel;
        private System.Windows.Forms.CheckBox checkBoxAddMissingChannels;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox comboBoxAudioSource;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.ComboBox comboBoxVideoSource;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox progressText;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label labelImportXDays2;
        /// <summary>
        /// Set only after validateUI and hideTabs both succeed. If either throws, it stays false
        /// and the whole load runs again on the next activation, which also attaches the worker
        /// handlers again.
        /// </summary>
        private bool formLoaded;
        #endregion
        /// <summary>
        /// The handlers are attached in initializeOzTiVoGrabberWorker during the first activation. Before
        /// that, starting the worker would run with no DoWork handler.
        /// </summary>
        public BackgroundWorker ozTiVoGrabberWorker = new BackgroundWorker();

        #region Construction
        /// <summary>
        /// Disposes the component container only when called from Dispose(); the base class
        /// disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupTv.Sections.OzTiVoGrabberSetup));
            this.groupUsernamePassword = new System.Windows.Forms.GroupBox();
            this.labelImportXDays2 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.progressText = new System.Windows.Forms.TextBox();
            this.buttonChannelConfig = new System.Windows.Forms.Button();
            this.labelForceDownload = new System.Windows.Forms.Label();
            this.labelDeleteDownloadedFiles = new System.Windows.Forms.Label();
            this.checkEnableSchedule = new System.Windows.Forms.CheckBox();
            this.groupScheduling = new System.Windows.Forms.GroupBox();
            this.dateTimeToGrabAt = new System.Windows.Forms.DateTimePicker();
            this.labelDays2 = new System.Windows.Forms.Label();
            this.numericRunEveryXDays = new System.Windows.Forms.NumericUpDown();
            this.labelEachDay = new System.Windows.Forms.Label();
            this.labelRunEvery = new System.Windows.Forms.Label();
            this.labelAt = new System.Windows.Forms.Label();
            this.labelDays = new System.Windows.Forms.Label();
            this.labelImportXDays = new System.Windows.Forms.Label();
            this.numericDaystoGrabOnSchedule = new System.Windows.Forms.NumericUpDown();
            this.buttonDownload = new System.Windows.Forms.Button();
            this.numericDaystoGrab = new System.Windows.Forms.NumericUpDown();
            this.labelDaysofData = new System.Windows.Forms.Label();
            this.checkRemoveDownloadedFilesAfterImport = new System.Windows.Forms.CheckBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.checkForceDownload = new System.Windows.Forms.CheckBox();
            this.lblOzTiVoPassWord = new System.Windows.Forms.Label();
            this.lblOzTivOUserName = new System.Windows.Forms.Label();
            this.txtOzTiVoPassWord = new System.Windows.Forms.TextBox();
            this.txtOzTiVoUserName = new System.Windows.Forms.TextBox();
            this.tabControlOzTiVoGrabber = new System.Windows.Forms.TabControl();
            this.tabPageOzTiVoGrabberConfig = new System.Windows.Forms.TabPage();
            this.tabPageMediaPortalOptions = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBoxAudioSource = new System.Windows.Forms.ComboBox();
            this.label52 = new System.Windows.Forms.Label();
            this.comboBoxVideoSource = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.checkBoxAddMissingChannels = new System.Windows.Forms.CheckBox();
            this.checkBoxAssignExternalIDsToChannel = new System.Windows.Forms.CheckBox();
            this.checkBoxAssignToAllCards = new System.Windows.Forms.CheckBox();
            this.checkBoxBuildTVGuide = new System.Windows.Forms.CheckBox();
            this.checkBoxImportTVGuide = new System.Windows.Forms.CheckBox();
            this.checkBoxClearChannelEPGData = new System.Windows.Forms.CheckBox();
            this.checkUpdateMPExternalChannels = new System.Windows.Forms.CheckBox();
            this.checkBoxUseSTBChannelNumbers = new System.Windows.Forms.CheckBox();
            this.comboAssignToCard = new System.Windows.Forms.ComboBox();
            this.checkBoxAssignToCard = new System.Windows.Forms.CheckBox();
            this.tabPageChannelConfig = new System.Windows.Forms.TabPage();
            this.tabPageProxies = new System.Windows.Forms.TabPage();
            this.groupProxy = new System.Windows.Forms.GroupBox();
            this.txtProxyPassWord = new System.Windows.Forms.TextBox();
            this.txtProxyPort = new System.Windows.Forms.TextBox();
            this.lblProxyPort = new System.Windows.Forms.Label();
            this.lblProxyPassWord = new System.Windows.Forms.Label();
            this.lblProxyServer = new System.Windows.Forms.Label();
            this.txtProxyServer = new System.Windows.Forms.TextBox();
            this.lblProxyUserName = new System.Windows.Forms.Label();
            this.checkIEProxy = new System.Windows.Forms.CheckBox();
            this.txtProxyUserName = new System.Windows.Forms.TextBox();
            this.checkPlaintextPassword = new System.Windows.Forms.CheckBox();
            this.tabPageAbout = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.labelCompanyName = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelProductName = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.foxtelChannelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.foxtelChannelDataSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupUsernamePassword.SuspendLayout();
            this.groupScheduling.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericRunEveryXDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericDaystoGrabOnSchedule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericDaystoGrab)).BeginInit();
            this.tabControlOzTiVoGrabber.SuspendLayout();
            this.tabPageOzTiVoGrabberConfig.SuspendLayout();
            this.tabPageMediaPortalOptions.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPageProxies.SuspendLayout();
            this.groupProxy.SuspendLayout();
            this.tabPageAbout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.foxtelChannelBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.foxtelChannelDataSetBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // groupUsernamePassword
            // 
            this.groupUsernamePassword.Controls.Add(this.labelImportXDays2);
            this.groupUsernamePassword.Controls.Add(this.textBox3);
            this.groupUsernamePassword.Controls.Add(this.progressBar1);
            this.groupUsernamePassword.Controls.Add(this.progressText);
            this.groupUsernamePassword.Controls.Add(this.buttonChannelConfig);
            this.groupUsernamePassword.Controls.Add(this.labelForceDownload);
            this.groupUsernamePassword.Controls.Add(this.labelDeleteDownloadedFiles);
            this.groupUsernamePassword.Controls.Add(this.checkEnableSchedule);
            this.groupUsernamePassword.Controls.Add(this.groupScheduling);
            this.groupUsernamePassword.Controls.Add(this.buttonDownload);
            this.groupUsernamePassword.Controls.Add(this.numericDaystoGrab);
            this.groupUsernamePassword.Controls.Add(this.labelDaysofData);
            this.groupUsernamePassword.Controls.Add(this.checkRemoveDownloadedFilesAfterImport);
            this.groupUsernamePassword.Controls.Add(this.buttonSave);
            this.groupUsernamePassword.Controls.Add(this.checkForceDownload);
            this.groupUsernamePassword.Controls.Add(this.lblOzTiVoPassWord);
            this.groupUsernamePassword.Controls.Add(this.lblOzTivOUserName);
            this.groupUsernamePassword.Controls.Add(this.txtOzTiVoPassWord);
            this.groupUsernamePassword.Controls.Add(this.txtOzTiVoUserName);
            this.groupUsernamePassword.Location = new System.Drawing.Point(6, 12);
            this.groupUsernamePassword.Name = "groupUsernamePassword";
            this.groupUsernamePassword.Size = new System.Drawing.Size(457, 374);
            this.groupUsernamePassword.TabIndex = 1;
            this.groupUsernamePassword.TabStop = false;
            this.groupUsernamePassword.Text = "OzTivo Config";
            // 
            // labelImportXDays2
            // 
            this.labelImportXDays2.AutoSize = true;
            this.labelImportXDays2.Location = new System.Drawing.Point(18, 77);
            this.labelImportXDays2.Name = "labelImportXDays2";
            this.labelImportXDays2.Size = new System.Drawing.Size(36, 13);
            this.labelImportXDays2.TabIndex = 33;
            this.labelImportXDays2.Text = "Import";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(312, 194);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(129, 31);
            this.textBox3.TabIndex = 68;
            this.textBox3.Text = "*Need to close TVSetup";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(21, 239);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(216, 23);
            this.progressBar1.TabIndex = 67;
            // 
            // progressText
            // 
            this.progressText.Location = new System.Drawing.Point(21, 268);
            this.progressText.Name = "progressText";
            this.progressText.Size = new System.Drawing.Size(216, 20);
            this.progressText.TabIndex = 66;
            // 
            // buttonChannelConfig
            // 
            this.buttonChannelConfig.Location = new System.Drawing.Point(21, 147);
            this.buttonChannelConfig.Name = "buttonChannelConfig";
            this.buttonChannelConfig.Size = new System.Drawing.Size(105, 32);
            this.buttonChannelConfig.TabIndex = 64;
            this.buttonChannelConfig.Text = "&Channel Config";
            this.buttonChannelConfig.UseVisualStyleBackColor = true;
            this.buttonChannelConfig.Click += new System.EventHandler(this.buttonChannelConfig_Click);
            // 
            // labelForceDownload
            // 
            this.labelForceDownload.AutoSize = true;
            this.labelForceDownload.Location = new System.Drawing.Point(18, 103);
            this.labelForceDownload.Name = "labelForceDownload";
            this.labelForceDownload.Size = new System.Drawing.Size(91, 13);
            this.labelForceDownload.TabIndex = 63;
            this.labelForceDownload.Text = "Force Download :";
            // 
            // labelDeleteDownloadedFiles
            // 
            this.labelDeleteDownloadedFiles.AutoSize = true;
            this.labelDeleteDownloadedFiles.Location = new System.Drawing.Point(18, 122);
            this.labelDeleteDownloadedFiles.Name = "labelDeleteDownloadedFiles";
            this.labelDeleteDownloadedFiles.Size = new System.Drawing.Size(126, 13);
            this.labelDeleteDownloadedFiles.TabIndex = 62;
            this.labelDeleteDownloadedFiles.Text = "Delete downloaded files :";
            // 
            // checkEnableSchedule
            // 
            this.checkEnableSchedule.AutoSize = true;
            this.checkEnableSchedule.Checked = true;
            this.checkEnableSchedule.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkEnableSchedule.Location = new System.Drawing.Point(253, 22);
            this.checkEnableSchedule.Name = "checkEnableSchedule";
            this.checkEnableSchedule.Size = new System.Drawing.Size(107, 17);
            this.checkEnableSchedule.TabIndex = 61;
            this.checkEnableSchedule.Text = "Enable Schedule";
            this.checkEnableSchedule.UseVisualStyleBackColor = true;
            this.checkEnableSchedule.CheckedChanged += new System.EventHandler(this.checkEnableSchedule_CheckedChanged);
            // 
            // groupScheduling
            // 
            this.groupScheduling.Controls.Add(this.dateTimeToGrabAt);
            this.groupScheduling.Controls.Add(this.labelDays2);
            this.groupScheduling.Controls.Add(this.numericRunEveryXDays);
            this.groupScheduling.Controls.Add(this.labelEachDay);
            this.groupScheduling.Controls.Add(this.labelRunEvery);
            this.groupScheduling.Controls.Add(this.labelAt);
            this.groupScheduling.Controls.Add(this.labelDays);
            this.groupScheduling.Controls.Add(this.labelImportXDays);
            this.groupScheduling.Controls.Add(this.numericDaystoGrabOnSchedule);
            this.groupScheduling.Location = new System.Drawing.Point(253, 45);
            this.groupScheduling.Name = "groupScheduling";
            this.groupScheduling.Size = new System.Drawing.Size(192, 143);
            this.groupScheduling.TabIndex = 60;
            this.groupScheduling.TabStop = false;
            this.groupScheduling.Text = "Scheduling";
            // 
            // dateTimeToGrabAt
            // 
            this.dateTimeToGrabAt.CustomFormat = "dd-MM-yyyy HH:mm:ss ";
            this.dateTimeToGrabAt.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimeToGrabAt.Location = new System.Drawing.Point(24, 77);
            this.dateTimeToGrabAt.Name = "dateTimeToGrabAt";
            this.dateTimeToGrabAt.ShowUpDown = true;
            this.dateTimeToGrabAt.Size = new System.Drawing.Size(87, 20);
            this.dateTimeToGrabAt.TabIndex = 30;
            this.dateTimeToGrabAt.Value = new System.DateTime(2008, 1, 1, 3, 0, 0, 0);
            // 
            // labelDays2
            // 
            this.labelDays2.AutoSize = true;
            this.labelDays2.Location = new System.Drawing.Point(114, 27);
            this.labelDays2.Name = "labelDays2";
            this.labelDays2.Size = new System.Drawing.Size(74, 13);
            this.labelDays2.TabIndex = 16;
            this.labelDays2.Text = "day(s) of data.";
            // 
            // numericRunEveryXDays
            // 
            this.numericRunEveryXDays.Location = new System.Drawing.Point(79, 51);
            this.numericRunEveryXDays.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numericRunEveryXDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericRunEveryXDays.Name = "numericRunEveryXDays";
            this.numericRunEveryXDays.Size = new System.Drawing.Size(32, 20);
            this.numericRunEveryXDays.TabIndex = 25;
            this.numericRunEveryXDays.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelEachDay
            // 
            this.labelEachDay.AutoSize = true;
            this.labelEachDay.Location = new System.Drawing.Point(114, 81);
            this.labelEachDay.Name = "labelEachDay";
            this.labelEachDay.Size = new System.Drawing.Size(58, 13);
            this.labelEachDay.TabIndex = 32;
            this.labelEachDay.Text = "each day.*";
            // 
            // labelRunEvery
            // 
            this.labelRunEvery.AutoSize = true;
            this.labelRunEvery.Location = new System.Drawing.Point(6, 54);
            this.labelRunEvery.Name = "labelRunEvery";
            this.labelRunEvery.Size = new System.Drawing.Size(34, 13);
            this.labelRunEvery.TabIndex = 26;
            this.labelRunEvery.Text = "Every";
            // 
            // labelAt
            // 
            this.labelAt.AutoSize = true;
            this.labelAt.Location = new System.Drawing.Point(6, 81);
            this.labelAt.Name = "labelAt";
            this.labelAt.Size = new System.Drawing.Size(17, 13);
            this.labelAt.TabIndex = 31;
            this.labelAt.Text = "At";
            // 
            // labelDays
            // 
            this.labelDays.AutoSize = true;
            this.labelDays.Location = new System.Drawing.Point(114, 54);
            this.labelDays.Name = "labelDays";
            this.labelDays.Size = new System.Drawing.Size(38, 13);
            this.labelDays.TabIndex = 27;
            this.labelDays.Text = "day(s).";
            // 
            // labelImportXDays
            // 
            this.labelImportXDays.AutoSize = true;
            this.labelImportXDays.Location = new System.Drawing.Point(6, 27);
            this.labelImportXDays.Name = "labelImportXDays";
            this.labelImportXDays.Size = new System.Drawing.Size(36, 13);
            this.labelImportXDays.TabIndex = 28;
            this.labelImportXDays.Text = "Import";
            // 
            // numericDaystoGrabOnSchedule
            // 
            this.numericDaystoGrabOnSchedule.Location = new System.Drawing.Point(79, 25);
            this.numericDaystoGrabOnSchedule.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numericDaystoGrabOnSchedule.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericDaystoGrabOnSchedule.Name = "numericDaystoGrabOnSchedule";
            this.numericDaystoGrabOnSchedule.Size = new System.Drawing.Size(32, 20);
            this.numericDaystoGrabOnSchedule.TabIndex = 29;
            this.numericDaystoGrabOnSchedule.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // buttonDownload
            // 
            this.buttonDownload.Location = new System.Drawing.Point(21, 194);
            this.buttonDownload.Name = "buttonDownload";
            this.buttonDownload.Size = new System.Drawing.Size(105, 31);
            this.buttonDownload.TabIndex = 58;
            this.buttonDownload.Text = "Go";
            this.buttonDownload.UseVisualStyleBackColor = true;
            this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
            // 
            // numericDaystoGrab
            // 
            this.numericDaystoGrab.Location = new System.Drawing.Point(60, 75);
            this.numericDaystoGrab.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numericDaystoGrab.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericDaystoGrab.Name = "numericDaystoGrab";
            this.numericDaystoGrab.Size = new System.Drawing.Size(32, 20);
            this.numericDaystoGrab.TabIndex = 52;
            this.numericDaystoGrab.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelDaysofData
            // 
            this.labelDaysofData.AutoSize = true;
            this.labelDaysofData.Location = new System.Drawing.Point(107, 77);
            this.labelDaysofData.Name = "labelDaysofData";
            this.labelDaysofData.Size = new System.Drawing.Size(76, 13);
            this.labelDaysofData.TabIndex = 54;
            this.labelDaysofData.Text = "days(s) of data";
            // 
            // checkRemoveDownloadedFilesAfterImport
            // 
            this.checkRemoveDownloadedFilesAfterImport.AutoSize = true;
            this.checkRemoveDownloadedFilesAfterImport.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkRemoveDownloadedFilesAfterImport.Location = new System.Drawing.Point(174, 121);
            this.checkRemoveDownloadedFilesAfterImport.Name = "checkRemoveDownloadedFilesAfterImport";
            this.checkRemoveDownloadedFilesAfterImport.Size = new System.Drawing.Size(15, 14);
            this.checkRemoveDownloadedFilesAfterImport.TabIndex = 24;
            this.checkRemoveDownloadedFilesAfterImport.UseVisualStyleBackColor = true;
            this.checkRemoveDownloadedFilesAfterImport.CheckedChanged += new System.EventHandler(this.checkRemoveDownloadedFilesAfterImport_CheckedChanged);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(132, 147);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(105, 32);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.Text = "&Save Settings";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // checkForceDownload
            // 
            this.checkForceDownload.AutoSize = true;
            this.checkForceDownload.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkForceDownload.Location = new System.Drawing.Point(174, 102);
            this.checkForceDownload.Name = "checkForceDownload";
            this.checkForceDownload.Size = new System.Drawing.Size(15, 14);
            this.checkForceDownload.TabIndex = 6;
            this.checkForceDownload.UseVisualStyleBackColor = true;
            // 
            // lblOzTiVoPassWord
            // 
            this.lblOzTiVoPassWord.AutoSize = true;
            this.lblOzTiVoPassWord.Enabled = false;
            this.lblOzTiVoPassWord.Location = new System.Drawing.Point(18, 48);
            this.lblOzTiVoPassWord.Name = "lblOzTiVoPassWord";
            this.lblOzTiVoPassWord.Size = new System.Drawing.Size(59, 13);
            this.lblOzTiVoPassWord.TabIndex = 5;
            this.lblOzTiVoPassWord.Text = "Password :";
            this.lblOzTiVoPassWord.Visible = false;
            // 
            // lblOzTivOUserName
            // 
            this.lblOzTivOUserName.AutoSize = true;
            this.lblOzTivOUserName.Enabled = false;
            this.lblOzTivOUserName.Location = new System.Drawing.Point(18, 22);
            this.lblOzTivOUserName.Name = "lblOzTivOUserName";
            this.lblOzTivOUserName.Size = new System.Drawing.Size(61, 13);
            this.lblOzTivOUserName.TabIndex = 4;
            this.lblOzTivOUserName.Text = "Username :";
            this.lblOzTivOUserName.Visible = false;
            // 
            // txtOzTiVoPassWord
            // 
            this.txtOzTiVoPassWord.Enabled = false;
            this.txtOzTiVoPassWord.Location = new System.Drawing.Point(85, 45);
            this.txtOzTiVoPassWord.Name = "txtOzTiVoPassWord";
            this.txtOzTiVoPassWord.PasswordChar = '*';
            this.txtOzTiVoPassWord.Size = new System.Drawing.Size(104, 20);
            this.txtOzTiVoPassWord.TabIndex = 1;
            this.txtOzTiVoPassWord.Visible = false;
            this.txtOzTiVoPassWord.TextChanged += new System.EventHandler(this.txtOzTiVoPassWord_TextChanged);
            // 
            // txtOzTiVoUserName
            // 
            this.txtOzTiVoUserName.Enabled = false;
            this.txtOzTiVoUserName.Location = new System.Drawing.Point(85, 19);
            this.txtOzTiVoUserName.Name = "txtOzTiVoUserName";
            this.txtOzTiVoUserName.Size = new System.Drawing.Size(104, 20);
            this.txtOzTiVoUserName.TabIndex = 0;
            this.txtOzTiVoUserName.Visible = false;
            this.txtOzTiVoUserName.TextChanged += new System.EventHandler(this.txtOzTiVoUserName_TextChanged);
            // 
            // tabControlOzTiVoGrabber
            // 
            this.tabControlOzTiVoGrabber.Controls.Add(this.tabPageOzTiVoGrabberConfig);
            this.tabControlOzTiVoGrabber.Controls.Add(this.tabPageMediaPortalOptions);
            this.tabControlOzTiVoGrabber.Controls.Add(this.tabPageChannelConfig);
            this.tabControlOzTiVoGrabber.Controls.Add(this.tabPageProxies);
            this.tabControlOzTiVoGrabber.Controls.Add(this.tabPageAbout);
            this.tabControlOzTiVoGrabber.Location = new System.Drawing.Point(4, 4);
            this.tabControlOzTiVoGrabber.Name = "tabControlOzTiVoGrabber";
            this.tabControlOzTiVoGrabber.SelectedIndex = 0;
            this.tabControlOzTiVoGrabber.Size = new System.Drawing.Size(477, 418);
            this.tabControlOzTiVoGrabber.TabIndex = 2;
            // 
            // tabPageOzTiVoGrabberConfig
            // 
            this.tabPageOzTiVoGrabberConfig.Controls.Add(this.groupUsernamePassword);
            this.tabPageOzTiVoGrabberConfig.Location = new System.Drawing.Point(4, 22);
            this.tabPageOzTiVoGrabberConfig.Name = "tabPageOzTiVoGrabberConfig";
            this.tabPageOzTiVoGrabberConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOzTiVoGrabberConfig.Size = new System.Drawing.Size(469, 392);
            this.tabPageOzTiVoGrabberConfig.TabIndex = 0;
            this.tabPageOzTiVoGrabberConfig.Text = "OzTiVo Config";
            this.tabPageOzTiVoGrabberConfig.UseVisualStyleBackColor = true;
            // 
            // tabPageMediaPortalOptions
            // 
            this.tabPageMediaPortalOptions.Controls.Add(this.groupBox1);
            this.tabPageMediaPortalOptions.Location = new System.Drawing.Point(4, 22);
            this.tabPageMediaPortalOptions.Name = "tabPageMediaPortalOptions";
            this.tabPageMediaPortalOptions.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMediaPortalOptions.Size = new System.Drawing.Size(469, 392);
            this.tabPageMediaPortalOptions.TabIndex = 1;
            this.tabPageMediaPortalOptions.Text = "Media Portal Options";
            this.tabPageMediaPortalOptions.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.checkBoxAddMissingChannels);
            this.groupBox1.Controls.Add(this.checkBoxAssignExternalIDsToChannel);
            this.groupBox1.Controls.Add(this.checkBoxAssignToAllCards);
            this.groupBox1.Controls.Add(this.checkBoxBuildTVGuide);
            this.groupBox1.Controls.Add(this.checkBoxImportTVGuide);
            this.groupBox1.Controls.Add(this.checkBoxClearChannelEPGData);
            this.groupBox1.Controls.Add(this.checkUpdateMPExternalChannels);
            this.groupBox1.Controls.Add(this.checkBoxUseSTBChannelNumbers);
            this.groupBox1.Controls.Add(this.comboAssignToCard);
            this.groupBox1.Controls.Add(this.checkBoxAssignToCard);
            this.groupBox1.Location = new System.Drawing.Point(3, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(9);
            this.groupBox1.Size = new System.Drawing.Size(457, 374);
            this.groupBox1.TabIndex = 53;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Media Portal Options";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboBoxAudioSource);
            this.groupBox2.Controls.Add(this.label52);
            this.groupBox2.Controls.Add(this.comboBoxVideoSource);
            this.groupBox2.Controls.Add(this.label28);
            this.groupBox2.Location = new System.Drawing.Point(12, 202);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(414, 99);
            this.groupBox2.TabIndex = 52;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Crossbar parameters";
            // 
            // comboBoxAudioSource
            // 
            this.comboBoxAudioSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAudioSource.FormattingEnabled = true;
            this.comboBoxAudioSource.Items.AddRange(new object[] {
            "Automatic",
            "Tuner",
            "AUX In #1",
            "AUX In #2",
            "AUX In #3",
            "Line In #1",
            "Line In #2",
            "Line In #3",
            "SPDIF In #1",
            "SPDIF In #2",
            "SPDIF In #3"});
            this.comboBoxAudioSource.Location = new System.Drawing.Point(93, 59);
            this.comboBoxAudioSource.Name = "comboBoxAudioSource";
            this.comboBoxAudioSource.Size = new System.Drawing.Size(258, 21);
            this.comboBoxAudioSource.TabIndex = 18;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(13, 62);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(74, 13);
            this.label52.TabIndex = 19;
            this.label52.Text = "Audio Source:";
            // 
            // comboBoxVideoSource
            // 
            this.comboBoxVideoSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVideoSource.FormattingEnabled = true;
            this.comboBoxVideoSource.Items.AddRange(new object[] {
            "Tuner",
            "CVBS #1",
            "CVBS #2",
            "CVBS #3",
            "SVHS #1",
            "SVHS #2",
            "SVHS #3",
            "RGB #1",
            "RGB #2",
            "RGB #3",
            "YRYBY #1",
            "YRYBY #2",
            "YRYBY #3"});
            this.comboBoxVideoSource.Location = new System.Drawing.Point(93, 32);
            this.comboBoxVideoSource.Name = "comboBoxVideoSource";
            this.comboBoxVideoSource.Size = new System.Drawing.Size(258, 21);
            this.comboBoxVideoSource.TabIndex = 4;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(13, 35);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(74, 13);
            this.label28.TabIndex = 12;
            this.label28.Text = "Video Source:";
            // 
            // checkBoxAddMissingChannels
            // 
            this.checkBoxAddMissingChannels.AutoSize = true;
            this.checkBoxAddMissingChannels.Checked = true;
            this.checkBoxAddMissingChannels.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAddMissingChannels.Location = new System.Drawing.Point(12, 105);
            this.checkBoxAddMissingChannels.Name = "checkBoxAddMissingChannels";
            this.checkBoxAddMissingChannels.Size = new System.Drawing.Size(130, 17);
            this.checkBoxAddMissingChannels.TabIndex = 51;
            this.checkBoxAddMissingChannels.Text = "Add Missing Channels";
            this.checkBoxAddMissingChannels.UseVisualStyleBackColor = true;
            // 
            // checkBoxAssignExternalIDsToChannel
            // 
            this.checkBoxAssignExternalIDsToChannel.Checked = true;
            this.checkBoxAssignExternalIDsToChannel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAssignExternalIDsToChannel.Location = new System.Drawing.Point(12, 128);
            this.checkBoxAssignExternalIDsToChannel.Name = "checkBoxAssignExternalIDsToChannel";
            this.checkBoxAssignExternalIDsToChannel.Size = new System.Drawing.Size(180, 38);
            this.checkBoxAssignExternalIDsToChannel.TabIndex = 50;
            this.checkBoxAssignExternalIDsToChannel.Text = "Assign Foxtel Channel No\'s in MediaPortal";
            this.checkBoxAssignExternalIDsToChannel.UseVisualStyleBackColor = true;
            // 
            // checkBoxAssignToAllCards
            // 
            this.checkBoxAssignToAllCards.AutoSize = true;
            this.checkBoxAssignToAllCards.Location = new System.Drawing.Point(215, 36);
            this.checkBoxAssignToAllCards.Name = "checkBoxAssignToAllCards";
            this.checkBoxAssignToAllCards.Size = new System.Drawing.Size(157, 17);
            this.checkBoxAssignToAllCards.TabIndex = 49;
            this.checkBoxAssignToAllCards.Text = "Assign channels to all cards";
            this.checkBoxAssignToAllCards.UseVisualStyleBackColor = true;
            this.checkBoxAssignToAllCards.CheckedChanged += new System.EventHandler(this.checkBoxAssignToAllCards_CheckedChanged);
            // 
            // checkBoxBuildTVGuide
            // 
            this.checkBoxBuildTVGuide.AutoSize = true;
            this.checkBoxBuildTVGuide.Checked = true;
            this.checkBoxBuildTVGuide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBuildTVGuide.Location = new System.Drawing.Point(12, 36);
            this.checkBoxBuildTVGuide.Name = "checkBoxBuildTVGuide";
            this.checkBoxBuildTVGuide.Size = new System.Drawing.Size(131, 17);
            this.checkBoxBuildTVGuide.TabIndex = 42;
            this.checkBoxBuildTVGuide.Text = "Build TVGuide.xml File";
            this.checkBoxBuildTVGuide.UseVisualStyleBackColor = true;
            this.checkBoxBuildTVGuide.CheckedChanged += new System.EventHandler(this.checkBuildTVGuide_CheckedChanged);
            // 
            // checkBoxImportTVGuide
            // 
            this.checkBoxImportTVGuide.AutoSize = true;
            this.checkBoxImportTVGuide.Checked = true;
            this.checkBoxImportTVGuide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxImportTVGuide.Location = new System.Drawing.Point(12, 59);
            this.checkBoxImportTVGuide.Name = "checkBoxImportTVGuide";
            this.checkBoxImportTVGuide.Size = new System.Drawing.Size(118, 17);
            this.checkBoxImportTVGuide.TabIndex = 43;
            this.checkBoxImportTVGuide.Text = "Import TVGuide.xml";
            this.checkBoxImportTVGuide.UseVisualStyleBackColor = true;
            // 
            // checkBoxClearChannelEPGData
            // 
            this.checkBoxClearChannelEPGData.AutoSize = true;
            this.checkBoxClearChannelEPGData.Checked = true;
            this.checkBoxClearChannelEPGData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxClearChannelEPGData.Location = new System.Drawing.Point(12, 82);
            this.checkBoxClearChannelEPGData.Name = "checkBoxClearChannelEPGData";
            this.checkBoxClearChannelEPGData.Size = new System.Drawing.Size(180, 17);
            this.checkBoxClearChannelEPGData.TabIndex = 44;
            this.checkBoxClearChannelEPGData.Text = "Clear existing channel/EPG data";
            this.checkBoxClearChannelEPGData.UseVisualStyleBackColor = true;
            // 
            // checkUpdateMPExternalChannels
            // 
            this.checkUpdateMPExternalChannels.AutoSize = true;
            this.checkUpdateMPExternalChannels.Checked = true;
            this.checkUpdateMPExternalChannels.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkUpdateMPExternalChannels.Enabled = false;
            this.checkUpdateMPExternalChannels.Location = new System.Drawing.Point(12, 322);
            this.checkUpdateMPExternalChannels.Name = "checkUpdateMPExternalChannels";
            this.checkUpdateMPExternalChannels.Size = new System.Drawing.Size(171, 17);
            this.checkUpdateMPExternalChannels.TabIndex = 45;
            this.checkUpdateMPExternalChannels.Text = "Update external STB channels";
            this.checkUpdateMPExternalChannels.UseVisualStyleBackColor = true;
            this.checkUpdateMPExternalChannels.Visible = false;
            this.checkUpdateMPExternalChannels.CheckedChanged += new System.EventHandler(this.checkUpdateMPExternalChannels_CheckedChanged);
            // 
            // checkBoxUseSTBChannelNumbers
            // 
            this.checkBoxUseSTBChannelNumbers.AutoSize = true;
            this.checkBoxUseSTBChannelNumbers.Checked = true;
            this.checkBoxUseSTBChannelNumbers.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUseSTBChannelNumbers.Enabled = false;
            this.checkBoxUseSTBChannelNumbers.Location = new System.Drawing.Point(189, 322);
            this.checkBoxUseSTBChannelNumbers.Name = "checkBoxUseSTBChannelNumbers";
            this.checkBoxUseSTBChannelNumbers.Size = new System.Drawing.Size(183, 17);
            this.checkBoxUseSTBChannelNumbers.TabIndex = 48;
            this.checkBoxUseSTBChannelNumbers.Text = "Use STB channel numbers in MP";
            this.checkBoxUseSTBChannelNumbers.UseVisualStyleBackColor = true;
            this.checkBoxUseSTBChannelNumbers.Visible = false;
            // 
            // comboAssignToCard
            // 
            this.comboAssignToCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAssignToCard.FormattingEnabled = true;
            this.comboAssignToCard.Location = new System.Drawing.Point(215, 82);
            this.comboAssignToCard.Name = "comboAssignToCard";
            this.comboAssignToCard.Size = new System.Drawing.Size(230, 21);
            this.comboAssignToCard.TabIndex = 46;
            // 
            // checkBoxAssignToCard
            // 
            this.checkBoxAssignToCard.AutoSize = true;
            this.checkBoxAssignToCard.Checked = true;
            this.checkBoxAssignToCard.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAssignToCard.Location = new System.Drawing.Point(215, 59);
            this.checkBoxAssignToCard.Name = "checkBoxAssignToCard";
            this.checkBoxAssignToCard.Size = new System.Drawing.Size(139, 17);
            this.checkBoxAssignToCard.TabIndex = 47;
            this.checkBoxAssignToCard.Text = "Assign channels to card";
            this.checkBoxAssignToCard.UseVisualStyleBackColor = true;
            this.checkBoxAssignToCard.CheckedChanged += new System.EventHandler(this.checkAssignToCard_CheckedChanged);
            // 
            // tabPageChannelConfig
            // 
            this.tabPageChannelConfig.Location = new System.Drawing.Point(4, 22);
            this.tabPageChannelConfig.Name = "tabPageChannelConfig";
            this.tabPageChannelConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageChannelConfig.Size = new System.Drawing.Size(469, 392);
            this.tabPageChannelConfig.TabIndex = 2;
            this.tabPageChannelConfig.Text = "Channel Config";
            this.tabPageChannelConfig.UseVisualStyleBackColor = true;
            // 
            // tabPageProxies
            // 
            this.tabPageProxies.Controls.Add(this.groupProxy);
            this.tabPageProxies.Location = new System.Drawing.Point(4, 22);
            this.tabPageProxies.Name = "tabPageProxies";
            this.tabPageProxies.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageProxies.Size = new System.Drawing.Size(469, 392);
            this.tabPageProxies.TabIndex = 3;
            this.tabPageProxies.Text = "Proxies";
            this.tabPageProxies.UseVisualStyleBackColor = true;
            // 
            // groupProxy
            // 
            this.groupProxy.Controls.Add(this.txtProxyPassWord);
            this.groupProxy.Controls.Add(this.txtProxyPort);
            this.groupProxy.Controls.Add(this.lblProxyPort);
            this.groupProxy.Controls.Add(this.lblProxyPassWord);
            this.groupProxy.Controls.Add(this.lblProxyServer);
            this.groupProxy.Controls.Add(this.txtProxyServer);
            this.groupProxy.Controls.Add(this.lblProxyUserName);
            this.groupProxy.Controls.Add(this.checkIEProxy);
            this.groupProxy.Controls.Add(this.txtProxyUserName);
            this.groupProxy.Controls.Add(this.checkPlaintextPassword);
            this.groupProxy.Location = new System.Drawing.Point(6, 15);
            this.groupProxy.Name = "groupProxy";
            this.groupProxy.Size = new System.Drawing.Size(457, 371);
            this.groupProxy.TabIndex = 3;
            this.groupProxy.TabStop = false;
            this.groupProxy.Text = "Use Proxy";
            // 
            // txtProxyPassWord
            // 
            this.txtProxyPassWord.Location = new System.Drawing.Point(341, 99);
            this.txtProxyPassWord.Name = "txtProxyPassWord";
            this.txtProxyPassWord.PasswordChar = '*';
            this.txtProxyPassWord.ReadOnly = true;
            this.txtProxyPassWord.Size = new System.Drawing.Size(100, 20);
            this.txtProxyPassWord.TabIndex = 5;
            // 
            // txtProxyPort
            // 
            this.txtProxyPort.Location = new System.Drawing.Point(341, 40);
            this.txtProxyPort.MaxLength = 5;
            this.txtProxyPort.Name = "txtProxyPort";
            this.txtProxyPort.ReadOnly = true;
            this.txtProxyPort.Size = new System.Drawing.Size(100, 20);
            this.txtProxyPort.TabIndex = 2;
            this.txtProxyPort.Text = "8080";
            // 
            // lblProxyPort
            // 
            this.lblProxyPort.AutoSize = true;
            this.lblProxyPort.Location = new System.Drawing.Point(309, 43);
            this.lblProxyPort.Name = "lblProxyPort";
            this.lblProxyPort.Size = new System.Drawing.Size(32, 13);
            this.lblProxyPort.TabIndex = 3;
            this.lblProxyPort.Text = "Port :";
            // 
            // lblProxyPassWord
            // 
            this.lblProxyPassWord.AutoSize = true;
            this.lblProxyPassWord.Location = new System.Drawing.Point(282, 102);
            this.lblProxyPassWord.Name = "lblProxyPassWord";
            this.lblProxyPassWord.Size = new System.Drawing.Size(59, 13);
            this.lblProxyPassWord.TabIndex = 8;
            this.lblProxyPassWord.Text = "Password :";
            // 
            // lblProxyServer
            // 
            this.lblProxyServer.AutoSize = true;
            this.lblProxyServer.Location = new System.Drawing.Point(81, 43);
            this.lblProxyServer.Name = "lblProxyServer";
            this.lblProxyServer.Size = new System.Drawing.Size(44, 13);
            this.lblProxyServer.TabIndex = 2;
            this.lblProxyServer.Text = "Server :";
            // 
            // txtProxyServer
            // 
            this.txtProxyServer.Location = new System.Drawing.Point(131, 40);
            this.txtProxyServer.Name = "txtProxyServer";
            this.txtProxyServer.ReadOnly = true;
            this.txtProxyServer.Size = new System.Drawing.Size(127, 20);
            this.txtProxyServer.TabIndex = 1;
            // 
            // lblProxyUserName
            // 
            this.lblProxyUserName.AutoSize = true;
            this.lblProxyUserName.Location = new System.Drawing.Point(64, 102);
            this.lblProxyUserName.Name = "lblProxyUserName";
            this.lblProxyUserName.Size = new System.Drawing.Size(61, 13);
            this.lblProxyUserName.TabIndex = 7;
            this.lblProxyUserName.Text = "Username :";
            // 
            // checkIEProxy
            // 
            this.checkIEProxy.AutoSize = true;
            this.checkIEProxy.Checked = true;
            this.checkIEProxy.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkIEProxy.Location = new System.Drawing.Point(10, 19);
            this.checkIEProxy.Name = "checkIEProxy";
            this.checkIEProxy.Size = new System.Drawing.Size(128, 17);
            this.checkIEProxy.TabIndex = 0;
            this.checkIEProxy.Text = "Use IE Proxy Settings";
            this.checkIEProxy.UseVisualStyleBackColor = true;
            // 
            // txtProxyUserName
            // 
            this.txtProxyUserName.Location = new System.Drawing.Point(131, 99);
            this.txtProxyUserName.Name = "txtProxyUserName";
            this.txtProxyUserName.ReadOnly = true;
            this.txtProxyUserName.Size = new System.Drawing.Size(127, 20);
            this.txtProxyUserName.TabIndex = 4;
            // 
            // checkPlaintextPassword
            // 
            this.checkPlaintextPassword.AutoSize = true;
            this.checkPlaintextPassword.Location = new System.Drawing.Point(10, 76);
            this.checkPlaintextPassword.Name = "checkPlaintextPassword";
            this.checkPlaintextPassword.Size = new System.Drawing.Size(145, 17);
            this.checkPlaintextPassword.TabIndex = 3;
            this.checkPlaintextPassword.Text = "Use Basic Authentication";
            this.checkPlaintextPassword.UseVisualStyleBackColor = true;
            // 
            // tabPageAbout
            // 
            this.tabPageAbout.Controls.Add(this.label4);
            this.tabPageAbout.Controls.Add(this.label5);
            this.tabPageAbout.Controls.Add(this.label6);
            this.tabPageAbout.Controls.Add(this.textBox2);
            this.tabPageAbout.Controls.Add(this.pictureBox2);
            this.tabPageAbout.Location = new System.Drawing.Point(4, 22);
            this.tabPageAbout.Name = "tabPageAbout";
            this.tabPageAbout.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAbout.Size = new System.Drawing.Size(469, 392);
            this.tabPageAbout.TabIndex = 4;
            this.tabPageAbout.Text = "About";
            this.tabPageAbout.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(9, 312);
            this.label4.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.label4.MaximumSize = new System.Drawing.Size(0, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0, 17);
            this.label4.TabIndex = 29;
            this.label4.Text = "Company Name";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(9, 295);
            this.label5.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.label5.MaximumSize = new System.Drawing.Size(0, 17);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(0, 17);
            this.label5.TabIndex = 28;
            this.label5.Text = "Version";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(9, 278);
            this.label6.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.label6.MaximumSize = new System.Drawing.Size(0, 17);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(0, 17);
            this.label6.TabIndex = 27;
            this.label6.Text = "Product Name";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(193, 278);
            this.textBox2.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox2.Size = new System.Drawing.Size(270, 111);
            this.textBox2.TabIndex = 26;
            this.textBox2.TabStop = false;
            this.textBox2.Text = "OzTiVoGrabber for Media Portal";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(6, 6);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(457, 266);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 25;
            this.pictureBox2.TabStop = false;
            // 
            // labelCompanyName
            // 
            this.labelCompanyName.Location = new System.Drawing.Point(210, 52);
            this.labelCompanyName.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.labelCompanyName.MaximumSize = new System.Drawing.Size(0, 17);
            this.labelCompanyName.Name = "labelCompanyName";
            this.labelCompanyName.Size = new System.Drawing.Size(0, 17);
            this.labelCompanyName.TabIndex = 23;
            this.labelCompanyName.Text = "Company Name";
            this.labelCompanyName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new System.Drawing.Point(210, 35);
            this.labelVersion.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.labelVersion.MaximumSize = new System.Drawing.Size(0, 17);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(0, 17);
            this.labelVersion.TabIndex = 21;
            this.labelVersion.Text = "Version";
            this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("logoPictureBox.Image")));
            this.logoPictureBox.Location = new System.Drawing.Point(3, 3);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(178, 180);
            this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.logoPictureBox.TabIndex = 13;
            this.logoPictureBox.TabStop = false;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(213, 72);
            this.textBoxDescription.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDescription.Size = new System.Drawing.Size(263, 83);
            this.textBoxDescription.TabIndex = 24;
            this.textBoxDescription.TabStop = false;
            this.textBoxDescription.Text = "Description";
            // 
            // labelProductName
            // 
            this.labelProductName.Location = new System.Drawing.Point(210, 18);
            this.labelProductName.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.labelProductName.MaximumSize = new System.Drawing.Size(0, 17);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new System.Drawing.Size(0, 17);
            this.labelProductName.TabIndex = 20;
            this.labelProductName.Text = "Product Name";
            this.labelProductName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(213, 72);
            this.textBox1.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(263, 83);
            this.textBox1.TabIndex = 24;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "Description";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(178, 180);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(210, 52);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.label1.MaximumSize = new System.Drawing.Size(0, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 17);
            this.label1.TabIndex = 23;
            this.label1.Text = "Company Name";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(210, 35);
            this.label2.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.label2.MaximumSize = new System.Drawing.Size(0, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 17);
            this.label2.TabIndex = 21;
            this.label2.Text = "Version";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(210, 18);
            this.label3.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.label3.MaximumSize = new System.Drawing.Size(0, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 17);
            this.label3.TabIndex = 20;
            this.label3.Text = "Product Name";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // foxtelChannelBindingSource
            // 
            this.foxtelChannelBindingSource.DataMember = "FoxtelChannel";
            // 
            // OzTiVoGrabberSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlOzTiVoGrabber);
            this.Name = "OzTiVoGrabberSetup";
            this.Size = new System.Drawing.Size(484, 425);
            this.Load += new System.EventHandler(this.OzTiVoGrabberSetup_Load);
            this.groupUsernamePassword.ResumeLayout(false);
            this.groupUsernamePassword.PerformLayout();
            this.groupScheduling.ResumeLayout(false);
            this.groupScheduling.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericRunEveryXDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericDaystoGrabOnSchedule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericDaystoGrab)).EndInit();
            this.tabControlOzTiVoGrabber.ResumeLayout(false);
            this.tabPageOzTiVoGrabberConfig.ResumeLayout(false);
            this.tabPageMediaPortalOptions.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPageProxies.ResumeLayout(false);
            this.groupProxy.ResumeLayout(false);
            this.groupProxy.PerformLayout();
            this.tabPageAbout.ResumeLayout(false);
            this.tabPageAbout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.foxtelChannelBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.foxtelChannelDataSetBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        public OzTiVoGrabberSetup()
        {
            // Only builds the controls. Settings, the card list and the worker handlers wait for
            // OnSectionActivated.
            InitializeComponent();


        }
        /// <summary>
        /// Must run once before RunWorkerAsync. Each call adds another copy of every handler, so a
        /// second call would make each event run twice.
        /// </summary>
        private void initializeOzTiVoGrabberWorker()
        {

            // ReportProgress throws InvalidOperationException unless this is true, so the Status
            // relay depends on it.
            ozTiVoGrabberWorker.WorkerReportsProgress = true;
            ozTiVoGrabberWorker.WorkerSupportsCancellation = true;
            ozTiVoGrabberWorker.DoWork += new DoWorkEventHandler(ozTiVoGrabberWorker_DoWork);
            ozTiVoGrabberWorker.ProgressChanged += new ProgressChangedEventHandler(ozTiVoGrabberWorker_ProgressChanged);
            ozTiVoGrabberWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ozTiVoGrabberWorker_RunWorkerCompleted);

        }

        /// <summary>
        /// Runs after DoWork returns and resets the Go button that buttonDownload_Click disabled.
        /// A run that threw shows its error; else the bar is set to 100 no matter what the last
        /// reported value was.
        /// </summary>
        void ozTiVoGrabberWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is set when DoWork, which includes every grabber call in doMPImport, threw an
            // exception.
            if (e.Error != null)
            {
                progressText.Text = "Error: " + e.Error.Message;
            }
            else
            {
                progressText.Text = "Done.";
                progressBar1.Value = 100;
            }
            // Runs on success and on failure, undoing the disable done in buttonDownload_Click.
            buttonDownload.Enabled = true;
        }



        /// <summary>
        /// Runs on the thread that called RunWorkerAsync, the page's own thread, so it may touch
        /// the controls directly.
        /// </summary>
        void ozTiVoGrabberWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState is the status string passed by ozTiVoGrabber_Status. A null status would
            // throw here.
            progressText.Text = "Processing: " + e.UserState.ToString();
            // ProgressBar accepts only values from Minimum to Maximum, 0–100 by default. A grabber
            // percentage outside that range throws ArgumentOutOfRangeException on the page thread.
            progressBar1.Value = e.ProgressPercentage;

        }

        /// <summary>
        /// Runs on a thread-pool thread, so it resets the bar through Invoke before the import
        /// starts.
        /// </summary>
        void ozTiVoGrabberWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            OnPageThread(() => progressBar1.Value = 0);
            doMPImport();
        }

        /// <summary>
        /// The worker thread reads and sets the page's controls through this, on the page's own thread.
        /// </summary>
        private T OnPageThread<T>(Func<T> call)
        {
            // Control.Invoke blocks the worker until the page thread has run the delegate, then
            // returns its boxed result, which is cast back to T. For example, Func<bool> for a
            // check box returns a bool.
            return (T)Invoke(call);
        }

        #endregion

        #region Base Overrides

        /// <summary>
        /// Nothing is stopped here; a running import keeps going after the section is left.
        /// </summary>
        public override void OnSectionDeActivated()
        {
        }

        public override void OnSectionActivated()
        {
            // Loads only once per page instance, so values typed since then are not overwritten by
            // a later activation.
            if (!formLoaded)
            {
                TvBusinessLayer layer = new TvBusinessLayer();
                Setting setting = layer.GetSetting("ozTiVoGrabber");

                // Read outside the try. A failure here leaves the page unloaded, and the exception
                // goes to the caller. Setting the text also fires the TextChanged handlers that
                // enable or disable Save and Go.
                txtOzTiVoUserName.Text = layer.GetSetting("OzTiVoUserName", "").Value;
                txtOzTiVoPassWord.Text = layer.GetSetting("OzTiVoPassword", "").Value;
                // Runs before the saved card index is restored, because that check needs the
                // combo's items to exist.
                PopulateCaptureCards();
                initializeOzTiVoGrabberWorker();


                try
                {
                    // Flags are stored as the strings "true" and "false". Any other stored text
                    // reads as unchecked. The second argument is the value used when the setting
                    // does not exist.
                    checkForceDownload.Checked = layer.GetSetting("ForceDownload", "false").Value == "true";
                    checkBoxBuildTVGuide.Checked = layer.GetSetting("BuildTVGuide", "true").Value == "true";
                    checkBoxImportTVGuide.Checked = layer.GetSetting("ImportTVGuide", "true").Value == "true";
                    checkRemoveDownloadedFilesAfterImport.Checked = layer.GetSetting("RemoveDownloadedFilesAfterImport", "false").Value == "true";
                    checkBoxClearChannelEPGData.Checked = layer.GetSetting("ResetChannelEPGData", "true").Value == "true";
                    checkBoxAddMissingChannels.Checked = layer.GetSetting("addMissingChannels", "true").Value == "true";
                    checkBoxAssignExternalIDsToChannel.Checked = layer.GetSetting("assignExternalIdsToChannel", "true").Value == "true";
                    checkUpdateMPExternalChannels.Checked = layer.GetSetting("UpdateExternalMPChannels", "true").Value == "true";
                    checkBoxAssignToAllCards.Checked = layer.GetSetting("assignChannelstoAllCards", "true").Value == "true";
                    if (comboAssignToCard.Items.Count > 0)
                    {
                        // Restores the index only when it lies strictly between 0 and the item
                        // count. With three cards, "2" selects the third card, while "0", "-1" or
                        // "3" leave the binding's default selection. Non-numeric text throws
                        // FormatException, which skips every later setting in this block.
                        if (Convert.ToInt16(layer.GetSetting("assignToCardIndex", "-1").Value) > 0 && Convert.ToInt16(layer.GetSetting("assignToCardIndex", "-1").Value) < comboAssignToCard.Items.Count)
                        {
                            comboAssignToCard.SelectedIndex = Convert.ToInt16(layer.GetSetting("assignToCardIndex", "-1").Value);
                        }
                    }
                    // Set after the index. If the value differs from the designer default, this
                    // fires checkAssignToCard_CheckedChanged and changes the combo's Enabled
                    // state.
                    checkBoxAssignToCard.Checked = layer.GetSetting("AssignToCard", "true").Value == "true";

                    // A stored value outside 1–7 makes NumericUpDown throw
                    // ArgumentOutOfRangeException, and the catch below leaves the remaining
                    // controls at their designer defaults.
                    numericDaystoGrab.Value = Convert.ToInt16(layer.GetSetting("DaysToGrab", "1").Value);
                    numericDaystoGrabOnSchedule.Value = Convert.ToInt16(layer.GetSetting("DaysToGrabOnSchedule", "1").Value);
                    // A change fires checkEnableSchedule_CheckedChanged. validateUI below sets the
                    // group state again in any case.
                    checkEnableSchedule.Checked = layer.GetSetting("UseSchedule", "true").Value == "true";
                    checkBoxUseSTBChannelNumbers.Checked = layer.GetSetting("UseSTBChannelNumbersInMP", "true").Value == "true";
                    // Assigning Text makes the picker parse the string. buttonSave stores the
                    // picker's displayed text, so the two stay in the same format.
                    dateTimeToGrabAt.Text = layer.GetSetting("ozTiVoGrabberRemoteScheduleTime", "03:00").Value;
                    checkIEProxy.Checked = layer.GetSetting("UseIEProxy", "true").Value == "true";
                    checkPlaintextPassword.Checked = layer.GetSetting("UsePlaintextPassword", "true").Value == "true";

                    txtProxyServer.Text = layer.GetSetting("ProxyServer", "").Value;
                    txtProxyPort.Text = layer.GetSetting("ProxyServerPort", "8080").Value;
                    txtProxyUserName.Text = layer.GetSetting("ProxyUserName", "").Value;
                    txtProxyPassWord.Text = layer.GetSetting("ProxyPassWord", "").Value;

                    // The indexes point into the fixed item lists built in InitializeComponent.
                    // The default "1" selects the second video entry and "0" the first audio
                    // entry. An index beyond the list throws.
                    comboBoxVideoSource.SelectedIndex = Convert.ToInt16(layer.GetSetting("OzTiVoGrabberVideoSource", "1").Value);
                    comboBoxAudioSource.SelectedIndex = Convert.ToInt16(layer.GetSetting("OzTiVoGrabberAudioSource", "0").Value);
                }
                catch (Exception ex1)
                {
                    // Controls set before the failing line keep their loaded values; the rest keep
                    // designer defaults.
                    OzTiVoGrabber.Utils.WriteLog("Exception occured. " + ex1.Message);
                }



                try
                {

                    // Brings the scheduling group's Enabled state in line with the check box that
                    // has just been loaded.
                    validateUI();
                    hideTabs();
                    formLoaded = true;


                }
                catch (Exception exc)
                {
                    OzTiVoGrabber.Utils.WriteLog("Exception occured. " + exc.Message);
                }

            }
        }
        #endregion

        #region Methods

        private void hideTabs()
        {
            // Removing the page from the tab control keeps the TabPage object; its field still
            // holds it. Channel setup is reached through the Channel Config button's dialog
            // instead.
            tabControlOzTiVoGrabber.TabPages.Remove(tabPageChannelConfig);
        }



        private void PopulateComboBoxes()
        {
            Channel channel = new Channel(false, true, 0, DateTime.MinValue, true, DateTime.MinValue, 0, true, "", "");
            foreach (TuningDetail tuningDetail in channel.ReferringTuningDetail())
            {
            }
        }
        #endregion



        #region Event Handlers





        private void txtOzTiVoUserName_TextChanged(object sender, EventArgs e)
        {
            // Save and Go are enabled only when both credential boxes hold text. For example, a
            // username with an empty password disables both. These boxes are hidden and disabled
            // in the designer, so only the loaded values decide this.
            if (txtOzTiVoUserName.TextLength > 0 && txtOzTiVoPassWord.TextLength > 0)
            {
                buttonSave.Enabled = true;
                buttonDownload.Enabled = true;
            }
            else
            {
                buttonSave.Enabled = false;
                buttonDownload.Enabled = false;
            }
        }

        private void OzTiVoGrabberSetup_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each option is fetched from the layer (with the second argument as its default),
        /// overwritten from its control and persisted one at a time. A failure partway leaves the
        /// earlier settings already saved.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            TvBusinessLayer layer = new TvBusinessLayer();

            //Credentials
            Setting setting = layer.GetSetting("OzTiVoUserName", "");
            setting.Value = txtOzTiVoUserName.Text;
            setting.Persist();
            setting = layer.GetSetting("OzTiVoPassword", "");
            setting.Value = txtOzTiVoPassWord.Text;
            setting.Persist();


            //OzTiVo parameters
            setting = layer.GetSetting("ForceDownload", "false");
            // Written as "true" or "false", the exact strings the load compares against.
            setting.Value = checkForceDownload.Checked ? "true" : "false";
            setting.Persist();
            setting = layer.GetSetting("BuildTVGuide", "true");
            setting.Value = checkBoxBuildTVGuide.Checked ? "true" : "false";
            setting.Persist();
            setting = layer.GetSetting("ImportTVGuide", "true");
            setting.Value = checkBoxImportTVGuide.Checked ? "true" : "false";
            setting.Persist();
            setting = layer.GetSetting("RemoveDownloadedFilesAfterImport", "false");
            setting.Value = checkRemoveDownloadedFilesAfterImport.Checked ? "true" : "false";
            setting.Persist();
            setting = layer.GetSetting("ResetChannelEPGData", "true");
            setting.Value = checkBoxClearChannelEPGData.Checked ? "true" : "false";
            setting.Persist();
            setting = layer.GetSetting("addMissingChannels", "true");
            setting.Value = checkBoxAddMissingChannels.Checked ? "true" : "false";
            setting.Persist();
            setting = layer.GetSetting("assignExternalIdsToChannel", "true");
            setting.Value = checkBoxAssignExternalIDsToChannel.Checked ? "true" : "false";
            setting.Persist();
            setting = layer.GetSetting("UpdateExternalMPChannels", "true");
            setting.Value = checkUpdateMPExternalChannels.Checked ? "true" : "false";
            setting.Persist();
            setting = layer.GetSetting("AssignToCard", "true");
            setting.Value = checkBoxAssignToCard.Checked ? "true" : "false";
            setting.Persist();
            setting = layer.GetSetting("assignChannelstoAllCards", "true");
            setting.Value = checkBoxAssignToAllCards.Checked ? "true" : "false";
            setting.Persist();
            setting = layer.GetSetting("assignToCardIndex", "0");
            // SelectedIndex is -1 when nothing is selected. The load ignores any value of 0 or
            // below.
            setting.Value = comboAssignToCard.SelectedIndex.ToString();
            setting.Persist();
            setting = layer.GetSetting("DaysToGrab", "1");
            // A NumericUpDown with no decimal places gives text such as "3", which Convert.ToInt16
            // reads back on load.
            setting.Value = numericDaystoGrab.Value.ToString();
            setting.Persist();
            setting = layer.GetSetting("DaysToGrabOnSchedule", "1");
            setting.Value = numericDaystoGrabOnSchedule.Value.ToString();
            setting.Persist();
            
            
            //Scheduling section
            setting = layer.GetSetting("UseSchedule", "true");
            setting.Value = checkEnableSchedule.Checked ? "true" : "false";
            setting.Persist();
            setting = layer.GetSetting("UseSTBChannelNumbersInMP", "true");
            setting.Value = checkBoxUseSTBChannelNumbers.Checked ? "true" : "false";
            setting.Persist();
            setting = layer.GetSetting("ozTiVoGrabberRemoteScheduleTime", "3:00");
            // Stores the picker's displayed time text rather than a DateTime value.
            setting.Value = dateTimeToGrabAt.Text;
            setting.Persist();
            
            
            //proxy parameters
            setting = layer.GetSetting("UseIEProxy", "true");
            setting.Value = checkIEProxy.Checked ? "true" : "false";
            setting.Persist();
            setting = layer.GetSetting("UsePlaintextPassword", "true");
            setting.Value = checkPlaintextPassword.Checked ? "true" : "false";
            setting.Persist();

            setting = layer.GetSetting("ProxyServer", "");
            setting.Value = txtProxyServer.Text;
            setting.Persist();
            setting = layer.GetSetting("ProxyServerPort", "8080");
            setting.Value = txtProxyPort.Text;
            setting.Persist();
            setting = layer.GetSetting("ProxyUserName", "8080");
            setting.Value = txtProxyUserName.Text;
            setting.Persist();
            setting = layer.GetSetting("ProxyPassWord", "8080");
            setting.Value = txtProxyPassWord.Text;
            setting.Persist();

            setting = layer.GetSetting("OzTiVoGrabberVideoSource", "1");
            // Saved as positions in the designer item lists, so reordering those lists changes
            // what the stored numbers select.
            setting.Value = comboBoxVideoSource.SelectedIndex.ToString();
            setting.Persist();
            setting = layer.GetSetting("OzTiVoGrabberAudioSource", "0");
            setting.Value = comboBoxAudioSource.SelectedIndex.ToString();
            setting.Persist();
        }








        #endregion



        #region Methods

        private void checkEnableSchedule_CheckedChanged(object sender, EventArgs e)
        {
            // Sets the scheduling group's Enabled state to match the check box. validateUI applies
            // the same rule at load.
            if (checkEnableSchedule.Checked)
            {
                groupScheduling.Enabled = true;
            }
            else
            {
                groupScheduling.Enabled = false;
            }
        }

        private void checkBuildTVGuide_CheckedChanged(object sender, EventArgs e)
        {
            // Turning off guide building also unchecks and disables the import option. Turning it
            // back on restores import from the grabber's application settings default, not from
            // the value saved in the database.
            if (!checkBoxBuildTVGuide.Checked)
            {
                checkBoxImportTVGuide.Enabled = false;
                checkBoxImportTVGuide.Checked = false;
            }
            else
            {
                if (checkBoxBuildTVGuide.Checked)
                {
                    checkBoxImportTVGuide.Enabled = true;
                    checkBoxImportTVGuide.Checked = OzTiVoGrabber.Properties.Settings.Default.ImportTVGuide;
                }
            }
        }

        private void txtOzTiVoPassWord_TextChanged(object sender, EventArgs e)
        {
            if (txtOzTiVoUserName.TextLength > 0 && txtOzTiVoPassWord.TextLength > 0)
            {
                buttonSave.Enabled = true;
                buttonDownload.Enabled = true;
            }
            else
            {
                buttonSave.Enabled = false;
                buttonDownload.Enabled = false;
            }
        }

        private void checkUpdateMPExternalChannels_CheckedChanged(object sender, EventArgs e)
        {
            // Applies the same credential check as the two text box handlers. This check box is
            // hidden and disabled in the designer, so only code changes to Checked reach it.
            if (txtOzTiVoUserName.TextLength > 0 && txtOzTiVoPassWord.TextLength > 0)
            {
                buttonSave.Enabled = true;
                buttonDownload.Enabled = true;
            }
            else
            {
                buttonSave.Enabled = false;
                buttonDownload.Enabled = false;
            }
        }

        /// <summary>
        /// Offers only cards that are enabled and whose server-reported type name contains
        /// "analog", ignoring case. Each card's type is fetched from the running server through
        /// RemoteControl, and a failure there leaves OnSectionActivated before its try blocks.
        /// </summary>
        private void PopulateCaptureCards()
        {
            Dictionary<string, CardType> cards = new Dictionary<string, CardType>();
            IList<Card> dbCards = new List<Card>();

            foreach (Card card in Card.ListAll())
            {
                // The entry is written just before it is read, so the ContainsKey check below
                // always succeeds.
                cards[card.DevicePath] = RemoteControl.Instance.Type(card.IdCard);
                string cardType = "";
                if (cards.ContainsKey(card.DevicePath))
                {
                    cardType = cards[card.DevicePath].ToString();
                }
                     
                if (cardType.ToLower().Contains("analog") && card.Enabled == true)
                {
                    dbCards.Add(card);
                }
            }

            if (dbCards.Count > 0)
            {
                // DisplayMember and ValueMember are set before DataSource, so the list shows card
                // names and SelectedValue yields the IdCard that doMPImport passes on.
                comboAssignToCard.DisplayMember = "Name";
                comboAssignToCard.ValueMember = "IdCard";
                comboAssignToCard.DataSource = dbCards;
            }
            else
            {
                // With no matching card the combo stays empty and disabled. Its SelectedValue is
                // then null, which doMPImport turns into -1.
                comboAssignToCard.Enabled = false;
            }


        }

        /// <summary>
        /// Only syncs the scheduling group. The other dependent controls are updated by their
        /// CheckedChanged handlers.
        /// </summary>
        private void validateUI()
        {





            if (checkEnableSchedule.Checked)
            {
                groupScheduling.Enabled = true;
            }
            else
            {
                groupScheduling.Enabled = false;
            }












        }

        #endregion

        private void checkRemoveDownloadedFilesAfterImport_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkAssignToCard_CheckedChanged(object sender, EventArgs e)
        {
            // Enables the card list only while single-card assignment is checked. This can
            // re-enable the combo even when all-cards is checked, depending on which check box
            // changed last.
            if (checkBoxAssignToCard.Checked)
            {
                comboAssignToCard.Enabled = true;


            }
            else
            {
                comboAssignToCard.Enabled = false;

            }
        }

        private void buttonDownload_Click(object sender, EventArgs e)
        {
            // Disabled before the start so the button cannot be clicked twice.
            // ozTiVoGrabberWorker_RunWorkerCompleted enables it again.
            buttonDownload.Enabled = false;
            // RunWorkerAsync throws InvalidOperationException if the worker is already running, so
            // a busy worker is not started a second time.
            if (!ozTiVoGrabberWorker.IsBusy)
            {
                ozTiVoGrabberWorker.RunWorkerAsync();
            }

        }

        void ozTiVoGrabber_Status(object sender, OzTiVoGrabber.OzTiVoGrabber.StatusEventArgs e)
        {
            // Pumps window messages on the thread raising Status before the report is queued.
            Application.DoEvents();
            // ReportProgress posts the percentage and status text to
            // ozTiVoGrabberWorker_ProgressChanged on the page thread. The status becomes UserState
            // there.
            ozTiVoGrabberWorker.ReportProgress(e.PercentComplete, e.Status);
        }

        /// <summary>
        /// Downloads the listings and then imports them. File names and the base URL come from the
        /// grabber's application settings. Every other option is read from the controls at the
        /// time of the run, not from the saved database values.
        /// </summary>
        private void doMPImport()
        {
            //construct the OzTvoGrabber object
            OzTiVoGrabber.OzTiVoGrabber ozTiVoGrabber = new OzTiVoGrabber.OzTiVoGrabber();

            //wire up handler for Status event(s)
            ozTiVoGrabber.Status += new OzTiVoGrabber.OzTiVoGrabber.StatusEventHandler(ozTiVoGrabber_Status);


            // File names and the base URL come from the grabber's application settings, not from
            // the page.
            string foxtelChannelsLocalFileName = OzTiVoGrabber.Properties.Settings.Default.FoxtelChannelFileName;

            string urlBase = OzTiVoGrabber.Properties.Settings.Default.BaseUri;
            // Each control is read through OnPageThread, because this method runs on the worker
            // thread.
            bool useIEProxy = OnPageThread(() => checkIEProxy.Checked);
            string tvGuideLocalFileName = OzTiVoGrabber.Properties.Settings.Default.TVGuideFileName;
            string logFileName = OzTiVoGrabber.Properties.Settings.Default.LogFileName;



            string MPFilename = "tvguide.xml";

            bool clearChannelandEPGData = OnPageThread(() => checkBoxClearChannelEPGData.Checked);
            // Reads the same check box as the line above, so the two flags passed to
            // processTVGuide are always equal.
            bool clearEPGData = OnPageThread(() => checkBoxClearChannelEPGData.Checked);
            bool addMissingChannels = OnPageThread(() => checkBoxAddMissingChannels.Checked);
            bool assignExtIdsToChannel = OnPageThread(() => checkBoxAssignExternalIDsToChannel.Checked);
            bool importTVGuide = OnPageThread(() => checkBoxImportTVGuide.Checked);
            bool assignToAllCards = OnPageThread(() => checkBoxAssignToAllCards.Checked);
            bool assignToCard = OnPageThread(() => checkBoxAssignToCard.Checked);
            int videoSourceIndex = OnPageThread(() => comboBoxVideoSource.SelectedIndex);
            int audioSourceIndex = OnPageThread(() => comboBoxAudioSource.SelectedIndex);

            MPFilename = System.IO.Directory.GetCurrentDirectory() + "\\" + MPFilename;


            // A manual run uses numericDaystoGrab, not the scheduled day count. The proxy port
            // text must parse as an Int32.
            if (OnPageThread(() => checkBoxBuildTVGuide.Checked))
            ozTiVoGrabber.CreateTVGuide(foxtelChannelsLocalFileName, urlBase, OnPageThread(() => txtOzTiVoUserName.Text), OnPageThread(() => txtOzTiVoPassWord.Text)
                , useIEProxy
                 , tvGuideLocalFileName
                 , OnPageThread(() => checkForceDownload.Checked)
                 , Convert.ToInt32(OnPageThread(() => numericDaystoGrab.Value))
                 , logFileName
                 , OnPageThread(() => checkPlaintextPassword.Checked)
                 , OnPageThread(() => txtProxyServer.Text), OnPageThread(() => txtProxyUserName.Text), OnPageThread(() => txtProxyPassWord.Text), Convert.ToInt32(OnPageThread(() => txtProxyPort.Text)));

            // Runs whether or not the guide was built in this run, so an unchecked Build option
            // processes whatever guide file is already there. The card id falls back to -1 when
            // the combo has no bound selection; for example, with no analogue cards it is -1.
            ozTiVoGrabber.processTVGuide(clearChannelandEPGData, clearEPGData, addMissingChannels, assignExtIdsToChannel, importTVGuide,assignToAllCards ,assignToCard, OnPageThread(() => (int?)comboAssignToCard.SelectedValue ?? -1),videoSourceIndex, audioSourceIndex);

            //reset the channel EPG data?
            if (clearChannelandEPGData)
            {
                try
                {
                }
                catch (Exception exc) 
                    { OzTiVoGrabber.Utils.WriteLog("error clearing Channel and EPG Data - " + exc.Message); }
            }

            // Downloaded files are removed only after processing has returned. If processing
            // throws, this step is skipped and the error reaches RunWorkerCompleted.
            if (OnPageThread(() => checkRemoveDownloadedFilesAfterImport.Checked))
            {
                OzTiVoGrabber.Utils.RemoveDownloadedFiles();
            }


        }



        private void buttonChannelConfig_Click(object sender, EventArgs e)
        {
            // Shown modally, so the setup page waits until the dialog is closed.
            OzTiVoGrabber.ChannelConfigForm channelConfigForm = new OzTiVoGrabber.ChannelConfigForm();
            channelConfigForm.ShowDialog();
        }

        private void checkBoxAssignToAllCards_CheckedChanged(object sender, EventArgs e)
        {
            // Turning on all-cards disables both single-card controls but leaves their values.
            // checkBoxAssignToCard.Checked is still passed to processTVGuide along with this flag.
            if (checkBoxAssignToAllCards.Checked)
            {
                checkBoxAssignToCard.Enabled = false;
                comboAssignToCard.Enabled = false;
            }
            else
            {
                checkBoxAssignToCard.Enabled = true;
                comboAssignToCard.Enabled = true;
            }
        }






    }
}
