using System.ComponentModel;
using System.Windows.Forms;

using STICK_NAME_SPACE;
namespace btio42Config
{
    partial class MainForm
    {
        // UI Elements
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbIdentString;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        
        private System.Windows.Forms.ProgressBar progressFW;
        
        private System.Windows.Forms.RadioButton rbCustomHID;
        private System.Windows.Forms.RadioButton rbGamePort;
        private System.Windows.Forms.RadioButton rbJoystick;

        
        private System.Windows.Forms.Button btSaveAppType;
        private System.Windows.Forms.Label label8;

        private System.Windows.Forms.Button btCalibrate;
        
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;

        private System.Windows.Forms.Button btReadParams;

        private System.Windows.Forms.TextBox tbNewPID;
        private System.Windows.Forms.TextBox tbPresentPID;

        public int aborter;

        private System.ComponentModel.BackgroundWorker ReadWriteThread; // For making the main loop of the code
        private System.Windows.Forms.Timer FormUpdateTimer;
        private System.Windows.Forms.TextBox StatusBox_txtbx;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Button btRetry;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button butErase;
        private System.Windows.Forms.Button butSetIdentification;
        private System.Windows.Forms.Button butSetPID;
        private System.Windows.Forms.Button butAbortUpdate;
        private OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button butGetFile;
        private System.Windows.Forms.TextBox tbFileToDL;

        private System.ComponentModel.IContainer components;
    }
} // End namespace
