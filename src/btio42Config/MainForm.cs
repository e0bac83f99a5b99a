/*
 * Configures a USB device by request and reply. The constructor shares one StickData object
 * through StickData.stikdata and starts a background loop. Button handlers fill sdata's fields,
 * set userState to a command number and raise trigger. The loop takes the request, writes one
 * 65-byte report and reads one reply, stores the reply's values in sdata and sets done. WndProc
 * opens or closes the write and read handles as the device comes and goes, and keeps AttachedState
 * and gbUSB current. A 6 ms timer shows the connection state, firmware progress and identification
 * data that the loop leaves in gbProgress, gbFirst and sdata.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Win32.SafeHandles;

using STICK_NAME_SPACE;

namespace btio42Config
{
    public partial class MainForm : Form
    {
        public MainForm myMainForm;
        public string csHex;
        /// <summary>
        /// Path of the firmware file that OpenRecords opens; set by the file picker and again by
        /// the Update Firmware handler.
        /// </summary>
        public string fileName;
        /// <summary>
        /// Open only inside UpdateFirmware, between OpenRecords and CloseRecords.
        /// </summary>
        public StreamReader myStream;
        /// <summary>
        /// Current firmware line; written only on the worker thread during an update.
        /// </summary>
        public string record;
        /// <summary>
        /// Request and reply mailbox between the UI thread, other forms and the worker loop.
        /// </summary>
        public StickData sdata;
        /// <summary>
        /// Byte length of the firmware file; it is both the progress bar's maximum and the cap on
        /// gbProgress.
        /// </summary>
        public int progLength;

        public MainForm()
        {
            InitializeComponent();

            // sdata is published in the static field before the worker starts, so the loop and
            // other forms use the same object.
            sdata = new StickData();
            StickData.stikdata = sdata;

            // Setup communications
            tbPresentPID.Text = "2928"; // BTIO42
            SetupUSB();

            // Started once; the loop inside runs until the form is disposed.
            ReadWriteThread.RunWorkerAsync(); // With the progress, we should be pointing through the forever_loop
            // Makes the first timer tick with an attached device copy identString and usbMode into
            // the controls.
            gbFirst = 1;
        } // MainForm();

        /// <summary>
        /// Device handles are held only while AttachedState is 1, because WndProc closes any handle
        /// it opened when it leaves that state. base.Dispose runs in finally, so it still runs if a
        /// close throws.
        /// </summary>
        unsafe protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (AttachedState == 1)
                    {
                        CloseHandle(myDeviceObject); // Close USB communications All conditions occur if a device was attached
                        CloseHandle(myDeviceObject2);
                    }
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
                base.Dispose(disposing);
        } // Dispose()

        /// <summary>
        /// Builds the controls and wires the handlers. The timer's 6 ms interval gives at most
        /// about 166 ticks a second. tbIdentString's 32-character limit matches the 32 bytes that
        /// command 6 sends.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ReadWriteThread = new System.ComponentModel.BackgroundWorker();
            this.FormUpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.StatusBox_txtbx = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.btRetry = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.butErase = new System.Windows.Forms.Button();
            this.butSetIdentification = new System.Windows.Forms.Button();
            this.butSetPID = new System.Windows.Forms.Button();
            this.butAbortUpdate = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.butGetFile = new System.Windows.Forms.Button();
            this.tbFileToDL = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbIdentString = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.progressFW = new System.Windows.Forms.ProgressBar();
            this.rbCustomHID = new System.Windows.Forms.RadioButton();
            this.rbGamePort = new System.Windows.Forms.RadioButton();
            this.rbJoystick = new System.Windows.Forms.RadioButton();
            this.btSaveAppType = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.btCalibrate = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbNewPID = new System.Windows.Forms.TextBox();
            this.btReadParams = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbPresentPID = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ReadWriteThread
            // 
            this.ReadWriteThread.WorkerReportsProgress = true;
            this.ReadWriteThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ReadWriteThread_DoWork);
            // 
            // FormUpdateTimer
            // 
            this.FormUpdateTimer.Enabled = true;
            this.FormUpdateTimer.Interval = 6;
            this.FormUpdateTimer.Tick += new System.EventHandler(this.FormUpdateTimer_Tick);
            // 
            // StatusBox_txtbx
            // 
            this.StatusBox_txtbx.Location = new System.Drawing.Point(318, 33);
            this.StatusBox_txtbx.Name = "StatusBox_txtbx";
            this.StatusBox_txtbx.Size = new System.Drawing.Size(309, 20);
            this.StatusBox_txtbx.TabIndex = 98;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(143, 11);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(169, 13);
            this.label31.TabIndex = 182;
            this.label31.Text = "Present PID (decimal,0b70=2928 )";
            // 
            // btRetry
            // 
            this.btRetry.Location = new System.Drawing.Point(472, 1);
            this.btRetry.Name = "btRetry";
            this.btRetry.Size = new System.Drawing.Size(75, 23);
            this.btRetry.TabIndex = 183;
            this.btRetry.Text = "Connect";
            this.btRetry.UseVisualStyleBackColor = true;
            this.btRetry.Click += new System.EventHandler(this.btRetry_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(22, 9);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(94, 13);
            this.label7.TabIndex = 195;
            this.label7.Text = "Code Version 2.00";
            this.label7.Click += new System.EventHandler(this.label7_Click);
            // 
            // butErase
            // 
            this.butErase.Location = new System.Drawing.Point(434, 101);
            this.butErase.Name = "butErase";
            this.butErase.Size = new System.Drawing.Size(138, 23);
            this.butErase.TabIndex = 196;
            this.butErase.Text = "Update Firmware";
            this.butErase.UseVisualStyleBackColor = true;
            this.butErase.Click += new System.EventHandler(this.butErase_Click);
            // 
            // butSetIdentification
            // 
            this.butSetIdentification.Location = new System.Drawing.Point(431, 88);
            this.butSetIdentification.Name = "butSetIdentification";
            this.butSetIdentification.Size = new System.Drawing.Size(161, 23);
            this.butSetIdentification.TabIndex = 197;
            this.butSetIdentification.Text = "Set Identification String";
            this.butSetIdentification.UseVisualStyleBackColor = true;
            this.butSetIdentification.Click += new System.EventHandler(this.butSend_Click);
            // 
            // butSetPID
            // 
            this.butSetPID.Location = new System.Drawing.Point(353, 193);
            this.butSetPID.Name = "butSetPID";
            this.butSetPID.Size = new System.Drawing.Size(97, 23);
            this.butSetPID.TabIndex = 198;
            this.butSetPID.Text = "Set New PID";
            this.butSetPID.UseVisualStyleBackColor = true;
            this.butSetPID.Click += new System.EventHandler(this.butSetPID_Click);
            // 
            // butAbortUpdate
            // 
            this.butAbortUpdate.Location = new System.Drawing.Point(578, 101);
            this.butAbortUpdate.Name = "butAbortUpdate";
            this.butAbortUpdate.Size = new System.Drawing.Size(49, 23);
            this.butAbortUpdate.TabIndex = 199;
            this.butAbortUpdate.Text = "Abort";
            this.butAbortUpdate.UseVisualStyleBackColor = true;
            this.butAbortUpdate.Click += new System.EventHandler(this.butAbortUpdate_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // butGetFile
            // 
            this.butGetFile.Location = new System.Drawing.Point(405, 101);
            this.butGetFile.Name = "butGetFile";
            this.butGetFile.Size = new System.Drawing.Size(23, 23);
            this.butGetFile.TabIndex = 200;
            this.butGetFile.Text = "...";
            this.butGetFile.UseVisualStyleBackColor = true;
            this.butGetFile.Click += new System.EventHandler(this.butGetFile_Click);
            // 
            // tbFileToDL
            // 
            this.tbFileToDL.Location = new System.Drawing.Point(12, 101);
            this.tbFileToDL.Name = "tbFileToDL";
            this.tbFileToDL.Size = new System.Drawing.Size(387, 20);
            this.tbFileToDL.TabIndex = 201;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 82);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(184, 13);
            this.label1.TabIndex = 202;
            this.label1.Text = "Firmware File To Program the BTIO42";
            // 
            // tbIdentString
            // 
            this.tbIdentString.Location = new System.Drawing.Point(12, 147);
            this.tbIdentString.MaxLength = 32;
            this.tbIdentString.Name = "tbIdentString";
            this.tbIdentString.Size = new System.Drawing.Size(409, 20);
            this.tbIdentString.TabIndex = 204;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(230, 115);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 13);
            this.label2.TabIndex = 208;
            this.label2.Text = "Select New PID";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(90, 200);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(108, 13);
            this.label3.TabIndex = 209;
            this.label3.Text = "Change Working PID";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(203, 36);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(94, 13);
            this.label4.TabIndex = 210;
            this.label4.Text = "Connection Status";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(214, 129);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 13);
            this.label5.TabIndex = 211;
            this.label5.Text = "32 Characters";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(62, 70);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(116, 13);
            this.label6.TabIndex = 212;
            this.label6.Text = "Set Identification String";
            // 
            // progressFW
            // 
            this.progressFW.Location = new System.Drawing.Point(214, 72);
            this.progressFW.Name = "progressFW";
            this.progressFW.Size = new System.Drawing.Size(358, 23);
            this.progressFW.TabIndex = 213;
            // 
            // rbCustomHID
            // 
            this.rbCustomHID.AutoSize = true;
            this.rbCustomHID.Location = new System.Drawing.Point(114, 234);
            this.rbCustomHID.Name = "rbCustomHID";
            this.rbCustomHID.Size = new System.Drawing.Size(82, 17);
            this.rbCustomHID.TabIndex = 216;
            this.rbCustomHID.TabStop = true;
            this.rbCustomHID.Text = "Custom HID";
            this.rbCustomHID.UseVisualStyleBackColor = true;
            // 
            // rbGamePort
            // 
            this.rbGamePort.AutoSize = true;
            this.rbGamePort.Location = new System.Drawing.Point(225, 233);
            this.rbGamePort.Name = "rbGamePort";
            this.rbGamePort.Size = new System.Drawing.Size(75, 17);
            this.rbGamePort.TabIndex = 217;
            this.rbGamePort.TabStop = true;
            this.rbGamePort.Text = "Game Port";
            this.rbGamePort.UseVisualStyleBackColor = true;
            this.rbGamePort.CheckedChanged += new System.EventHandler(this.rbGamePort_CheckedChanged);
            // 
            // rbJoystick
            // 
            this.rbJoystick.AutoSize = true;
            this.rbJoystick.Location = new System.Drawing.Point(336, 234);
            this.rbJoystick.Name = "rbJoystick";
            this.rbJoystick.Size = new System.Drawing.Size(85, 17);
            this.rbJoystick.TabIndex = 218;
            this.rbJoystick.TabStop = true;
            this.rbJoystick.Text = "Joystick Port";
            this.rbJoystick.UseVisualStyleBackColor = true;
            this.rbJoystick.CheckedChanged += new System.EventHandler(this.rbJoystick_CheckedChanged);
            // 
            // btSaveAppType
            // 
            this.btSaveAppType.Location = new System.Drawing.Point(440, 231);
            this.btSaveAppType.Name = "btSaveAppType";
            this.btSaveAppType.Size = new System.Drawing.Size(182, 23);
            this.btSaveAppType.TabIndex = 219;
            this.btSaveAppType.Text = "Specify APP Type";
            this.btSaveAppType.UseVisualStyleBackColor = true;
            this.btSaveAppType.Click += new System.EventHandler(this.btSaveAppType_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 237);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(55, 13);
            this.label8.TabIndex = 220;
            this.label8.Text = "APP Type";
            // 
            // btCalibrate
            // 
            this.btCalibrate.Location = new System.Drawing.Point(222, 35);
            this.btCalibrate.Name = "btCalibrate";
            this.btCalibrate.Size = new System.Drawing.Size(163, 23);
            this.btCalibrate.TabIndex = 221;
            this.btCalibrate.Text = "Calibrate";
            this.btCalibrate.UseVisualStyleBackColor = true;
            this.btCalibrate.Click += new System.EventHandler(this.btCalibrate_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbNewPID);
            this.groupBox1.Controls.Add(this.btReadParams);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.butSetIdentification);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(3, 59);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(635, 212);
            this.groupBox1.TabIndex = 222;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Boot Monitor Controls";
            // 
            // tbNewPID
            // 
            this.tbNewPID.Location = new System.Drawing.Point(233, 136);
            this.tbNewPID.Name = "tbNewPID";
            this.tbNewPID.Size = new System.Drawing.Size(100, 20);
            this.tbNewPID.TabIndex = 213;
            this.tbNewPID.Leave += new System.EventHandler(this.tbNewPID_Leave);
            // 
            // btReadParams
            // 
            this.btReadParams.Location = new System.Drawing.Point(22, 110);
            this.btReadParams.Name = "btReadParams";
            this.btReadParams.Size = new System.Drawing.Size(120, 23);
            this.btReadParams.TabIndex = 0;
            this.btReadParams.Text = "Read Params";
            this.btReadParams.UseVisualStyleBackColor = true;
            this.btReadParams.Click += new System.EventHandler(this.btReadParams_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btCalibrate);
            this.groupBox2.Location = new System.Drawing.Point(3, 277);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(635, 85);
            this.groupBox2.TabIndex = 223;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Application Controls";
            // 
            // tbPresentPID
            // 
            this.tbPresentPID.Location = new System.Drawing.Point(318, 6);
            this.tbPresentPID.Name = "tbPresentPID";
            this.tbPresentPID.Size = new System.Drawing.Size(100, 20);
            this.tbPresentPID.TabIndex = 224;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 370);
            this.Controls.Add(this.tbPresentPID);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.btSaveAppType);
            this.Controls.Add(this.rbJoystick);
            this.Controls.Add(this.rbGamePort);
            this.Controls.Add(this.rbCustomHID);
            this.Controls.Add(this.progressFW);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbIdentString);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbFileToDL);
            this.Controls.Add(this.butGetFile);
            this.Controls.Add(this.butAbortUpdate);
            this.Controls.Add(this.butSetPID);
            this.Controls.Add(this.butErase);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.btRetry);
            this.Controls.Add(this.label31);
            this.Controls.Add(this.StatusBox_txtbx);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Name = "MainForm";
            this.Text = "btio42 Config";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        } // InitializeComponent()

        unsafe protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_DEVICECHANGE)
            {
                // arrival, remove pending (0x8003), remove complete (0x8004), config changed (0x0018)
                if ((int)m.WParam == DBT_DEVICEARRIVAL || (int)m.WParam == 0x8003 || (int)m.WParam == 0x8004 || (int)m.WParam == 0x0018)
                {
                    // Nonzero means the device was found; the path used below is read from pchar.
                    int mydevice = CheckIfPresentAndGetUSBDevicePath();
                    if (mydevice != 0) // This means it found a device ie... AttachedState = true,
                    { // If we are currently detached, or in boot (supports crashed hid connections)
                        // Handles are reopened only when detached, or when the last open failed
                        // (gbUSB 1). An already attached device keeps its handles on repeated
                        // messages.
                        if (AttachedState == 0 || gbUSB == 1)
                        {
                            // GENERIC_WRITE for the handle Transfer writes to; the second handle
                            // uses GENERIC_READ (0x80000000).
                            uint dwAttributes = 0x40000000; // Write access

                            // Can we connect to the first endpoint
                            myDeviceObject = CreateFileW((char*)(pchar + 4), dwAttributes, FILE_SHARE_READ | FILE_SHARE_WRITE, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
                            // Read right after each open, because the next call would replace the
                            // last error.
                            uint writeError = (uint)Marshal.GetLastWin32Error();

                            // Can connect to second endpoint
                            myDeviceObject2 = CreateFileW((char*)(pchar + 4), 0x80000000, FILE_SHARE_READ | FILE_SHARE_WRITE, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
                            uint readError = (uint)Marshal.GetLastWin32Error();

                            // USB Can connect to both endpoints
                            if (writeError == 0 && readError == 0)
                            {
                                // From now on the worker serves requests and the timer shows the
                                // device as found.
                                AttachedState = 1;
                                gbUSB = 0;
                            }
                            // If can't connect to both endpints release the first endpoint
                            else // Can't connect any.. or could only connect to one.. can't do anything
                            {
                                // gbUSB 1 makes the next device-change message try again. Only the
                                // handle that did open is closed, so no half-open pair is left.
                                AttachedState = 0;
                                gbUSB = 1; // We are in boot mode
                                if (writeError == 0)
                                {
                                    CloseHandle(myDeviceObject);
                                }
                                if (readError == 0)
                                {
                                    CloseHandle(myDeviceObject2);
                                }
                            }
                        } // device was previously unattached
                    } // Found USB Device
                    else // Unplugged
                    {
                        // Both handles are closed only if they were open; otherwise nothing is
                        // held.
                        if (AttachedState == 1) // plugged in previously
                        {
                            AttachedState = 0;
                            CloseHandle(myDeviceObject);
                            CloseHandle(myDeviceObject2);
                        }
                        // But now unplugged, plugged in previously..so make sure this isn't incorrectly indicating a state 
                        AttachedState = 0;
                        // Clears the retry mark, so a later arrival is handled as a fresh attach.
                        gbUSB = 0;

                    } // device is not plugged in
                }
            } // if( m.Msg == WM_DEVICECHANGE )
            // Every message, handled or not, still goes to the default processing.
            base.WndProc(ref m);
        } // WndProc()

        /// <summary>
        /// The one place that talks to the board: whenever a form sets sdata.trigger while the board
        /// is attached, the request is taken (userState read, trigger cleared), userState is sent as
        /// the board's command, the reply fills sdata, then done is set.
        /// </summary>
        private void ReadWriteThread_DoWork(object sender, DoWorkEventArgs e)
        {
            // Allocated once and reused for every request: byte 0 is the report id, and 64 bytes
            // follow.
            byte[] outReport = new byte[65];
            byte[] inReport = new byte[65];
            while (!IsDisposed) // forever_loop
            {
                // A request raised while detached stays pending and is served once the device
                // attaches.
                if (sdata.trigger == 0 || AttachedState != 1)
                {
                    Thread.Sleep(1);
                    continue;
                }
                // Taken before it is served, so a request raised meanwhile stays raised and is served next.
                int command = sdata.userState;
                sdata.trigger = 0;
                ServeRequest(command, outReport, inReport);
                // Set even when the transfer failed or the command has no case, so a form waiting
                // on done sees it.
                sdata.done = 1;
            }
        } // ReadWriteThread_DoWork()

        /// <summary>
        /// Output report: report id 0, the command, then its data; 16-bit values high byte first.
        /// </summary>
        unsafe private void ServeRequest(int command, byte[] outReport, byte[] inReport)
        {
            // Clearing stops the previous request's data bytes from being sent with this one; byte
            // 0 stays 0.
            Array.Clear(outReport, 0, outReport.Length);
            outReport[1] = (byte)command;
            // Pins both buffers, so int2byte and bytes2int can work through pointers.
            fixed (byte* o = outReport, i = inReport)
            {
                switch (command)
                {
                    case 6: // identification string, at most 32 characters
                        // Encoded as ASCII into bytes 2 to 33; characters past 32 are dropped.
                        Encoding.ASCII.GetBytes(sdata.identString, 0, Math.Min(32, sdata.identString.Length), outReport, 2);
                        break;
                    case 9:
                        // The firmware update does its own series of transfers, so the single
                        // transfer below is skipped.
                        UpdateFirmware(outReport, inReport);
                        return;
                    // Example: PID 2928 is 0x0B70, so o[2] = 0x0B and o[3] = 0x70.
                    case 10: int2byte(sdata.iNewPID, o + 2); break;
                    case 11: o[2] = (byte)gbValToStick; break;
                    case 41: o[2] = (byte)sdata.blightVal; o[3] = (byte)sdata.appFlags; break;
                    // Both commands send only the channel number; their replies are read
                    // differently below.
                    case 0x21:
                    case 0x24: o[2] = (byte)sdata.c_get_channel; break;
                    // Layout: channel in byte 2, minimum, low deadband, high deadband and maximum
                    // as 16-bit values at bytes 3, 5, 7 and 9, flags in byte 11.
                    case 0x22:
                        o[2] = (byte)sdata.c_channel;
                        int2byte(sdata.c_minimum, o + 3);
                        int2byte(sdata.c_dbLow, o + 5);
                        int2byte(sdata.c_dbHigh, o + 7);
                        int2byte(sdata.c_maximum, o + 9);
                        o[11] = (byte)sdata.c_flags;
                        break;
                }
                // A failed write or read leaves sdata unchanged.
                if (!Transfer(outReport, inReport))
                    return;
                // Only these commands carry reply data; for the others the reply is read and
                // ignored.
                switch (command)
                {
                    case 12:
                        // Mode in byte 2 and the identification string in bytes 3 to 34, with
                        // trailing NULs trimmed; gbFirst tells the timer to refresh the controls.
                        sdata.usbMode = i[2];
                        sdata.identString = Encoding.ASCII.GetString(inReport, 3, 32).TrimEnd('\0');
                        gbFirst = 1;
                        break;
                    case 31:
                        // Eight 16-bit readings, high byte first, at bytes 2 to 17.
                        sdata.wAnalog1 = bytes2int(i + 2);
                        sdata.wAnalog2 = bytes2int(i + 4);
                        sdata.wAnalog3 = bytes2int(i + 6);
                        sdata.wAnalog4 = bytes2int(i + 8);
                        sdata.wAnalog5 = bytes2int(i + 10);
                        sdata.wAnalog6 = bytes2int(i + 12);
                        sdata.wAnalog7 = bytes2int(i + 14);
                        sdata.wAnalog8 = bytes2int(i + 16);
                        break;
                    case 40:
                        sdata.blightVal = i[2];
                        sdata.firmwareVersion = i[3];
                        sdata.appFlags = i[4];
                        // Tells other forms watching sdata that fresh parameters arrived.
                        sdata.updateParams = 1;
                        break;
                    case 0x21:
                        // Limits and flags sit at bytes 6 to 14; the goto then reads raw and scale
                        // from bytes 2 to 5, as for 0x24.
                        sdata.c_minimum = bytes2int(i + 6);
                        sdata.c_dbLow = bytes2int(i + 8);
                        sdata.c_dbHigh = bytes2int(i + 10);
                        sdata.c_maximum = bytes2int(i + 12);
                        sdata.c_flags = i[14];
                        goto case 0x24;
                    case 0x24:
                        sdata.c_raw = bytes2int(i + 2);
                        sdata.c_scale = bytes2int(i + 4);
                        break;
                }
            }
        } // ServeRequest()

        private bool Transfer(byte[] outReport, byte[] inReport)
        {
            int count;
            // Writes the whole report to the write handle, then reads the reply from the read
            // handle. && skips the read if the write fails. Both calls are synchronous, so the
            // worker waits here for the device.
            return Win32.WriteFile(myDeviceObject, outReport, outReport.Length, out count, IntPtr.Zero)
                && Win32.ReadFile(myDeviceObject2, inReport, inReport.Length, out count, IntPtr.Zero);
        } // Transfer()

        /// <summary>
        /// Request 9: erase (data 0), then each record of fileName in pieces of at most 60
        /// characters (data 1, or 2 for a record's last piece, then the length and the text).
        /// </summary>
        private void UpdateFirmware(byte[] outReport, byte[] inReport)
        {
            // Throws if the file can't be opened, before anything is sent.
            OpenRecords();
            // Data 0 asks for the erase; the reply is not checked.
            outReport[2] = 0;
            Transfer(outReport, inReport);
            // Abort is checked between lines, so a line already started is sent in full.
            while (aborter == 0 && GetNextRecord(ref record) != 0)
            {
                // Example: a 75-character line goes as 60 characters with data 1, then 15
                // characters with data 2. An empty line sends nothing.
                for (int at = 0; at < record.Length; at += 60)
                {
                    int count = Math.Min(60, record.Length - at);
                    // Clears from byte 2 on, so the report id and command 9 in bytes 0 and 1 stay.
                    Array.Clear(outReport, 2, outReport.Length - 2);
                    outReport[2] = (byte)(at + count < record.Length ? 1 : 2);
                    outReport[3] = (byte)count;
                    Encoding.ASCII.GetBytes(record, at, count, outReport, 4);
                    Transfer(outReport, inReport);
                }
                // Line lengths leave out line endings, so the total stays below the file's byte
                // length; Min keeps it within the bar's maximum anyway.
                gbProgress = Math.Min(gbProgress + record.Length, progLength);
            }
            // Abort sets 1, which the timer turns into a one-time reset of the bar; otherwise the
            // bar fills completely.
            gbProgress = aborter != 0 ? 1 : progLength;
            CloseRecords();
        } // UpdateFirmware()

        private void FormUpdateTimer_Tick(object sender, EventArgs e)
        {
            if (AttachedState == 1)
            {
                StatusBox_txtbx.Text = "Device Found: AttachedState = TRUE";
            }
            if (AttachedState == 0 || gbUSB == 1)
            {
                // Comes after the found message, so a failed open (gbUSB 1) shows as not detected
                // even when AttachedState is 1.
                StatusBox_txtbx.Text = "Device Not Detected: Verify Connection/Correct Firmware";
            }

            if (AttachedState == 1)
            {
                if (gbProgress > 1)
                {
                    // The value must stay between 1 and progLength, the limits set by the Update
                    // Firmware handler.
                    progressFW.Value = gbProgress;
                }
                else if (gbProgress == 1)
                {
                    // 1 is a one-time signal: the bar drops to its minimum and gbProgress is
                    // cleared.
                    gbProgress = 0;
                    progressFW.Value = 1;
                }
                if (gbFirst != 0)
                {
                    tbIdentString.Text = sdata.identString;
                    // Mode values 0, 1 and 2 match the values btSaveAppType_Click sends with
                    // command 11.
                    switch (sdata.usbMode)
                    {
                        case 0: { rbCustomHID.Checked = true; break; }
                        case 1: { rbGamePort.Checked = true; break; }
                        case 2: { rbJoystick.Checked = true; break; }
                        default: { break; }
                    } // switch
                    
                    // Cleared, so the user's edits are not overwritten until the next command 12
                    // reply.
                    gbFirst = 0;
                }
            }
            if (gbScale != 0)
            {
                gbScale = 0;
            }
            if (gbDisableRun != 0)
            {
                gbDisableRun = 0;
            }
        } // FormUpdateTimer_Tick() - Occurs max of 166 times per second

        private void OpenRecords()
        {
            try
            {
                myStream = File.OpenText(fileName);
            }
            catch (Exception ex)
            {
                // Only the message of the first error is kept in the new exception.
                throw new Exception("Failed to open stream with error: " + ex.Message);
            }
        } // OpenRecords

        private void CloseRecords()
        {
            myStream.Close();
        } // CloseRecords()

        private int GetNextRecord(ref string outstr)
        {
            // read the first line
            string outputstr = myStream.ReadLine();
            // Returns 0 at end of file and leaves outstr unchanged; otherwise returns 1 with the
            // line, without its line ending.
            if (outputstr == null)
                return 0;

            outstr = outputstr;
            return 1;
        } // GetNextRecord()

        unsafe private void int2byte(int input, byte *output)
        {
            // Writes the low 16 bits, high byte first, and drops higher bits. Example: 70000 is
            // 0x11170, which gives 0x11 and 0x70.
            output[0] = (byte)(input >> 8);
            output[1] = (byte)input;
        } // int2byte()
        
        unsafe private int bytes2int(byte *input)
        {
            // Result is 0 to 65535. Example: 0x0B, 0x70 gives 11*256+112 = 2928.
            return input[0] * 256 + input[1];
        } // bytes2int()

        private void MainForm_Load(object sender, EventArgs e)
        {

        } // MainForm_Load

        private void tbAD6_TextChanged(object sender, EventArgs e)
        {

        } // tbAD6_TextChanged()

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

        } // checkBox1_CheckedChanged()

        private void btRetry_Click(object sender, EventArgs e)
        {
            SetupUSB();
        } // btRetry_Click()

        private void butErase_Click(object sender, EventArgs e)
        {
            string fileToDL = tbFileToDL.Text;

            int len = fileToDL.Length;
            bool res;
            // At least one character and ".hex" are needed, so names shorter than 5 characters are
            // rejected.
            if (len < 5)
                res = false;
            else
            {
                // Checks the last three characters for "hex" in any letter case; the dot is
                // checked further down.
                if ((fileToDL[len - 1] != 'x' && fileToDL[len - 1] != 'X') ||
                    (fileToDL[len - 2] != 'e' && fileToDL[len - 2] != 'E') ||
                    (fileToDL[len - 3] != 'h' && fileToDL[len - 3] != 'H'))
                    res = false;
                else
                    res = true; // .hex, .HEX, .Hex, .HeX
            }

            if (res == false)
            {
                MessageBox.Show("HEX Firmware file must be specified");
            }
            else
            {
                // The extension needs its dot, and the file must be there to take its length.
                if (fileToDL[len - 4] != '.')
                    MessageBox.Show("HEX Firmware file must be specified");
                else if (!File.Exists(fileToDL))
                    MessageBox.Show("HEX Firmware file not found: " + fileToDL);
                else
                {
                    // The cast to int limits the file to int range; the length sets both the
                    // progress cap and the bar's maximum.
                    FileInfo flen = new FileInfo(fileToDL);
                    int ilgth = (int)flen.Length;
                    progLength = ilgth;
                    fileName = fileToDL;
                    progressFW.Maximum = ilgth;
                    progressFW.Minimum = 1;
                    progressFW.Visible = true;
                    progressFW.Value = 1;
                    progressFW.Step = 1;
                    // Any value above 1 is shown as is, so the bar starts just past its minimum.
                    gbProgress = 2;
                    sdata.userState = 9;
                    // Cleared, so an earlier Abort press does not stop this update.
                    aborter = 0;
                    // Raised last, after fileName, progLength and userState are set, because the
                    // worker reads them as soon as it sees trigger.
                    sdata.trigger = 1;
                }
            }
        } // butErase_Click()

        private void butSend_Click(object sender, EventArgs e) // Just want to set the IDENT string with this one
        {
            // Only empty text is rejected; the 32-character limit is kept by the text box and
            // again when the string is encoded.
            if( tbIdentString.Text.Length == 0 )
                MessageBox.Show("An ID String must be filled in");
            else
            {
               
                    sdata.identString = tbIdentString.Text;
                    sdata.userState = 6;
                    sdata.trigger = 1;
               

            }
        } // butSend_Click()

        private void butSetPID_Click(object sender, EventArgs e)
        {
            ushort newPID;
            // TryParse into ushort limits the value to 0 to 65535, so the two bytes int2byte
            // writes hold it in full.
            if (!ushort.TryParse(tbNewPID.Text, out newPID))
                MessageBox.Show("A new PID (decimal, 0..65535) must be filled in");
            else
            {
                sdata.iNewPID = newPID;
                sdata.userState = 10;
                sdata.trigger = 1;
            }
        } // butSetPID_Click()

        private void butAbortUpdate_Click(object sender, EventArgs e)
        {
            // UpdateFirmware reads this between lines on the worker thread.
            aborter = 1;
        } // butAbortUpdate_Click()

        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {

        } // openFileDialog1_FileOk()

        private void butGetFile_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Hex Files|*.hex";
            openFileDialog1.Title = "Select a Hex File";
            openFileDialog1.RestoreDirectory = true;
            csHex = "";
            {
                if (openFileDialog1.ShowDialog() == DialogResult.OK) // OK button was pressed.
                {
                    // The stream only shows the file can be opened, and is closed at once; only
                    // the file name is kept, for later use by OpenRecords.
                    Stream hexFile = openFileDialog1.OpenFile();
                    if (hexFile != null) // good file
                    {
                        // The stream only checks that the file can be opened, so it is closed at
                        // once and only the file name is kept for OpenRecords.
                        hexFile.Close();
                        fileName = openFileDialog1.FileName;
                        tbFileToDL.Text = openFileDialog1.FileName;
                    }
                }
            }
        } // butGetFile_Click()

        private void btCalibrate_Click(object sender, EventArgs e)
        {
            BigCalibrate calform = new BigCalibrate();
            // Opened without blocking, with this form as owner.
            calform.Show(this);
        } // btCalibrate_Click()

        private void rbCustomHID_CheckedChanged(object sender, EventArgs e)
        {

        } // rbCustomHID_CheckedChanged()

        private void rbGamePort_CheckedChanged(object sender, EventArgs e)
        {

        } // rbGamePort_CheckedChanged()

        private void rbJoystick_CheckedChanged(object sender, EventArgs e)
        {

        } // rbJoystick_CheckedChanged()

        private void btSaveAppType_Click(object sender, EventArgs e)
        {

            // If no mode button is checked, the previous value is sent.
                if (rbCustomHID.Checked == true)
                    gbValToStick = 0;
                if (rbGamePort.Checked == true)
                    gbValToStick = 1;
                if (rbJoystick.Checked == true)
                    gbValToStick = 2;
            // The worker puts gbValToStick in byte 2 of the report.
            sdata.userState = 11;
            sdata.trigger = 1;

        } // btSaveAppType_Click()

        private void btReadParams_Click(object sender, EventArgs e)
        {
            // The reply fills identString and usbMode and sets gbFirst, so the next timer tick
            // shows them.
            sdata.userState = 12;
            sdata.trigger = 1;
        } // btReadParams_Click()

        private void tbNewPID_Leave(object sender, EventArgs e)
        {

        }

        private void label7_Click(object sender, EventArgs e)
        {

        }
    } // MainForm
} // Namespace btio42
