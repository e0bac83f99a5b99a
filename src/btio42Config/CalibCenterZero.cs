using System;
using System.Windows.Forms;

namespace btio42Config
{
    /// <summary>
    /// Calibrates one channel whose rest position is the middle: as Calib1Range, with the dead
    /// band's bottom as well as its top.
    /// </summary>
    public class CalibCenterZero : System.Windows.Forms.Form
    {
        private int localState;
        private int calchan;
        private StickData sdata;

        private Timer PeriodTimer;
        private TextBox tbMinCounts;
        private TextBox tbDBBottomCounts;
        private TextBox tbDBTopCounts;
        private TextBox tbMaxCounts;
        private Button btSetMinimum;
        private Button btSetDBBottom;
        private Button btSetDBTop;
        private Button btSetMaximum;
        private CheckBox cbRun;
        private Button btApply;
        private TextBox tbRawCounts;
        private TextBox tbOutput;
        private CheckBox ckRaw;
        private CheckBox ckReverse;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private System.ComponentModel.IContainer components;

        public CalibCenterZero()
        {
            InitializeComponent();
            sdata = StickData.Get();
            localState = 0;//wait state.
        }

        public void SetChannel(int chan)
        {
            calchan = chan;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PeriodTimer = new System.Windows.Forms.Timer(this.components);
            this.tbMinCounts = new System.Windows.Forms.TextBox();
            this.tbDBBottomCounts = new System.Windows.Forms.TextBox();
            this.tbDBTopCounts = new System.Windows.Forms.TextBox();
            this.tbMaxCounts = new System.Windows.Forms.TextBox();
            this.btSetMinimum = new System.Windows.Forms.Button();
            this.btSetDBBottom = new System.Windows.Forms.Button();
            this.btSetDBTop = new System.Windows.Forms.Button();
            this.btSetMaximum = new System.Windows.Forms.Button();
            this.cbRun = new System.Windows.Forms.CheckBox();
            this.btApply = new System.Windows.Forms.Button();
            this.tbRawCounts = new System.Windows.Forms.TextBox();
            this.tbOutput = new System.Windows.Forms.TextBox();
            this.ckRaw = new System.Windows.Forms.CheckBox();
            this.ckReverse = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // PeriodTimer
            // 
            this.PeriodTimer.Enabled = true;
            this.PeriodTimer.Interval = 6;
            this.PeriodTimer.Tick += new System.EventHandler(this.PeriodTimer_Tick);
            // 
            // Minimum, DB Bottom, DB Top and Maximum: label, box and Set button in columns
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Text = "Minimum Counts";
            this.tbMinCounts.Location = new System.Drawing.Point(13, 31);
            this.tbMinCounts.Name = "tbMinCounts";
            this.tbMinCounts.Size = new System.Drawing.Size(100, 20);
            this.btSetMinimum.Location = new System.Drawing.Point(13, 62);
            this.btSetMinimum.Name = "btSetMinimum";
            this.btSetMinimum.Size = new System.Drawing.Size(100, 23);
            this.btSetMinimum.Text = "Set Minimum";
            this.btSetMinimum.Click += new System.EventHandler(this.btSetMinimum_Click);

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(132, 11);
            this.label2.Text = "DB Bottom Counts";
            this.tbDBBottomCounts.Location = new System.Drawing.Point(133, 31);
            this.tbDBBottomCounts.Name = "tbDBBottomCounts";
            this.tbDBBottomCounts.Size = new System.Drawing.Size(100, 20);
            this.btSetDBBottom.Location = new System.Drawing.Point(133, 62);
            this.btSetDBBottom.Name = "btSetDBBottom";
            this.btSetDBBottom.Size = new System.Drawing.Size(100, 23);
            this.btSetDBBottom.Text = "Set DB Bottom";
            this.btSetDBBottom.Click += new System.EventHandler(this.btSetDBBottom_Click);

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(252, 11);
            this.label3.Text = "DB Top Counts";
            this.tbDBTopCounts.Location = new System.Drawing.Point(253, 31);
            this.tbDBTopCounts.Name = "tbDBTopCounts";
            this.tbDBTopCounts.Size = new System.Drawing.Size(100, 20);
            this.btSetDBTop.Location = new System.Drawing.Point(253, 62);
            this.btSetDBTop.Name = "btSetDBTop";
            this.btSetDBTop.Size = new System.Drawing.Size(100, 23);
            this.btSetDBTop.Text = "Set DB Top";
            this.btSetDBTop.Click += new System.EventHandler(this.btSetDBTop_Click);

            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(372, 11);
            this.label4.Text = "Maximum Counts";
            this.tbMaxCounts.Location = new System.Drawing.Point(373, 31);
            this.tbMaxCounts.Name = "tbMaxCounts";
            this.tbMaxCounts.Size = new System.Drawing.Size(100, 20);
            this.btSetMaximum.Location = new System.Drawing.Point(373, 62);
            this.btSetMaximum.Name = "btSetMaximum";
            this.btSetMaximum.Size = new System.Drawing.Size(100, 23);
            this.btSetMaximum.Text = "Set Maximum";
            this.btSetMaximum.Click += new System.EventHandler(this.btSetMaximum_Click);
            // 
            // Run and Apply
            // 
            this.cbRun.AutoSize = true;
            this.cbRun.Location = new System.Drawing.Point(220, 111);
            this.cbRun.Name = "cbRun";
            this.cbRun.Text = "Run";
            this.btApply.Location = new System.Drawing.Point(205, 146);
            this.btApply.Name = "btApply";
            this.btApply.Size = new System.Drawing.Size(75, 23);
            this.btApply.Text = "Apply";
            this.btApply.Click += new System.EventHandler(this.btApply_Click);
            // 
            // Raw Counts, Output Reading, Raw and Reverse
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(48, 171);
            this.label5.Text = "Raw Counts";
            this.tbRawCounts.Location = new System.Drawing.Point(34, 187);
            this.tbRawCounts.Name = "tbRawCounts";
            this.tbRawCounts.Size = new System.Drawing.Size(87, 20);
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(278, 171);
            this.label6.Text = "Output Reading";
            this.tbOutput.Location = new System.Drawing.Point(271, 187);
            this.tbOutput.Name = "tbOutput";
            this.tbOutput.Size = new System.Drawing.Size(85, 20);
            this.ckRaw.AutoSize = true;
            this.ckRaw.Location = new System.Drawing.Point(390, 166);
            this.ckRaw.Name = "ckRaw";
            this.ckRaw.Text = "Raw";
            this.ckRaw.CheckedChanged += new System.EventHandler(this.ckRaw_CheckedChanged);
            this.ckReverse.AutoSize = true;
            this.ckReverse.Location = new System.Drawing.Point(390, 189);
            this.ckReverse.Name = "ckReverse";
            this.ckReverse.Text = "Reverse";
            this.ckReverse.CheckedChanged += new System.EventHandler(this.ckRaw_CheckedChanged);
            // 
            // CalibCenterZero
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(486, 227);
            this.Controls.AddRange(new Control[] {
                this.label1, this.tbMinCounts, this.btSetMinimum,
                this.label2, this.tbDBBottomCounts, this.btSetDBBottom,
                this.label3, this.tbDBTopCounts, this.btSetDBTop,
                this.label4, this.tbMaxCounts, this.btSetMaximum,
                this.cbRun, this.btApply, this.label5, this.tbRawCounts,
                this.label6, this.tbOutput, this.ckRaw, this.ckReverse });
            this.Name = "CalibCenterZero";
            this.Text = "CalibCenterZero";
            this.Shown += new System.EventHandler(this.CalibCenterZero_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The states of Calib1Range: 0-2 read the channel's stored settings once, 3-6 ask for a
        /// fresh raw and scaled reading while Run is checked.
        /// </summary>
        private void PeriodTimer_Tick(object sender, EventArgs e)
        {
            switch (this.localState)
            {
                case 0:
                case 4:
                    sdata.userState = localState == 0 ? 0x21 : 0x24;
                    sdata.c_get_channel = calchan;
                    sdata.trigger = 1;
                    sdata.done = 0;
                    localState++;
                    break;
                case 1://wait for trigger
                case 5:
                    if (sdata.done != 0)
                    {
                        localState++;
                        sdata.done = 0;
                    }
                    break;
                case 2:
                    tbMinCounts.Text = sdata.c_minimum.ToString();
                    tbDBBottomCounts.Text = sdata.c_dbLow.ToString();
                    tbDBTopCounts.Text = sdata.c_dbHigh.ToString();
                    tbMaxCounts.Text = sdata.c_maximum.ToString();
                    ckRaw.Checked = (sdata.c_flags & 1) != 0;
                    ckReverse.Checked = (sdata.c_flags & 8) != 0;
                    goto case 6;
                case 3://waiting for checkbox to set
                    if (this.cbRun.Checked)
                    {
                        localState = 4;
                    }
                    break;
                case 6:
                    tbRawCounts.Text = sdata.c_raw.ToString();
                    tbOutput.Text = sdata.c_scale.ToString();
                    localState = 3;
                    break;
            }
        }

        private void btSetMinimum_Click(object sender, EventArgs e)
        {
            this.cbRun.Checked = false;
            tbMinCounts.Text = this.tbRawCounts.Text;
        }

        private void btSetDBBottom_Click(object sender, EventArgs e)
        {
            this.cbRun.Checked = false;
            tbDBBottomCounts.Text = this.tbRawCounts.Text;
        }

        private void btSetDBTop_Click(object sender, EventArgs e)
        {
            this.cbRun.Checked = false;
            tbDBTopCounts.Text = this.tbRawCounts.Text;
        }

        private void btSetMaximum_Click(object sender, EventArgs e)
        {
            this.cbRun.Checked = false;
            tbMaxCounts.Text = this.tbRawCounts.Text;
        }

        /// <summary>
        /// Changing Raw or Reverse stops the live loop, as in Calib1Range.
        /// </summary>
        private void ckRaw_CheckedChanged(object sender, EventArgs e)
        {
            this.cbRun.Checked = false;
        }

        /// <summary>
        /// Sends all four limits, Raw (flag 1) and Reverse (flag 8) as this channel's calibration,
        /// through the same request as Calib1Range's Apply.
        /// </summary>
        private void btApply_Click(object sender, EventArgs e)
        {
            this.cbRun.Checked = false;
            int mint, dbb, dbt, maxt;
            if (!int.TryParse(tbMinCounts.Text, out mint) || !int.TryParse(tbDBBottomCounts.Text, out dbb)
                || !int.TryParse(tbDBTopCounts.Text, out dbt) || !int.TryParse(tbMaxCounts.Text, out maxt))
            {
                MessageBox.Show("Minimum, DB Bottom, DB Top and Maximum Counts must be numbers");
                return;
            }
            sdata.c_minimum = mint;
            sdata.c_dbLow = dbb;
            sdata.c_dbHigh = dbt;
            sdata.c_maximum = maxt;
            sdata.c_flags = (sdata.c_flags & ~0x09) | (ckRaw.Checked ? 1 : 0) | (ckReverse.Checked ? 8 : 0);
            sdata.c_channel = calchan;
            sdata.userState = 0x22;
            sdata.trigger = 1;
            sdata.done = 0;
        }

        /// <summary>
        /// Restarts the state machine each time the form is shown, so the stored limits are read
        /// again.
        /// </summary>
        private void CalibCenterZero_Shown(object sender, EventArgs e)
        {
            this.localState = 0;
        }
    }
}
