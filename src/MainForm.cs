/*
 * Drives a borderless WinForms console that starts, stops and patches a local server through a
 * ServerManager, and shows its log lines. Load sets the UI language first and then init, which
 * checks the web port to decide whether the server is already running and only then creates the
 * manager. Worker code reports back through the public methods (printLog, exitWindow,
 * updateprocess, switchForm_delegate, enableForm_delegate), each of which queues its UI change
 * onto the form's thread with BeginInvoke. The Running flag and the start/stop button image are
 * kept in step by switchAdsBtn, and confirmflag decides whether closing asks the user first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ADS.threads;
using ADS.common;
using System.Threading;
using AuthTool.Threads;
using System.IO;

namespace ADS
{
  public partial class MainForm : Form
  {
    /// <summary>
    /// Stays null until initpage runs from Load, so the log-folder handlers and the start, stop and
    /// patch paths depend on Load having finished.
    /// </summary>
    private ServerManager manager;   
    /// <summary>
    /// Holds the negated client coordinates of the left-button press, so adding it to the screen
    /// cursor position gives the form's new top-left corner.
    /// </summary>
    private Point mouseOffset;
    /// <summary>
    /// True when the server is treated as running; switchAdsBtn sets it to the opposite of its
    /// argument.
    /// </summary>
    private bool running = false;
    /// <summary>
    /// 0 makes beforeClosing ask for confirmation; exitWindow sets 1 so a close requested by other
    /// code skips the prompt.
    /// </summary>
    private int confirmflag = 0;

    /// <summary>
    /// Read by setWindowLanguage and the start button handler to choose between the start and the
    /// stop path.
    /// </summary>
    public bool Running
    {
      get { return running; }
      set { running = value; }
    }

    /// <summary>
    /// Only builds the controls; language, port check and manager creation wait for the Load event.
    /// </summary>
    public MainForm()
    {
      InitializeComponent();
    }
    /// <summary>
    /// 加载窗体函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MainForm_Load(object sender, EventArgs e)
    {
      // Runs before init, so all captions are in the stored language before initpage can write its
      // first log line.
      setWindowLanguage();
      init();//初始化      
    }

    private void setWindowLanguage()
    {
      appname_label.Font = new Font("宋体", 13, FontStyle.Bold);
      // Picks the label resource keys from the cached version tag; if the tag matches none of the
      // seven cases, both labels keep their current text.
      if (CacheUtil.getVersion().Equals("normal"))
      {
        appname_label.Text = LanguageUtil.instance().getString("appname");
        version_value_label.Text = LanguageUtil.instance().getString("version");
      }
      else if (CacheUtil.getVersion().Equals("ADS"))
      {
        appname_label.Text = LanguageUtil.instance().getString("appname_ads");
        version_value_label.Text = LanguageUtil.instance().getString("version_ads");
      }
      else if (CacheUtil.getVersion().Equals("GIFT"))
      {
        appname_label.Text = LanguageUtil.instance().getString("appname_gift");
        version_value_label.Text = LanguageUtil.instance().getString("version_gift");
      }
      else if (CacheUtil.getVersion().Equals("ORDER"))
      {
        appname_label.Text = LanguageUtil.instance().getString("appname_order");
        version_value_label.Text = LanguageUtil.instance().getString("version_order");
      }
      else if (CacheUtil.getVersion().Equals("SELL"))
      {
        appname_label.Text = LanguageUtil.instance().getString("appname_sell");
        version_value_label.Text = LanguageUtil.instance().getString("version_sell");
      }
      else if (CacheUtil.getVersion().Equals("WECHAT"))
      {
        appname_label.Text = LanguageUtil.instance().getString("appname_wechat");
        version_value_label.Text = LanguageUtil.instance().getString("version_wechat");
      }
      else if (CacheUtil.getVersion().Equals("EMEDIA"))
      {
        appname_label.Text = LanguageUtil.instance().getString("appname_emedia");
        version_value_label.Text = LanguageUtil.instance().getString("version_emedia");
      }

      // Logs whatever version text the branches above left in the label, together with the tag and
      // the saved language.
      LOG.info("** start ADS console,version=" + version_value_label.Text + ";tag=" + CacheUtil.getVersion()+";language="+Properties.Settings.Default.lang);

      // Re-run on every language switch, so every caption here is read again from LanguageUtil in
      // the new language.
      startserver_button.Text = LanguageUtil.instance().getString("start_server");
      webstart_button.Text = LanguageUtil.instance().getString("openonweb");
      update_button.Text = LanguageUtil.instance().getString("upgradelabel");
      log_linkLabel.Text = LanguageUtil.instance().getString("openlogfile");
      version_label.Text = LanguageUtil.instance().getString("versionlabel");
      toolStripMenuItem_offlin.Text = LanguageUtil.instance().getString("offlinelabel");
      notes_linkLabel.Text = LanguageUtil.instance().getString("opennotes");
      // The replaced image is released, so a logo.png loaded on every switch is not left locked.
      Image oldlogo = logo_picbox.BackgroundImage;
      logo_picbox.BackgroundImage = getLogoImage();
      if (oldlogo != null)
      {
        oldlogo.Dispose();
      }
      // Passing the negation keeps Running unchanged, because switchAdsBtn stores the opposite of
      // its argument; the call only reapplies the start or stop caption in the new language.
      switchAdsBtn(!this.Running);
    }
    /// <summary>
    /// 初始化页面
    /// </summary>
    private void init()
    {
      // The clock label starts updating only after the page state and manager exist.
      initpage();
      timer.Start();
    }
    /// <summary>
    /// 初始化页面
    /// </summary>
    private void initpage()
    {
      // A true result from the port check is taken to mean the server is already up, so the
      // console opens in the stop state and logs that it is running.
      if (OSUtil.checkport(ConstantsKey.web_port))
      {
        Running = true;
        this.printLog("info", "-- the ADS program is running --");
      }
      else
      {
        Running = false;
      }
      switchAdsBtn(!this.Running);
      // Created last, after Running is known, and it receives the form so that it can call back
      // into the public methods below.
      manager = new ServerManager(this);//声明对象
    }
    /// <summary>
    /// Set only while the left button is held down on the form itself, so moves over child controls
    /// do not drag the window.
    /// </summary>
    private bool moveFlag = false;
    /// <summary>
    /// 主窗体鼠标按下函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void onMouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        // Example: a press at client (30, 10) stores (-30, -10); with the cursor later at screen
        // (500, 300), onMouseMove puts the form at (470, 290), so the grabbed point stays under
        // the cursor.
        mouseOffset = new Point(-e.X, -e.Y);
        moveFlag = true;
      }
    }
    /// <summary>
    /// 窗体鼠标松开函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void onMouseUp(object sender, MouseEventArgs e)
    {
      if (moveFlag)
      {
        moveFlag = false;
      }
    }
    /// <summary>
    /// 窗体鼠标移动函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void onMouseMove(object sender, MouseEventArgs e)
    {
      if (moveFlag)
      {
        // Uses the screen position from Control.MousePosition rather than e.Location, because the
        // form moves while this handler runs.
        Point mousePos = Control.MousePosition;
        mousePos.Offset(mouseOffset.X, mouseOffset.Y);
        Location = mousePos;
      }
    }
    /// <summary>
    /// 关闭按钮鼠标滑过函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void onCloseBtnMouseHover(object sender, EventArgs e)
    {
      close_button.BackgroundImage = global::ADS.Properties.Resources.close4;
    }
    /// <summary>
    /// 关闭按钮函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void close_button_Click(object sender, EventArgs e)
    {
      closewindow();
    }
    /// <summary>
    /// 关闭失去焦点函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void onCloseBtnMouseLeave(object sender, EventArgs e)
    {
      close_button.BackgroundImage = global::ADS.Properties.Resources.close3;
    }
    /// <summary>
    /// 最小化按钮滑过函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void onMinBtnHover(object sender, EventArgs e)
    {
      this.min_button.BackgroundImage = global::ADS.Properties.Resources.min2;
    }
    /// <summary>
    /// 最小化按钮失去焦点函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void onMinBtnLeave(object sender, EventArgs e)
    {
      this.min_button.BackgroundImage = global::ADS.Properties.Resources.min;
    }
    /// <summary>
    /// 窗口关闭前函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void beforeClosing(object sender, FormClosingEventArgs e)
    {
      // With confirmflag at 0 the user must answer Yes; No is the default button, and choosing it
      // cancels the close.
      if (confirmflag == 0)
      {
        string tipmsg = LanguageUtil.instance().getString("confirm_exit");
        DialogResult result = MessageBox.Show(tipmsg,
          LanguageUtil.instance().getString("confirm_title"),
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Exclamation,
          MessageBoxDefaultButton.Button2);
        if (result == DialogResult.No)
        {
          e.Cancel = true;
        }
      }
    }
    /// <summary>
    /// 最小化按钮点击
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void min_button_Click(object sender, EventArgs e)
    {
      // The tray icon is shown here so the minimized window can be restored by double-clicking it
      // or through its menu.
      this.WindowState = FormWindowState.Minimized;
      notifyIcon_ads.Visible = true;
    }
    /// <summary>
    /// 弹出窗口
    /// </summary>
    /// <param name="msg"></param>
    private void alert(String msg)
    {
      // Uses the localized title but leaves the message text as given.
      MessageBox.Show(msg, LanguageUtil.instance().getString("confirm_title"));
    }
    /// <summary>
    /// 英语选择
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Switches the strings first, refreshes every caption, then saves the choice so timerTickFn
      // and later starts use it.
      LanguageUtil.instance().changeLanguage("en");
      setWindowLanguage();
      Properties.Settings.Default.lang = "en";
      Properties.Settings.Default.Save();
    }
    /// <summary>
    /// 中文选择
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Same order as the English link: switch the strings, refresh the captions, then save "cn"
      // to the settings.
      LanguageUtil.instance().changeLanguage("cn");
      setWindowLanguage();
      Properties.Settings.Default.lang = "cn";
      Properties.Settings.Default.Save();
    }
    /// <summary>
    /// 消息框内容变化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void textBox1_TextChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// 关闭窗体
    /// </summary>
    private void closewindow()
    {
      // Goes through the normal close path, so beforeClosing still prompts unless confirmflag has
      // been set to 1.
      Close();
    }
    /// <summary>
    /// 输出日志
    /// </summary>
    /// <param name="modal"></param>
    /// <param name="msg"></param>
    private void printLog(string modal, string msg)
    {
      // Each line is the current date, the tag and the message joined by '#', ending in a newline.
      message_textBox.AppendText(DateUtil.getNowDate() + "#" + modal + "#" + msg + "\n");
    }
    //委托对象
    private delegate void messageDelegate(string tag, string message);
    /// <summary>
    /// Signatures for the BeginInvoke calls that carry no argument or one int.
    /// </summary>
    private delegate void windowDelegate();
    private delegate void processDelegate(int value);
    //用户调用
    /// <summary>
    /// 输出信息
    /// </summary>
    /// <param name="msg"></param>
    public void printLog(string msg)
    {
      // The delegate binds to the two-argument printLog by signature; worker threads can call
      // this, since BeginInvoke queues the append on the form's thread and returns without
      // waiting.
      messageDelegate smDete = new messageDelegate(printLog);
      this.BeginInvoke(smDete, new Object[] { "debug", msg });
    }
    /// <summary>
    /// 结束窗口
    /// </summary>
    public void exitWindow()
    {
      // Set before the close is queued, so beforeClosing sees 1 and skips the prompt.
      confirmflag = 1;
      windowDelegate smDete = new windowDelegate(closewindow);
      this.BeginInvoke(smDete);
    }
    /// <summary>
    /// 设置进度条
    /// </summary>
    /// <param name="value"></param>
    public void updateprocess(int value)
    {
      // Queued like printLog, so a worker reporting progress does not touch the progress bar
      // directly.
      processDelegate smDete = new processDelegate(setprocess);
      this.BeginInvoke(smDete, new Object[] { value });
    }

    private void setprocess(int value)
    {
      // The value must lie within the bar's Minimum..Maximum range, otherwise ProgressBar throws.
      updateprogressBar.Value = value;
    }
    /// <summary>
    /// 按键按钮状态变换
    /// </summary>
    /// <param name="bol"></param>
    private void switchAdsBtn(bool bol)
    {
      // true means show the start state (server stopped) and false the stop state; Running always
      // ends up as the opposite of the argument.
      if (bol==true)
      {
        startserver_button.BackgroundImage = global::ADS.Properties.Resources.start;//"开始"状态
        startserver_button.Text = LanguageUtil.instance().getString("start_server");
        Running = false;
      }
      else
      {
        startserver_button.BackgroundImage = global::ADS.Properties.Resources.stop;//"关闭"状态
        startserver_button.Text = LanguageUtil.instance().getString("stop_server");
        Running = true;
      }
    }
    /// <summary>
    /// 方法委托
    /// </summary>
    /// <param name="bol"></param>
    private delegate void ableFormDelegate(bool bol);
    /// <summary>
    /// 切换启动按钮状态
    /// </summary>
    /// <param name="flag"></param>
    public void switchForm_delegate(bool flag)
    {
      // Lets worker code flip the start/stop state once a start or stop has finished.
      ableFormDelegate smDete = new ableFormDelegate(switchAdsBtn);
      this.BeginInvoke(smDete, new Object[] { flag });
    }
    /// <summary>
    /// 设置窗口是否可用
    /// </summary>
    /// <param name="flag"></param>
    private void enableForm(bool flag)
    {
      // Processes pending window messages before the buttons are toggled.
      System.Windows.Forms.Application.DoEvents();
      // Only direct children of the form are visited, and every Button among them changes,
      // including the close and minimize buttons.
      foreach (Control c in this.Controls)
      {
        if (c is Button)
        {
          c.Enabled = flag;
        }
      }
    }
    /// <summary>
    /// 设置窗口是否可用
    /// </summary>
    /// <param name="flag"></param>
    public void enableForm_delegate(bool flag)
    {
      // The same queued pattern as switchForm_delegate, used to enable the buttons again from
      // outside the UI thread.
      ableFormDelegate smDete = new ableFormDelegate(enableForm);
      this.BeginInvoke(smDete, new Object[] { flag });
    }
    /// <summary>
    /// 打开网页管理端
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void webbutton_Click(object sender, EventArgs e)
    {
      // Opens the default browser at the local web port under the /Digital path.
      LOG.debug("-- Ready to login the ADS...");

      //新开网页
      System.Diagnostics.Process.Start("http://localhost:" + ConstantsKey.web_port + "/Digital");
    }
    /// <summary>
    /// 升级按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void updatebutton_Click(object sender, EventArgs e)
    {
      // Drops the upgrade menu 80 pixels below the button's top-left corner; its only item opens
      // the patch file dialog.
      Button button = (Button)sender;
      upgradeContextMenuStrip.Show(button, 0, 80);
    }
    /// <summary>
    /// 计时器响应事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void timerTickFn(object sender, EventArgs e)
    {
      DateTime present = DateTime.Now;
      // The Chinese setting uses a fixed pattern whose day name follows the current culture; any
      // other setting uses the culture's default date text plus the English DayOfWeek name.
      if (Properties.Settings.Default.lang.Equals("cn"))
      {
        timer_label.Text = present.ToString("ddd, HH:mm:ss, yyyy/MM/dd");
      }
      else
      {
        timer_label.Text = present.ToString()+","+present.DayOfWeek;
      }
    }
    /// <summary>
    /// 窗口关闭后事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void windowClosed(object sender, FormClosedEventArgs e)
    {
      // Runs only after beforeClosing allowed the close: it closes the log, hides the tray icon,
      // stops the clock and clears the threads held by ThreadsManager.
      LOG.debug("-- Closed the ADS Console...");
      LOG.close();
      notifyIcon_ads.Visible = false;
      timer.Stop();
      ThreadsManager.instance().clearThread();
    }
    /// <summary>
    /// 打开日志目录
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void log_linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Delegates to the manager, so it needs Load to have created it.
      manager.openLog();
    }

    /// <summary>
    /// 选择补丁文件确定事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
    {
      String fname = selectpatchFileDialog.FileName;
      // A missing file shows an alert and returns without cancelling the event, so the dialog
      // still closes.
      if (!File.Exists(fname))
      {
        alert("The patch file does not exist!");
        return;
      }

      msgDelegate smDete = new msgDelegate(updateversion_delegate);
      // Queues the confirmation rather than showing it inside the FileOk handler.
      this.BeginInvoke(smDete, new Object[] { fname });
    }
    /// <summary>
    /// 委托
    /// </summary>
    /// <param name="msg"></param>
    private delegate void msgDelegate(String msg);
    /// <summary>
    /// 更新窗口委托
    /// </summary>
    /// <param name="filename"></param>
    private void updateversion_delegate(String filename)
    {
      String tipmsg = LanguageUtil.instance().getString("confirm_updateserver");
      DialogResult result = MessageBox.Show(tipmsg,
        LanguageUtil.instance().getString("confirm_title"),
        MessageBoxButtons.YesNo,
        MessageBoxIcon.Exclamation,
        MessageBoxDefaultButton.Button2);
      // No is the default button, so pressing Enter leaves the server untouched.
      if (result == DialogResult.No)
      {
        return;
      }

      // The update button is disabled and the bar shown at 10 before the worker starts; nothing in
      // this method enables the button again.
      update_button.Enabled=false;
      updateprogressBar.Visible = true;
      setprocess(10);
      // The patch runs on a thread started through ThreadsManager, which windowClosed later
      // clears.
      ThreadsManager.instance().startThread(new ParameterizedThreadStart(manager.updatebypatchfile), filename);
    }
    /// <summary>
    /// 选择文件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void toolStripMenuItem2_Click(object sender, EventArgs e)
    {
      // The dialog result is ignored here; the work starts in openFileDialog1_FileOk.
      selectpatchFileDialog.ShowDialog();
    }

    /// <summary>
    /// 双击托盘菜单
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void notifyIcon_ads_MouseDoubleClick(object sender, EventArgs e)
    {
      // Restores the window and keeps the tray icon visible.
      this.WindowState = FormWindowState.Normal;
      notifyIcon_ads.Visible = true;
    }
    /// <summary>
    /// 菜单点击退出
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void icon_exitbtn_clickfn(object sender, EventArgs e)
    {
      // Uses closewindow, so the exit confirmation still appears.
      closewindow();
    }
    /// <summary>
    /// 菜单点击打开
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void icon_openbtn_clickfn(object sender, EventArgs e)
    {
      WindowState = FormWindowState.Normal;
      // Once set, TopMost is not reset anywhere in this form, so the window stays above other
      // windows after the first restore from the tray menu.
      TopMost = true;
    }
    /// <summary>
    /// 菜单清空日志单击
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void 清除日志ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Clears only the on-screen text.
      message_textBox.Clear();
    }
    /// <summary>
    /// 菜单打开日志
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void 打开日志目录ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      manager.openLog();
    }

    private void startserver_button_Click(object sender, EventArgs e)
    {
      Button button = (Button)sender;
      // Returns at once while the buttons are disabled by enableForm during a start or stop.
      if (!button.Enabled)
      {
        return;
      }

      // Starting needs no confirmation; stopping asks first, with No as the default button.
      if (!Running)
      {
        // The gray image and the disabled buttons mark the operation as pending; Running is not
        // changed here and only changes through switchAdsBtn.
        button.BackgroundImage = global::ADS.Properties.Resources.gray;
        enableForm(false);
        printLog("info", "-- Ready to start the ADS...");
        LOG.debug("-- Ready to start the ADS...");
        manager.start();
      }
      else
      {
        string tipmsg = LanguageUtil.instance().getString("confirm_stopserver");
        DialogResult result = MessageBox.Show(tipmsg,
          LanguageUtil.instance().getString("confirm_title"),
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Exclamation,
          MessageBoxDefaultButton.Button2);
        if (result == DialogResult.No)
        {
          return;
        }
        button.BackgroundImage = global::ADS.Properties.Resources.gray;
        enableForm(false);
        printLog("info", "-- Ready to stop the ADS...");
        LOG.debug("-- Ready to stop the ADS...");
        manager.stop();
      }
    }

    private void notes_linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Only the top level of the run folder is searched, and the first match returned is opened;
      // Directory.GetFiles does not promise any order.
      String[] fileList = Directory.GetFiles(CacheUtil.getRunFolder(), "*notes.txt",
                      SearchOption.TopDirectoryOnly);
      if (fileList.Length > 0)
      {
        OSUtil.openFile(fileList[0]);
      }
      else
      {
        alert(LanguageUtil.instance().getString("msg_noupdates"));
      }
    }

    /// <summary>
    /// 获取logo图片
    /// </summary>
    /// <returns></returns>
    private Image getLogoImage()
    {
      // The logo file is looked for in the bin folder under the run folder.
      String filepath = CacheUtil.getRunFolder()+"\\bin\\logo.png";
      Image image = global::ADS.Properties.Resources.logo;
      if (File.Exists(filepath))
      {
        try
        {
          // If loading fails, the embedded logo stays in use; Image.FromFile keeps the file locked
          // until the image is disposed, which setWindowLanguage does when it replaces the logo.
          image = Image.FromFile(filepath);
        }
        catch (Exception)
        {          
        }
      }
      return image;
    }

    private void iconcontextMenuStrip_Opening(object sender, CancelEventArgs e)
    {
    }
  }
}
