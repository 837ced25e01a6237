using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace SELDALIX.Tests
{
    /// <summary>
    /// Starts a virtual serial line (socat pty pair) with the device stand-in on its far end;
    /// the program's end is HostPort. A second pair, Spare, has nothing on its far end until a
    /// test opens it. Needs LD_PRELOAD=stubs/ptyioctl.so, as the README's test command sets.
    /// </summary>
    public sealed class DeviceFixture : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "seldalix-test-" + Process.GetCurrentProcess().Id);
        public string HostPort => Path.Combine(Dir, "host");
        public string SparePort => Path.Combine(Dir, "spare");
        public string SpareFarEnd => Path.Combine(Dir, "spare-far");
        readonly Process line, spare;
        Process device;

        public DeviceFixture()
        {
            Directory.CreateDirectory(Dir);
            line = Start("socat", Pair(HostPort, Path.Combine(Dir, "device")));
            spare = Start("socat", Pair(SparePort, SpareFarEnd));
            WaitFor(Path.Combine(Dir, "device"));
            WaitFor(SpareFarEnd);
            Restart();
        }

        /// <summary>
        /// Starts the device stand-in anew, from its starting memory (stubs/device.txt).
        /// </summary>
        public void Restart()
        {
            if (device != null)
            {
                device.Kill();
                device.WaitForExit();
            }
            device = Start("python3", "\"" + Path.Combine(Root, "stubs", "device.py") + "\" \"" + Path.Combine(Dir, "device") + "\"");
            // Ready once it answers (a loaded machine starts python slowly).
            OpenHost(100, 0);
            ushort station = 0;
            for (int i = 0; i < 50 && !Modbus_Poll.modbus.ReadSingleUInt16(1, 0x0080, ref station); i++)
                Thread.Sleep(100);
            Modbus_Poll.modbus.Close();
        }

        /// <summary>
        /// Opens the device's end of the line as the program does: 9600 baud, None-8Bit-1Stop.
        /// </summary>
        public void OpenHost(int readTimeout = 300, int maxTrial = 1)
        {
            Assert.True(Modbus_Poll.modbus.Open(HostPort, 9600, 8, System.IO.Ports.Parity.None,
                System.IO.Ports.StopBits.One, readTimeout, readTimeout, maxTrial, true), Modbus_Poll.modbus.modbusStatus);
            Modbus_Poll.modbus.CheckStationID = true;
        }

        static string Pair(string a, string b)
        {
            return "pty,raw,echo=0,link=" + a + " pty,raw,echo=0,link=" + b;
        }

        static Process Start(string file, string args)
        {
            return Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false });
        }

        static void WaitFor(string path)
        {
            for (int i = 0; i < 50 && !File.Exists(path); i++)
                Thread.Sleep(100);
        }

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "device.py")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return dir;
        }

        public void Dispose()
        {
            Modbus_Poll.modbus.Close();
            foreach (Process p in new[] { device, line, spare })
            {
                try { p.Kill(); } catch (InvalidOperationException) { }
            }
        }
    }

    [CollectionDefinition("device")]
    public class DeviceCollection : ICollectionFixture<DeviceFixture> { }
}
