// Stand-in for the main program, WellerexTest.exe, which lies beside Update.exe.
// Started with the four fields (download URL, manual-download URL, release notes, website URL), it starts
// Update.exe as the main program does, with them joined by '^' and encrypted by StringCipher.Encrypt,
// and waits for it. Started bare, as the updater restarts it after an update, it says so and ends.
using System;
using System.Diagnostics;
using System.IO;

namespace WellerexTest
{
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("WellerexTest restarted by the updater.");
                return;
            }
            var update = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update.exe");
            Process.Start(new ProcessStartInfo(update, StringCipher.Encrypt(string.Join("^", args))) { UseShellExecute = false }).WaitForExit();
        }
    }
}
