/*
 * Works with Windows process trees by pairing System.Diagnostics.Process with kernel32 Toolhelp
 * snapshots. The snapshots supply each process's parent id, which Process does not expose.
 * GetParentProcess takes a fresh snapshot on every call. EnumerateChildProcesses and
 * KillRecursively therefore scan one snapshot per running process, and KillRecursively repeats
 * this at each level of the tree.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace GALDALOR.Sesam.ExecutionModel
{
    public static class ProcessUtilities
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr CreateToolhelp32Snapshot(uint dwFlags, uint th32ProcessID);

        [DllImport("kernel32.dll")]
        private static extern bool Process32First(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);

        [DllImport("kernel32.dll")]
        private static extern bool Process32Next(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// The field order and types follow the native PROCESSENTRY32 layout so it can be passed by
        /// ref to Process32First and Process32Next.
        /// </summary>
        public struct PROCESSENTRY32
        {
            public uint dwSize;
            public uint cntUsage;
            public uint th32ProcessID;
            public IntPtr th32DefaultHeapID;
            public uint th32ModuleID;
            public uint cntThreads;
            public uint th32ParentProcessID;
            public int pcPriClassBase;
            public uint dwFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szExeFile;
        }

        private const uint TH32CS_SNAPPROCESS = 0x00000002;

        public static IEnumerable<Process> EnumerateChildProcesses(Process proc)
        {
            foreach (Process p in Process.GetProcesses())
            {
                if (GetParentProcess(p.Id) == proc.Id)
                {
                    yield return p;
                }
            }
        }

        /// <summary>
        /// Divides the virtual memory size in bytes by 1024 twice to give MiB, for example
        /// 2147483648 bytes gives 2048.
        /// </summary>
        public static double GetMemoryUsage(Process p)
        {
            return p.VirtualMemorySize64 / 1024d / 1024d;
        }

        /// <summary>
        /// Process.GetProcessById throws if no process with this id is running.
        /// </summary>
        public static void KillRecursively(int processId)
        {
            KillRecursively(Process.GetProcessById(processId));
        }

        public static void KillRecursively(Process process)
        {
            // Children are killed depth-first before their parent. If a child exits between the
            // scan and its Kill, the Process call throws and the remaining kills do not run.
            foreach (Process p in Process.GetProcesses())
            {
                if (GetParentProcess(p.Id) == process.Id)
                { KillRecursively(p.Id); }
            }

            process.Kill();
        }

        /// <summary>
        /// Returns 0 when the snapshot fails, the id is absent or the parent id is 0; the snapshot
        /// handle is closed before returning.
        /// </summary>
        private static int GetParentProcess(int currentProcessId)
        {
            int ret = 0;
            IntPtr handle = CreateToolhelp32Snapshot(TH32CS_SNAPPROCESS, 0);

            if (handle == IntPtr.Zero)
            {
                return 0;
            }

            // dwSize must hold the struct's marshalled size before Process32First, or the first
            // call fails and this method returns 0.
            PROCESSENTRY32 pEntry = new PROCESSENTRY32
            {
                dwSize = (uint)Marshal.SizeOf(typeof(PROCESSENTRY32))
            };

            if (!Process32First(handle, ref pEntry))
            {
                CloseHandle(handle);
                return 0;
            }

            // Scanning stops at the first match with a nonzero parent. A match whose parent id is
            // 0 keeps the loop running to the end and still yields 0.
            do
            {
                if (currentProcessId == pEntry.th32ProcessID)
                {
                    ret = (int)pEntry.th32ParentProcessID;
                }
            } while (ret == 0 && Process32Next(handle, ref pEntry));

            CloseHandle(handle);
            return ret;
        }
    }
}
