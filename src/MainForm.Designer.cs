namespace ADS
{
  partial class MainForm
  {
    /// <summary>
    /// 必需的设计器变量。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 清理所有正在使用的资源。
    /// </summary>
    /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows 窗体设计器生成的代码

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this.webstart_button = new System.Windows.Forms.Button();
      this.update_button = new System.Windows.Forms.Button();
      this.message_textBox = new System.Windows.Forms.TextBox();
      this.clearlogcontextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.清除日志ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.打开日志目录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.close_button = new System.Windows.Forms.Button();
      this.min_button = new System.Windows.Forms.Button();
      this.notifyIcon_ads = new System.Windows.Forms.NotifyIcon(this.components);
      this.iconcontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
      this.linkLabel1 = new System.Windows.Forms.LinkLabel();
      this.linkLabel2 = new System.Windows.Forms.LinkLabel();
      this.label1 = new System.Windows.Forms.Label();
      this.appname_label = new System.Windows.Forms.Label();
      this.logo_picbox = new System.Windows.Forms.PictureBox();
      this.log_linkLabel = new System.Windows.Forms.LinkLabel();
      this.timer = new System.Windows.Forms.Timer(this.components);
      this.timer_label = new System.Windows.Forms.Label();
      this.version_value_label = new System.Windows.Forms.Label();
      this.version_label = new System.Windows.Forms.Label();
      this.upgradeContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.toolStripMenuItem_offlin = new System.Windows.Forms.ToolStripMenuItem();
      this.selectpatchFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.updateprogressBar = new System.Windows.Forms.ProgressBar();
      this.startserver_button = new System.Windows.Forms.Button();
      this.notes_linkLabel = new System.Windows.Forms.LinkLabel();
      this.clearlogcontextMenu.SuspendLayout();
      this.iconcontextMenuStrip.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.logo_picbox)).BeginInit();
      this.upgradeContextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // webstart_button
      // 
      this.webstart_button.BackColor = System.Drawing.Color.Transparent;
      this.webstart_button.BackgroundImage = global::ADS.Properties.Resources.open;
      resources.ApplyResources(this.webstart_button, "webstart_button");
      this.webstart_button.FlatAppearance.BorderSize = 0;
      this.webstart_button.ForeColor = System.Drawing.Color.Black;
      this.webstart_button.Name = "webstart_button";
      this.webstart_button.UseVisualStyleBackColor = false;
      this.webstart_button.Click += new System.EventHandler(this.webbutton_Click);
      // 
      // update_button
      // 
      this.update_button.BackgroundImage = global::ADS.Properties.Resources.upgrade;
      resources.ApplyResources(this.update_button, "update_button");
      this.update_button.FlatAppearance.BorderSize = 0;
      this.update_button.Name = "update_button";
      this.update_button.UseVisualStyleBackColor = true;
      this.update_button.Click += new System.EventHandler(this.updatebutton_Click);
      // 
      // message_textBox
      // 
      this.message_textBox.BackColor = System.Drawing.Color.White;
      this.message_textBox.ContextMenuStrip = this.clearlogcontextMenu;
      this.message_textBox.ForeColor = System.Drawing.SystemColors.WindowFrame;
      resources.ApplyResources(this.message_textBox, "message_textBox");
      this.message_textBox.Name = "message_textBox";
      this.message_textBox.ReadOnly = true;
      this.message_textBox.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
      // 
      // clearlogcontextMenu
      // 
      this.clearlogcontextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.清除日志ToolStripMenuItem,
            this.打开日志目录ToolStripMenuItem});
      this.clearlogcontextMenu.Name = "clearlogcontextMenu";
      resources.ApplyResources(this.clearlogcontextMenu, "clearlogcontextMenu");
      // 
      // 清除日志ToolStripMenuItem
      // 
      this.清除日志ToolStripMenuItem.Name = "清除日志ToolStripMenuItem";
      resources.ApplyResources(this.清除日志ToolStripMenuItem, "清除日志ToolStripMenuItem");
      this.清除日志ToolStripMenuItem.Click += new System.EventHandler(this.清除日志ToolStripMenuItem_Click);
      // 
      // 打开日志目录ToolStripMenuItem
      // 
      this.打开日志目录ToolStripMenuItem.Name = "打开日志目录ToolStripMenuItem";
      resources.ApplyResources(this.打开日志目录ToolStripMenuItem, "打开日志目录ToolStripMenuItem");
      this.打开日志目录ToolStripMenuItem.Click += new System.EventHandler(this.打开日志目录ToolStripMenuItem_Click);
      // 
      // close_button
      // 
      resources.ApplyResources(this.close_button, "close_button");
      this.close_button.Cursor = System.Windows.Forms.Cursors.Hand;
      this.close_button.FlatAppearance.BorderSize = 0;
      this.close_button.ForeColor = System.Drawing.Color.White;
      this.close_button.Name = "close_button";
      this.close_button.UseVisualStyleBackColor = true;
      this.close_button.Click += new System.EventHandler(this.close_button_Click);
      this.close_button.MouseLeave += new System.EventHandler(this.onCloseBtnMouseLeave);
      this.close_button.MouseHover += new System.EventHandler(this.onCloseBtnMouseHover);
      // 
      // min_button
      // 
      this.min_button.BackgroundImage = global::ADS.Properties.Resources.min;
      resources.ApplyResources(this.min_button, "min_button");
      this.min_button.Cursor = System.Windows.Forms.Cursors.Hand;
      this.min_button.FlatAppearance.BorderSize = 0;
      this.min_button.ForeColor = System.Drawing.Color.White;
      this.min_button.Name = "min_button";
      this.min_button.UseVisualStyleBackColor = true;
      this.min_button.Click += new System.EventHandler(this.min_button_Click);
      this.min_button.MouseLeave += new System.EventHandler(this.onMinBtnLeave);
      this.min_button.MouseHover += new System.EventHandler(this.onMinBtnHover);
      // 
      // notifyIcon_ads
      // 
      resources.ApplyResources(this.notifyIcon_ads, "notifyIcon_ads");
      this.notifyIcon_ads.ContextMenuStrip = this.iconcontextMenuStrip;
      this.notifyIcon_ads.DoubleClick += new System.EventHandler(this.notifyIcon_ads_MouseDoubleClick);
      // 
      // iconcontextMenuStrip
      // 
      this.iconcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem3,
            this.toolStripMenuItem4});
      this.iconcontextMenuStrip.Name = "iconcontextMenuStrip";
      resources.ApplyResources(this.iconcontextMenuStrip, "iconcontextMenuStrip");
      this.iconcontextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.iconcontextMenuStrip_Opening);
      // 
      // toolStripMenuItem3
      // 
      this.toolStripMenuItem3.Name = "toolStripMenuItem3";
      resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
      this.toolStripMenuItem3.Click += new System.EventHandler(this.icon_openbtn_clickfn);
      // 
      // toolStripMenuItem4
      // 
      this.toolStripMenuItem4.Name = "toolStripMenuItem4";
      resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
      this.toolStripMenuItem4.Click += new System.EventHandler(this.icon_exitbtn_clickfn);
      // 
      // linkLabel1
      // 
      resources.ApplyResources(this.linkLabel1, "linkLabel1");
      this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
      this.linkLabel1.ForeColor = System.Drawing.Color.Transparent;
      this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.linkLabel1.LinkColor = System.Drawing.Color.White;
      this.linkLabel1.Name = "linkLabel1";
      this.linkLabel1.TabStop = true;
      this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
      // 
      // linkLabel2
      // 
      resources.ApplyResources(this.linkLabel2, "linkLabel2");
      this.linkLabel2.BackColor = System.Drawing.Color.Transparent;
      this.linkLabel2.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.linkLabel2.LinkColor = System.Drawing.Color.White;
      this.linkLabel2.Name = "linkLabel2";
      this.linkLabel2.TabStop = true;
      this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.ForeColor = System.Drawing.SystemColors.ButtonFace;
      this.label1.Name = "label1";
      // 
      // appname_label
      // 
      this.appname_label.BackColor = System.Drawing.Color.Transparent;
      this.appname_label.ForeColor = System.Drawing.Color.White;
      resources.ApplyResources(this.appname_label, "appname_label");
      this.appname_label.Name = "appname_label";
      this.appname_label.UseMnemonic = false;
      // 
      // logo_picbox
      // 
      this.logo_picbox.BackColor = System.Drawing.Color.Transparent;
      this.logo_picbox.BackgroundImage = global::ADS.Properties.Resources.logo;
      resources.ApplyResources(this.logo_picbox, "logo_picbox");
      this.logo_picbox.Name = "logo_picbox";
      this.logo_picbox.TabStop = false;
      // 
      // log_linkLabel
      // 
      resources.ApplyResources(this.log_linkLabel, "log_linkLabel");
      this.log_linkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
      this.log_linkLabel.Name = "log_linkLabel";
      this.log_linkLabel.TabStop = true;
      this.log_linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.log_linkLabel_LinkClicked);
      // 
      // timer
      // 
      this.timer.Tick += new System.EventHandler(this.timerTickFn);
      // 
      // timer_label
      // 
      resources.ApplyResources(this.timer_label, "timer_label");
      this.timer_label.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
      this.timer_label.Name = "timer_label";
      // 
      // version_value_label
      // 
      resources.ApplyResources(this.version_value_label, "version_value_label");
      this.version_value_label.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
      this.version_value_label.Name = "version_value_label";
      // 
      // version_label
      // 
      this.version_label.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
      resources.ApplyResources(this.version_label, "version_label");
      this.version_label.Name = "version_label";
      // 
      // upgradeContextMenuStrip
      // 
      this.upgradeContextMenuStrip.DropShadowEnabled = false;
      this.upgradeContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_offlin});
      resources.ApplyResources(this.upgradeContextMenuStrip, "upgradeContextMenuStrip");
      this.upgradeContextMenuStrip.Name = "upgradeContextMenuStrip";
      this.upgradeContextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
      // 
      // toolStripMenuItem_offlin
      // 
      this.toolStripMenuItem_offlin.Name = "toolStripMenuItem_offlin";
      resources.ApplyResources(this.toolStripMenuItem_offlin, "toolStripMenuItem_offlin");
      this.toolStripMenuItem_offlin.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
      // 
      // selectpatchFileDialog
      // 
      this.selectpatchFileDialog.DefaultExt = "azld";
      resources.ApplyResources(this.selectpatchFileDialog, "selectpatchFileDialog");
      this.selectpatchFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
      // 
      // updateprogressBar
      // 
      resources.ApplyResources(this.updateprogressBar, "updateprogressBar");
      this.updateprogressBar.Name = "updateprogressBar";
      // 
      // startserver_button
      // 
      this.startserver_button.BackColor = System.Drawing.Color.Transparent;
      this.startserver_button.BackgroundImage = global::ADS.Properties.Resources.start;
      resources.ApplyResources(this.startserver_button, "startserver_button");
      this.startserver_button.FlatAppearance.BorderSize = 0;
      this.startserver_button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
      this.startserver_button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.AliceBlue;
      this.startserver_button.ForeColor = System.Drawing.Color.Black;
      this.startserver_button.Name = "startserver_button";
      this.startserver_button.UseVisualStyleBackColor = false;
      this.startserver_button.Click += new System.EventHandler(this.startserver_button_Click);
      // 
      // notes_linkLabel
      // 
      resources.ApplyResources(this.notes_linkLabel, "notes_linkLabel");
      this.notes_linkLabel.LinkColor = System.Drawing.Color.DodgerBlue;
      this.notes_linkLabel.Name = "notes_linkLabel";
      this.notes_linkLabel.TabStop = true;
      this.notes_linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.notes_linkLabel_LinkClicked);
      // 
      // MainForm
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      resources.ApplyResources(this, "$this");
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.notes_linkLabel);
      this.Controls.Add(this.updateprogressBar);
      this.Controls.Add(this.version_label);
      this.Controls.Add(this.version_value_label);
      this.Controls.Add(this.timer_label);
      this.Controls.Add(this.log_linkLabel);
      this.Controls.Add(this.appname_label);
      this.Controls.Add(this.logo_picbox);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.linkLabel2);
      this.Controls.Add(this.linkLabel1);
      this.Controls.Add(this.min_button);
      this.Controls.Add(this.close_button);
      this.Controls.Add(this.message_textBox);
      this.Controls.Add(this.update_button);
      this.Controls.Add(this.startserver_button);
      this.Controls.Add(this.webstart_button);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "MainForm";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.beforeClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.windowClosed);
      this.Load += new System.EventHandler(this.MainForm_Load);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.onMouseDown);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.onMouseMove);
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.onMouseUp);
      this.clearlogcontextMenu.ResumeLayout(false);
      this.iconcontextMenuStrip.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.logo_picbox)).EndInit();
      this.upgradeContextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Button webstart_button;
    private System.Windows.Forms.Button update_button;
    private System.Windows.Forms.TextBox message_textBox;
    private System.Windows.Forms.Button close_button;
    private System.Windows.Forms.Button min_button;
    private System.Windows.Forms.NotifyIcon notifyIcon_ads;
    private System.Windows.Forms.LinkLabel linkLabel1;
    private System.Windows.Forms.LinkLabel linkLabel2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label appname_label;
    private System.Windows.Forms.PictureBox logo_picbox;
    private System.Windows.Forms.LinkLabel log_linkLabel;
    private System.Windows.Forms.Timer timer;
    private System.Windows.Forms.Label timer_label;
    private System.Windows.Forms.Label version_value_label;
    private System.Windows.Forms.Label version_label;
    private System.Windows.Forms.ContextMenuStrip upgradeContextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_offlin;
    private System.Windows.Forms.OpenFileDialog selectpatchFileDialog;
    private System.Windows.Forms.ProgressBar updateprogressBar;
    private System.Windows.Forms.ContextMenuStrip iconcontextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
    private System.Windows.Forms.ContextMenuStrip clearlogcontextMenu;
    private System.Windows.Forms.ToolStripMenuItem 清除日志ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 打开日志目录ToolStripMenuItem;
    private System.Windows.Forms.Button startserver_button;
    private System.Windows.Forms.LinkLabel notes_linkLabel;
  }
}
