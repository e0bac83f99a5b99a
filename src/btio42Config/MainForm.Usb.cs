using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using STICK_NAME_SPACE;

namespace btio42Config
{
    // Finding the board among the HID interfaces, and the connection state that WndProc keeps.
    unsafe partial class MainForm
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const uint FILE_SHARE_READ = 0x01;
        private const uint FILE_SHARE_WRITE = 0x02;
        private const uint OPEN_EXISTING = 3;
        private const int DetailSize = 1024; // SP_DEVICE_INTERFACE_DETAIL_DATA_W: cbSize, then DevicePath

        public int AttachedState;   // 1 while both handles to the board are open
        public int gbUSB;           // 1 when the board is present but could not be opened
        public int gbFirst;         // 1: the next timer tick shows identString and usbMode
        public int gbProgress;      // firmware update progress, see FormUpdateTimer_Tick
        public int gbScale;
        public int gbDisableRun;
        public int gbValToStick;    // app type sent by request 11
        private IntPtr myDeviceObject;  // write handle
        private IntPtr myDeviceObject2; // read handle
        private byte* pchar = (byte*)Marshal.AllocHGlobal(DetailSize);
        private IntPtr deviceNotification;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr CreateFileW(char* lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Asks for HID arrival and removal notifications, then connects to the board whose PID
        /// is in Present PID the way WndProc does when a board is plugged in.
        /// </summary>
        private void SetupUSB()
        {
            if (deviceNotification == IntPtr.Zero)
            {
                DEV_BROADCAST_DEVICEINTERFACE filter = new DEV_BROADCAST_DEVICEINTERFACE();
                filter.dbcc_size = Marshal.SizeOf(filter);
                filter.dbcc_devicetype = Win32.DBT_DEVTYP_DEVICEINTERFACE;
                filter.dbcc_classguid = Win32.HidGuid;
                deviceNotification = Win32.RegisterDeviceNotificationW(Handle, ref filter, Win32.DEVICE_NOTIFY_WINDOW_HANDLE);
            }
            Message m = Message.Create(Handle, WM_DEVICECHANGE, (IntPtr)DBT_DEVICEARRIVAL, IntPtr.Zero);
            WndProc(ref m);
        } // SetupUSB()

        /// <summary>
        /// Returns 1, with pchar holding the interface's detail data, when a present HID interface
        /// has the PID of Present PID (decimal) in its path, else 0.
        /// </summary>
        private int CheckIfPresentAndGetUSBDevicePath()
        {
            int pid;
            int.TryParse(tbPresentPID.Text, out pid);
            string pidInPath = "pid_" + pid.ToString("x4");
            int found = 0;

            IntPtr devices = Win32.SetupDiGetClassDevsW(ref Win32.HidGuid, IntPtr.Zero, IntPtr.Zero, Win32.DIGCF_PRESENT | Win32.DIGCF_DEVICEINTERFACE);
            SP_DEVICE_INTERFACE_DATA data = new SP_DEVICE_INTERFACE_DATA();
            data.cbSize = Marshal.SizeOf(data);
            for (int i = 0; found == 0 && Win32.SetupDiEnumDeviceInterfaces(devices, IntPtr.Zero, ref Win32.HidGuid, i, ref data); i++)
            {
                *(int*)pchar = IntPtr.Size == 8 ? 8 : 6; // cbSize as Windows expects it
                if (Win32.SetupDiGetDeviceInterfaceDetailW(devices, ref data, (IntPtr)pchar, DetailSize, IntPtr.Zero, IntPtr.Zero)
                    && new string((char*)(pchar + 4)).ToLowerInvariant().Contains(pidInPath))
                    found = 1;
            }
            Win32.SetupDiDestroyDeviceInfoList(devices);
            return found;
        } // CheckIfPresentAndGetUSBDevicePath()
    }
}
