namespace PelteDor.LogMonitor
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        {
            this.components = new System.ComponentModel.Container();
            this.m_MenuStrip = new System.Windows.Forms.MenuStrip();
            this.m_FileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_OpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_CloseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_FileMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.m_ExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_RegexSetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_NoRegexSetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_SplitContainer = new System.Windows.Forms.SplitContainer();
            this.m_LogTextBox = new System.Windows.Forms.TextBox();
            this.m_ItemsGrid = new System.Windows.Forms.DataGridView();
            this.m_EnabledColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.m_RegexPatternColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_RegexReplacePatternColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_SetsGrid = new System.Windows.Forms.DataGridView();
            this.m_NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_GridContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_AddRowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_MenuStrip.SuspendLayout();
            this.m_SplitContainer.Panel1.SuspendLayout();
            this.m_SplitContainer.Panel2.SuspendLayout();
            this.m_SplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ItemsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_SetsGrid)).BeginInit();
            this.m_GridContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_MenuStrip
            // 
            this.m_MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_FileMenuItem,
            this.m_RegexSetMenuItem});
            this.m_MenuStrip.Location = new System.Drawing.Point(0, 0);
            this.m_MenuStrip.Name = "m_MenuStrip";
            this.m_MenuStrip.Size = new System.Drawing.Size(784, 24);
            this.m_MenuStrip.TabIndex = 0;
            // 
            // m_FileMenuItem
            // 
            this.m_FileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_OpenMenuItem,
            this.m_CloseMenuItem,
            this.m_FileMenuSeparator,
            this.m_ExitMenuItem});
            this.m_FileMenuItem.Name = "m_FileMenuItem";
            this.m_FileMenuItem.Text = "&File";
            // 
            // m_OpenMenuItem
            // 
            this.m_OpenMenuItem.Name = "m_OpenMenuItem";
            this.m_OpenMenuItem.Text = "&Open...";
            this.m_OpenMenuItem.Click += new System.EventHandler(this.m_OpenMenuItem_Click);
            // 
            // m_CloseMenuItem
            // 
            this.m_CloseMenuItem.Name = "m_CloseMenuItem";
            this.m_CloseMenuItem.Text = "&Close";
            this.m_CloseMenuItem.Click += new System.EventHandler(this.m_CloseMenuItem_Click);
            // 
            // m_FileMenuSeparator
            // 
            this.m_FileMenuSeparator.Name = "m_FileMenuSeparator";
            // 
            // m_ExitMenuItem
            // 
            this.m_ExitMenuItem.Name = "m_ExitMenuItem";
            this.m_ExitMenuItem.Text = "E&xit";
            this.m_ExitMenuItem.Click += new System.EventHandler(this.m_ExitMenuItem_Click);
            // 
            // m_RegexSetMenuItem
            // 
            this.m_RegexSetMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_NoRegexSetMenuItem});
            this.m_RegexSetMenuItem.Name = "m_RegexSetMenuItem";
            this.m_RegexSetMenuItem.Text = "&Regex Set";
            this.m_RegexSetMenuItem.DropDownOpening += new System.EventHandler(this.m_RegexSetMenuItem_DropDownOpening);
            // 
            // m_NoRegexSetMenuItem
            // 
            this.m_NoRegexSetMenuItem.Name = "m_NoRegexSetMenuItem";
            this.m_NoRegexSetMenuItem.Text = "(None)";
            this.m_NoRegexSetMenuItem.Click += new System.EventHandler(this.RegexSetMenuItem_Click);
            // 
            // m_SplitContainer
            // 
            this.m_SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_SplitContainer.Location = new System.Drawing.Point(0, 24);
            this.m_SplitContainer.Name = "m_SplitContainer";
            this.m_SplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_SplitContainer.Panel1
            // 
            this.m_SplitContainer.Panel1.Controls.Add(this.m_LogTextBox);
            // 
            // m_SplitContainer.Panel2
            // 
            this.m_SplitContainer.Panel2.Controls.Add(this.m_ItemsGrid);
            this.m_SplitContainer.Panel2.Controls.Add(this.m_SetsGrid);
            this.m_SplitContainer.Size = new System.Drawing.Size(784, 537);
            this.m_SplitContainer.SplitterDistance = 370;
            this.m_SplitContainer.TabIndex = 1;
            // 
            // m_LogTextBox
            // 
            this.m_LogTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_LogTextBox.Font = new System.Drawing.Font("Courier New", 9F);
            this.m_LogTextBox.Location = new System.Drawing.Point(0, 0);
            this.m_LogTextBox.Multiline = true;
            this.m_LogTextBox.Name = "m_LogTextBox";
            this.m_LogTextBox.ReadOnly = true;
            this.m_LogTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_LogTextBox.Size = new System.Drawing.Size(784, 370);
            this.m_LogTextBox.TabIndex = 0;
            this.m_LogTextBox.WordWrap = false;
            // 
            // m_ItemsGrid
            // 
            this.m_ItemsGrid.AllowUserToAddRows = false;
            this.m_ItemsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_EnabledColumn,
            this.m_RegexPatternColumn,
            this.m_RegexReplacePatternColumn});
            this.m_ItemsGrid.ContextMenuStrip = this.m_GridContextMenu;
            this.m_ItemsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ItemsGrid.Location = new System.Drawing.Point(200, 0);
            this.m_ItemsGrid.Name = "m_ItemsGrid";
            this.m_ItemsGrid.Size = new System.Drawing.Size(584, 163);
            this.m_ItemsGrid.TabIndex = 1;
            // 
            // m_EnabledColumn
            // 
            this.m_EnabledColumn.DataPropertyName = "Enabled";
            this.m_EnabledColumn.HeaderText = "Enabled";
            this.m_EnabledColumn.Name = "m_EnabledColumn";
            this.m_EnabledColumn.Width = 60;
            // 
            // m_RegexPatternColumn
            // 
            this.m_RegexPatternColumn.DataPropertyName = "RegexPattern";
            this.m_RegexPatternColumn.HeaderText = "Regex Pattern";
            this.m_RegexPatternColumn.Name = "m_RegexPatternColumn";
            this.m_RegexPatternColumn.Width = 250;
            // 
            // m_RegexReplacePatternColumn
            // 
            this.m_RegexReplacePatternColumn.DataPropertyName = "RegexReplacePattern";
            this.m_RegexReplacePatternColumn.HeaderText = "Replace Pattern";
            this.m_RegexReplacePatternColumn.Name = "m_RegexReplacePatternColumn";
            this.m_RegexReplacePatternColumn.Width = 250;
            // 
            // m_SetsGrid
            // 
            this.m_SetsGrid.AllowUserToAddRows = false;
            this.m_SetsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_NameColumn});
            this.m_SetsGrid.ContextMenuStrip = this.m_GridContextMenu;
            this.m_SetsGrid.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_SetsGrid.Location = new System.Drawing.Point(0, 0);
            this.m_SetsGrid.MultiSelect = false;
            this.m_SetsGrid.Name = "m_SetsGrid";
            this.m_SetsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_SetsGrid.Size = new System.Drawing.Size(200, 163);
            this.m_SetsGrid.TabIndex = 0;
            this.m_SetsGrid.CurrentCellChanged += new System.EventHandler(this.m_SetsGrid_CurrentCellChanged);
            // 
            // m_NameColumn
            // 
            this.m_NameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.m_NameColumn.DataPropertyName = "Name";
            this.m_NameColumn.HeaderText = "Regex Set";
            this.m_NameColumn.Name = "m_NameColumn";
            // 
            // m_GridContextMenu
            // 
            this.m_GridContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_AddRowMenuItem});
            this.m_GridContextMenu.Name = "m_GridContextMenu";
            // 
            // m_AddRowMenuItem
            // 
            this.m_AddRowMenuItem.Name = "m_AddRowMenuItem";
            this.m_AddRowMenuItem.Text = "&Add";
            this.m_AddRowMenuItem.Click += new System.EventHandler(this.m_AddRowMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.m_SplitContainer);
            this.Controls.Add(this.m_MenuStrip);
            this.MainMenuStrip = this.m_MenuStrip;
            this.Name = "MainForm";
            this.Text = "Log Monitor";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.m_MenuStrip.ResumeLayout(false);
            this.m_MenuStrip.PerformLayout();
            this.m_SplitContainer.Panel1.ResumeLayout(false);
            this.m_SplitContainer.Panel1.PerformLayout();
            this.m_SplitContainer.Panel2.ResumeLayout(false);
            this.m_SplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_ItemsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_SetsGrid)).EndInit();
            this.m_GridContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip m_MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem m_FileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_OpenMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_CloseMenuItem;
        private System.Windows.Forms.ToolStripSeparator m_FileMenuSeparator;
        private System.Windows.Forms.ToolStripMenuItem m_ExitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_RegexSetMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_NoRegexSetMenuItem;
        private System.Windows.Forms.SplitContainer m_SplitContainer;
        private System.Windows.Forms.TextBox m_LogTextBox;
        private System.Windows.Forms.DataGridView m_ItemsGrid;
        private System.Windows.Forms.DataGridViewCheckBoxColumn m_EnabledColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_RegexPatternColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_RegexReplacePatternColumn;
        private System.Windows.Forms.DataGridView m_SetsGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_NameColumn;
        private System.Windows.Forms.OpenFileDialog m_OpenFileDialog;
        private System.Windows.Forms.ContextMenuStrip m_GridContextMenu;
        private System.Windows.Forms.ToolStripMenuItem m_AddRowMenuItem;
    }
}
