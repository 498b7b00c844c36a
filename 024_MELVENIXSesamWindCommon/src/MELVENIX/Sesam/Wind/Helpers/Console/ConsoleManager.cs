using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace MELVENIX.Sesam.Wind.Helpers.Console
{
    /// <summary>
    /// Shows and hides the console window of the (windowed) program in command-line mode. On
    /// Windows a console is made when the process has none; elsewhere the program already writes
    /// to the terminal that started it, so there is nothing to show or hide.
    /// </summary>
    public static class ConsoleManager
    {
        private const int SwHide = 0;
        private const int SwShow = 5;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool AllocConsole();

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        public static void ShowConsole()
        {
            if (!OperatingSystem.IsWindows())
            {
                return;
            }

            var handle = GetConsoleWindow();
            if (handle == IntPtr.Zero)
            {
                // A new console: the standard streams must be opened again to reach it.
                AllocConsole();
                System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
                System.Console.SetError(new StreamWriter(System.Console.OpenStandardError()) { AutoFlush = true });
                System.Console.SetIn(new StreamReader(System.Console.OpenStandardInput()));
            }
            else
            {
                ShowWindow(handle, SwShow);
            }
        }

        public static void HideConsole()
        {
            if (!OperatingSystem.IsWindows())
            {
                return;
            }

            var handle = GetConsoleWindow();
            if (handle != IntPtr.Zero)
            {
                ShowWindow(handle, SwHide);
            }
        }

        /// <summary>
        /// Waits for a key for at most the given milliseconds. Returns true when a key (or, with
        /// redirected input, a character or the end of the input) came in time.
        /// </summary>
        public static bool ReadKeyWithTimeOut(double timeoutInMilliseconds)
        {
            var timeout = TimeSpan.FromMilliseconds(System.Math.Max(0, timeoutInMilliseconds));

            if (System.Console.IsInputRedirected)
            {
                var read = Task.Run(() => System.Console.In.Read());
                return read.Wait(timeout);
            }

            var waitUntil = DateTime.UtcNow + timeout;
            while (DateTime.UtcNow < waitUntil)
            {
                if (System.Console.KeyAvailable)
                {
                    System.Console.ReadKey(true);
                    return true;
                }

                Thread.Sleep(50);
            }

            return false;
        }
    }
}
