/*
 * Runs the update window: the constructor decrypts the first command-line argument into a download
 * URL, a manual-download URL, release notes and a home page URL joined by '^'. On load a pool
 * thread starts the download through the XL calls into Update.zip beside the executable, while a
 * 500 ms timer polls progress on the UI thread. When a poll sees completion, another pool thread
 * unzips into the startup folder, deletes the zip, starts an executable there and closes the form.
 * FormClosing stops and deletes the task, removes partial files unless IsOkDown is set, and exits
 * the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Update.Comm;

namespace Update
{
    public partial class FrmMain : Form
    {
        #region Init
        /// <summary>
        /// 下载地址
        /// </summary>
        private string DownUrl = string.Empty;

        /// <summary>
        /// 手动下载地址
        /// </summary>
        private string SdDownUrl = string.Empty;

        /// <summary>
        /// 官网地址
        /// </summary>
        private string GwUrl = string.Empty;

        //下载对象
        private IntPtr taskId;//任务ID

        //下载文件名
        private string DownFile = Application.StartupPath + @"\Update.zip";

        //下载详情
        XL.DownTaskInfo info = new XL.DownTaskInfo();

        /// <summary>
        /// 是否下载完成
        /// </summary>
        private bool IsOkDown;

        /// <summary>
        /// These two native calls are used together by FrmMain_MouseDown so the borderless form can
        /// be dragged.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        public FrmMain(string[] args)
        {
            InitializeComponent();
            //更新窗体样式
            SetStyles();

            if (args.Length == 0)
            {
                MessageBox.Show("我只是更新程序，不要乱点我！");
                Application.Exit();
                return;
            }

            // The argument must decrypt to at least four '^'-separated parts in this order; a
            // failed decrypt returns null and Split throws, and fewer parts throw
            // IndexOutOfRangeException, both escaping the constructor.
            var urls = StringCipher.Decrypt(args[0]).Split('^');
            DownUrl = urls[0];
            SdDownUrl = urls[1];
            txtUpdate.Text = urls[2];
            GwUrl = urls[3];
        }

        private void SetStyles()
        {
            // Double-buffered user painting reduces flicker on the custom borderless form;
            // AutoScaleMode is then switched off so the designer sizes stay in pixels.
            SetStyle(ControlStyles.UserPaint |
                    ControlStyles.ResizeRedraw |
                    ControlStyles.AllPaintingInWmPaint |
                    ControlStyles.DoubleBuffer |
                    ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
            AutoScaleMode = AutoScaleMode.None;
        }
        private void FrmMain_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                ReleaseCapture();
                // 0xA1 is WM_NCLBUTTONDOWN and 0x2 is HTCAPTION: after releasing mouse capture,
                // the press is reported as a title-bar click, so Windows moves the form.
                SendMessage(Handle, 0xA1, 0x2, 0);
            }
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            // Down sleeps and makes blocking calls, so it runs on a pool thread to keep the window
            // responsive.
            ThreadPool.QueueUserWorkItem(s =>
            {
                Down();
            });
        }

        private void Down()
        {
            try
            {
                // The timer and text box belong to the UI thread, so they are reached through
                // BeginInvoke from this pool thread.
                BeginInvoke(new MethodInvoker(() =>
                {
                    timDownTime.Start();
                    txtUpdate.AppendText("\r\n一秒后开始下载，初始化下载引擎中！");
                }));

                // The one-second pause matches the message just queued, before initialisation
                // starts.
                Thread.Sleep(1000);
                //初始化SDK
                bool ok = XL.XL_Init();

                if (ok)
                {
                    //获取文件名
                    var szFileName = Path.GetFileName(DownFile);
                    //获取文件目录
                    var szPath = Path.GetDirectoryName(DownFile);

                    //创建下载参数
                    XL.DownTaskParam param = new XL.DownTaskParam
                    {
                        IsResume = 1,
                        szTaskUrl = DownUrl,
                        szFilename = szFileName,
                        szSavePath = szPath
                    };

                    //创建下载
                    taskId = XL.XL_CreateTask(param);
                    //开始下载
                    bool XL_StartTask = XL.XL_StartTask(taskId);
                    // On start failure only the timer is stopped; the task handle stays set for
                    // FormClosing to stop and delete.
                    if (!XL_StartTask)
                    {
                        BeginInvoke(new MethodInvoker(timDownTime.Stop));
                        MessageBox.Show("XL_StartTask启动下载失败，请手动下载更新解压覆盖");
                    }
                }
                else
                {
                    MessageBox.Show("XL_Init初始化失败，请手动下载更新解压覆盖，或关闭360后重试");
                }
            }
            catch (Exception ex)
            {
                // Any exception during setup ends here; the user is pointed to the manual download
                // and the form stays open.
                MessageBox.Show("下载失败，请手动下载更新解压覆盖。错误信息：" + ex.ToString());
            }
        }
        #endregion


        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            //停止SDK下载
            XL.XL_StopTask(taskId);
            //释放下载
            XL.XL_DeleteTask(taskId);
            //释放SDK
            XL.XL_UnInit();

            //删除没下载完成的
            if (!IsOkDown)
            {
                // Removes the download and its side files with the .td and .td.cfg suffixes;
                // File.Delete does nothing when a file is absent.
                File.Delete(DownFile);//删除下载文件
                File.Delete(DownFile + ".td");//删除主文件描述
                File.Delete(DownFile + ".td.cfg");//删除断点文件信息
            }

            //强制关闭所以进程 包括线程
            Environment.Exit(Environment.ExitCode);
        }

        /// <summary>
        /// 轮询下载进度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timDownTime_Tick(object sender, EventArgs e)
        {
            try
            {
                //查询信息
                XL.XL_QueryTaskInfoEx(taskId, info);

                //下载进度
                pbDown.Value = (int)(info.fPercent * 100);

                // pbDown.Value, just set to fPercent times 100 (0.5 gives 50 against the designer
                // maximum of 120), is kept in lblMsg.Tag.
                lblMsg.Tag = pbDown.Value; //当前进度

                //自动转换KB/MB
                lblMsg.Text = String.Format("{0} / {1}", GetHumanReadableFileSize(Math.Abs(info.nTotalDownload)), GetHumanReadableFileSize(Math.Abs(info.nTotalSize)));

                //自动转换KB/KB速度
                lblKbS.Text = string.Format(lblKbS.Tag.ToString(), GetHumanReadableFileSize(info.nSpeed));

                //下载失败
                if (info.stat == XL.DOWN_TASK_STATUS.TSC_ERROR)
                {
                    // The timer is stopped before the modal box, because Windows Forms timers keep
                    // ticking during it and would stack more boxes.
                    timDownTime.Stop();
                    MessageBox.Show("下载失败，请手动下载更新解压覆盖。");
                }

                //下载完成
                if (info.stat == XL.DOWN_TASK_STATUS.TSC_COMPLETE)
                {
                    // Set before unzipping, so FormClosing keeps the finished zip even if the
                    // window is closed during extraction.
                    IsOkDown = true;
                    lblMsg.Text = "下载完成";
                    // lblKbS.Tag holds the designer format "{0} / S", so this shows "- KB / S".
                    lblKbS.Text = string.Format(lblKbS.Tag.ToString(), "- KB");

                    //释放下载
                    XL.XL_DeleteTask(taskId);
                    //释放SDK
                    XL.XL_UnInit();

                    //提示轮询
                    lblMsg.Text = "解压中...";
                    // Extraction sleeps and blocks, so it runs off the UI thread; stopping the
                    // timer afterwards is safe from a repeat tick because both steps run inside
                    // this UI-thread handler.
                    ThreadPool.QueueUserWorkItem(s =>
                    {
                        GetZip();
                    });

                    //停止
                    timDownTime.Stop();
                }

            }
            catch (Exception ex)
            {
                // Any failure, including a progress value above the bar's maximum, stops polling
                // so the error box is shown once.
                timDownTime.Stop();
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 解压更新文件
        /// </summary>
        private void GetZip()
        {
            Thread.Sleep(800);

            // Extracts with no password straight over the startup folder, replacing the installed
            // files; UnCompress7zZip shows its own error boxes.
            var result = Tool7Zip.UnCompress7zZip(DownFile, Application.StartupPath, "");
            if (result == UnCompressResults.Success)//解压成功
            {
                IsOkDown = true;
                File.Delete(DownFile);//删除下载文件

                // Invoke blocks until the UI update runs, so the text is shown before the
                // three-second wait.
                Invoke(new MethodInvoker(() =>
                {
                    lblKbS.Text = string.Format(lblKbS.Tag.ToString(), "- KB");
                    pbDown.Value = pbDown.Maximum;
                    txtUpdate.AppendText("\r\n更新完成，3秒后重启黑科下载器！");
                }));

                Thread.Sleep(3000);

                // Starts an executable in the startup folder, then closes the form through Invoke,
                // which runs FormClosing and exits the process.
                Process.Start(Application.StartupPath + "\\WellerexTest.exe");

                Invoke(new MethodInvoker(Close));
            }
            else
            {
                // On failure the zip stays in place, and since IsOkDown is already true, closing
                // the form keeps it for manual extraction.
                MessageBox.Show("解压失败！请手动将更新包解压到黑科下载器目录内！");
            }
        }

        /// <summary>
        /// 获取文件大小
        /// </summary>
        /// <param name="fileSize"></param>
        /// <returns></returns>
        private string GetHumanReadableFileSize(long fileSize)
        {
            // Picks the largest unit whose value is at least 1, rounded to two places: 1,572,864
            // gives "1.5 Mb" and 512 gives "512 b"; negative sizes fall through to bytes.
            var fileSizeG = fileSize / (double)(1 << 30); //Gb
            if (fileSizeG >= 1)
                return String.Format("{0} Gb", Math.Round(fileSizeG, 2));

            var fileSizeM = fileSize / (double)(1 << 20); //Mb
            if (fileSizeM >= 1)
                return String.Format("{0} Mb", Math.Round(fileSizeM, 2));

            var fileSizeK = fileSize / (double)(1 << 10); //Kb
            if (fileSizeK >= 1)
                return String.Format("{0} Kb", Math.Round(fileSizeK, 2));

            return String.Format("{0} b", fileSize); //B
        }

        private void btnSdDown_Click(object sender, EventArgs e)
        {
            // A box with only an OK button returns OK however it is dismissed, so the link always
            // opens; Environment.Exit then ends the process without raising FormClosing.
            if (MessageBox.Show("下载后解压覆盖到黑科下载器目录。") == DialogResult.OK)
            {
                System.Diagnostics.Process.Start(SdDownUrl);
                //强制关闭所以进程 包括线程
                Environment.Exit(Environment.ExitCode);
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgColse_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which releases the download task and exits the process.
            this.Close();
        }

        /// <summary>
        /// 官网
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGw_Click(object sender, EventArgs e)
        {
            // Opens the fourth decrypted part with the shell's default handler.
            System.Diagnostics.Process.Start(GwUrl);
        }
    }
}
