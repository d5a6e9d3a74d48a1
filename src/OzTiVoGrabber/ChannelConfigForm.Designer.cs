namespace OzTiVoGrabber
{
    partial class ChannelConfigForm
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {this.components = new System.ComponentModel.Container();
            this.foxtelChannelDataGridView = new System.Windows.Forms.DataGridView();
            this.foxtelChannelDataSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.foxtelChannelDataSet = new global::OzTiVoGrabber.FoxtelChannelDataSet();
            this.numberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.codeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeOffsetDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.enableDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.foxtelChannelDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.foxtelChannelDataSetBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.foxtelChannelDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // foxtelChannelDataGridView
            // 
            this.foxtelChannelDataGridView.AutoGenerateColumns = false;
            this.foxtelChannelDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.foxtelChannelDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.numberDataGridViewTextBoxColumn,
            this.descriptionDataGridViewTextBoxColumn,
            this.codeDataGridViewTextBoxColumn,
            this.timeOffsetDataGridViewTextBoxColumn,
            this.enableDataGridViewCheckBoxColumn});
            this.foxtelChannelDataGridView.DataMember = "FoxtelChannel";
            this.foxtelChannelDataGridView.DataSource = this.foxtelChannelDataSetBindingSource;
            this.foxtelChannelDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.foxtelChannelDataGridView.Location = new System.Drawing.Point(0, 0);
            this.foxtelChannelDataGridView.Name = "foxtelChannelDataGridView";
            this.foxtelChannelDataGridView.Size = new System.Drawing.Size(561, 366);
            this.foxtelChannelDataGridView.TabIndex = 0;
            // 
            // foxtelChannelDataSetBindingSource
            // 
            this.foxtelChannelDataSetBindingSource.DataSource = this.foxtelChannelDataSet;
            this.foxtelChannelDataSetBindingSource.Position = 0;
            // 
            // foxtelChannelDataSet
            // 
            this.foxtelChannelDataSet.DataSetName = "FoxtelChannelDataSet";
            this.foxtelChannelDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // numberDataGridViewTextBoxColumn
            // 
            this.numberDataGridViewTextBoxColumn.DataPropertyName = "Number";
            this.numberDataGridViewTextBoxColumn.HeaderText = "Number";
            this.numberDataGridViewTextBoxColumn.Name = "numberDataGridViewTextBoxColumn";
            // 
            // descriptionDataGridViewTextBoxColumn
            // 
            this.descriptionDataGridViewTextBoxColumn.DataPropertyName = "Description";
            this.descriptionDataGridViewTextBoxColumn.HeaderText = "Description";
            this.descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
            // 
            // codeDataGridViewTextBoxColumn
            // 
            this.codeDataGridViewTextBoxColumn.DataPropertyName = "Code";
            this.codeDataGridViewTextBoxColumn.HeaderText = "Code";
            this.codeDataGridViewTextBoxColumn.Name = "codeDataGridViewTextBoxColumn";
            // 
            // timeOffsetDataGridViewTextBoxColumn
            // 
            this.timeOffsetDataGridViewTextBoxColumn.DataPropertyName = "TimeOffset";
            this.timeOffsetDataGridViewTextBoxColumn.HeaderText = "Offset by ";
            this.timeOffsetDataGridViewTextBoxColumn.Name = "timeOffsetDataGridViewTextBoxColumn";
            // 
            // enableDataGridViewCheckBoxColumn
            // 
            this.enableDataGridViewCheckBoxColumn.DataPropertyName = "Enable";
            this.enableDataGridViewCheckBoxColumn.HeaderText = "Enable";
            this.enableDataGridViewCheckBoxColumn.Name = "enableDataGridViewCheckBoxColumn";
            // 
            // ChannelConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(561, 366);
            this.Controls.Add(this.foxtelChannelDataGridView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ChannelConfigForm";
            this.Text = "Configure Foxtel Channels";
            this.Load += new System.EventHandler(this.ChannelConfigForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChannelConfigForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.foxtelChannelDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.foxtelChannelDataSetBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.foxtelChannelDataSet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private FoxtelChannelDataSet foxtelChannelDataSet;
        private System.Windows.Forms.DataGridView foxtelChannelDataGridView;
        private System.Windows.Forms.BindingSource foxtelChannelDataSetBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn numberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn codeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeOffsetDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn enableDataGridViewCheckBoxColumn;

    }
}
