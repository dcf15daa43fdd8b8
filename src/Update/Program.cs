/*
 * Entry point: with no command-line arguments it shows a notice and returns, otherwise it runs
 * FrmMain with the arguments, whose first must hold the encrypted update data.
 */
using System;
using System.Windows.Forms;

namespace Update
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (args.Length ==0)
            {
                MessageBox.Show("更新程序检测到新版会自动启动，无需人工启动！");
                return;
            }
            Application.Run(new FrmMain(args));
        }
    }
}
