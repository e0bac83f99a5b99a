/*
 * Calibrates one analog channel by exchanging requests through the shared StickData object,
 * raising trigger and then polling done. A fast timer drives a state machine that first posts a
 * read request (userState 0x21), waits for done, and fills the boxes with the channel's counts and
 * flag bits. It then idles until Run is ticked, and while Run stays ticked it keeps posting 0x24
 * requests and showing the raw and scaled readings. The Set buttons copy the live raw count into
 * the minimum, dead band top or maximum box, and Apply parses those boxes and posts a 0x22
 * request.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace btio42Config
{
    public partial class Calib1Range : System.Windows.Forms.Form
    {
        private static int running=0;
        /// <summary>
        /// Current step of PeriodTimer_Tick, from 0 to 6; both the constructor and Shown set it to
        /// 0.
        /// </summary>
        private int localState;

        /// <summary>
        /// Channel copied into c_get_channel for reads and into c_channel by Apply; it stays 0
        /// until SetChannel is called.
        /// </summary>
        private int calchan;

        private System.Windows.Forms.TextBox tbMinCounts;
        /// <summary>
        /// Captured once from StickData.Get(), so if Set later replaces the static instance, this
        /// form keeps using the old object.
        /// </summary>
        private StickData sdata;

        private Timer PeriodTimer;
        private Label label1;
        private TextBox tbDBTopCounts;
        private TextBox tbMaxCounts;
        private Button btSetMinimum;
        private Button btSetDBTop;
        private Button btSetMaximum;
        private CheckBox cbRun;
        private Button btApply;
        private TextBox tbRawCounts;
        private TextBox tbOutput;
        private Label label2;
        private Label label3;
        private Label label4;
        private CheckBox ckReverse;
        private Label label5;
        private Label label6;
        private System.Windows.Forms.Timer timer1;
        private CheckBox ckRaw;
        private System.ComponentModel.IContainer components;

        public Calib1Range()
            : base()
        {
            InitializeComponent();
            sdata = StickData.Get();
            localState = 0;//wait state.
        }
        /// <summary>
        /// Call this before the form is shown, because Shown resets the state to 0 and state 0
        /// reads calchan.
        /// </summary>
        public void SetChannel(int chan)
        {
           calchan=chan;

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// PeriodTimer is enabled here with a 6 ms interval. A Windows Forms timer ticks on the UI
        /// thread, so the tick handler can write to controls directly.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PeriodTimer = new System.Windows.Forms.Timer(this.components);
            this.tbMinCounts = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbDBTopCounts = new System.Windows.Forms.TextBox();
            this.tbMaxCounts = new System.Windows.Forms.TextBox();
            this.btSetMinimum = new System.Windows.Forms.Button();
            this.btSetDBTop = new System.Windows.Forms.Button();
            this.btSetMaximum = new System.Windows.Forms.Button();
            this.cbRun = new System.Windows.Forms.CheckBox();
            this.btApply = new System.Windows.Forms.Button();
            this.tbRawCounts = new System.Windows.Forms.TextBox();
            this.tbOutput = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ckReverse = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.ckRaw = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // PeriodTimer
            // 
            this.PeriodTimer.Enabled = true;
            this.PeriodTimer.Interval = 6;
            this.PeriodTimer.Tick += new System.EventHandler(this.PeriodTimer_Tick);
            // 
            // tbMinCounts
            // 
            this.tbMinCounts.Location = new System.Drawing.Point(13, 31);
            this.tbMinCounts.Name = "tbMinCounts";
            this.tbMinCounts.Size = new System.Drawing.Size(87, 20);
            this.tbMinCounts.TabIndex = 0;
            this.tbMinCounts.TextChanged += new System.EventHandler(this.tbRawValue_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Minimum Counts";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // tbDBTopCounts
            // 
            this.tbDBTopCounts.Location = new System.Drawing.Point(122, 31);
            this.tbDBTopCounts.Name = "tbDBTopCounts";
            this.tbDBTopCounts.Size = new System.Drawing.Size(88, 20);
            this.tbDBTopCounts.TabIndex = 2;
            this.tbDBTopCounts.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // tbMaxCounts
            // 
            this.tbMaxCounts.Location = new System.Drawing.Point(369, 31);
            this.tbMaxCounts.Name = "tbMaxCounts";
            this.tbMaxCounts.Size = new System.Drawing.Size(84, 20);
            this.tbMaxCounts.TabIndex = 3;
            this.tbMaxCounts.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            // 
            // btSetMinimum
            // 
            this.btSetMinimum.Location = new System.Drawing.Point(18, 62);
            this.btSetMinimum.Name = "btSetMinimum";
            this.btSetMinimum.Size = new System.Drawing.Size(75, 23);
            this.btSetMinimum.TabIndex = 4;
            this.btSetMinimum.Text = "Set Minimum";
            this.btSetMinimum.UseVisualStyleBackColor = true;
            this.btSetMinimum.Click += new System.EventHandler(this.btSetMinimum_Click);
            // 
            // btSetDBTop
            // 
            this.btSetDBTop.Location = new System.Drawing.Point(127, 62);
            this.btSetDBTop.Name = "btSetDBTop";
            this.btSetDBTop.Size = new System.Drawing.Size(75, 23);
            this.btSetDBTop.TabIndex = 5;
            this.btSetDBTop.Text = "Set DB Top";
            this.btSetDBTop.UseVisualStyleBackColor = true;
            this.btSetDBTop.Click += new System.EventHandler(this.btSetDBTop_Click);
            // 
            // btSetMaximum
            // 
            this.btSetMaximum.Location = new System.Drawing.Point(366, 62);
            this.btSetMaximum.Name = "btSetMaximum";
            this.btSetMaximum.Size = new System.Drawing.Size(87, 23);
            this.btSetMaximum.TabIndex = 6;
            this.btSetMaximum.Text = "Set Maximum";
            this.btSetMaximum.UseVisualStyleBackColor = true;
            this.btSetMaximum.Click += new System.EventHandler(this.btSetMaximum_Click);
            // 
            // cbRun
            // 
            this.cbRun.AutoSize = true;
            this.cbRun.Location = new System.Drawing.Point(192, 111);
            this.cbRun.Name = "cbRun";
            this.cbRun.Size = new System.Drawing.Size(46, 17);
            this.cbRun.TabIndex = 7;
            this.cbRun.Text = "Run";
            this.cbRun.UseVisualStyleBackColor = true;
            this.cbRun.CheckedChanged += new System.EventHandler(this.cbRun_CheckedChanged);
            // 
            // btApply
            // 
            this.btApply.Location = new System.Drawing.Point(172, 146);
            this.btApply.Name = "btApply";
            this.btApply.Size = new System.Drawing.Size(75, 23);
            this.btApply.TabIndex = 8;
            this.btApply.Text = "Apply";
            this.btApply.UseVisualStyleBackColor = true;
            this.btApply.Click += new System.EventHandler(this.btApply_Click);
            // 
            // tbRawCounts
            // 
            this.tbRawCounts.Location = new System.Drawing.Point(34, 187);
            this.tbRawCounts.Name = "tbRawCounts";
            this.tbRawCounts.Size = new System.Drawing.Size(87, 20);
            this.tbRawCounts.TabIndex = 9;
            this.tbRawCounts.TextChanged += new System.EventHandler(this.tbRawCounts_TextChanged);
            // 
            // tbOutput
            // 
            this.tbOutput.Location = new System.Drawing.Point(271, 187);
            this.tbOutput.Name = "tbOutput";
            this.tbOutput.Size = new System.Drawing.Size(85, 20);
            this.tbOutput.TabIndex = 10;
            this.tbOutput.TextChanged += new System.EventHandler(this.tbOutput_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(116, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(119, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Dead Band Top Counts";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(364, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Maximum Counts";
            this.label3.Click += new System.EventHandler(this.label3_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(225, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(132, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "--------> Active Range ------>";
            this.label4.Click += new System.EventHandler(this.label4_Click);
            // 
            // ckReverse
            // 
            this.ckReverse.AutoSize = true;
            this.ckReverse.Location = new System.Drawing.Point(378, 189);
            this.ckReverse.Name = "ckReverse";
            this.ckReverse.Size = new System.Drawing.Size(66, 17);
            this.ckReverse.TabIndex = 15;
            this.ckReverse.Text = "Reverse";
            this.ckReverse.UseVisualStyleBackColor = true;
            this.ckReverse.CheckedChanged += new System.EventHandler(this.ckReverse_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(48, 171);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "Raw Counts";
            this.label5.Click += new System.EventHandler(this.label5_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(278, 171);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(82, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "Output Reading";
            this.label6.Click += new System.EventHandler(this.label6_Click);
            // 
            // ckRaw
            // 
            this.ckRaw.AutoSize = true;
            this.ckRaw.Location = new System.Drawing.Point(378, 166);
            this.ckRaw.Name = "ckRaw";
            this.ckRaw.Size = new System.Drawing.Size(48, 17);
            this.ckRaw.TabIndex = 18;
            this.ckRaw.Text = "Raw";
            this.ckRaw.UseVisualStyleBackColor = true;
            this.ckRaw.CheckedChanged += new System.EventHandler(this.ckRaw_CheckedChanged);
            // 
            // Calib1Range
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(463, 227);
            this.Controls.Add(this.ckRaw);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.ckReverse);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbOutput);
            this.Controls.Add(this.tbRawCounts);
            this.Controls.Add(this.btApply);
            this.Controls.Add(this.cbRun);
            this.Controls.Add(this.btSetMaximum);
            this.Controls.Add(this.btSetDBTop);
            this.Controls.Add(this.btSetMinimum);
            this.Controls.Add(this.tbMaxCounts);
            this.Controls.Add(this.tbDBTopCounts);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbMinCounts);
            this.Name = "Calib1Range";
            this.Text = "Calib1Range";
            this.Shown += new System.EventHandler(this.Calib1Range_Shown);
            this.Activated += new System.EventHandler(this.Calib1Range_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #region State Machine
        /// <summary>
        /// States 0 to 2 do one full read, state 3 waits for Run, and states 4 to 6 do one live
        /// read and then return to 3.
        /// </summary>
        private void PeriodTimer_Tick(object sender, EventArgs e)
        {
            switch (this.localState)
            {//state

                case 0:
                    localState = 1;
                    sdata.userState = 0x21;
                    sdata.c_get_channel = calchan;
                    sdata.trigger = 1;
                    // done is cleared on each request, so a done value left from an earlier
                    // exchange is not taken as this reply.
                    sdata.done = 0;
                    break;

                case 1://wait for trigger
                    {
                        // There is no timeout, so the machine stays in state 1 until done becomes
                        // nonzero.
                        if (sdata.done != 0)
                        {
                            localState = 2;
                            sdata.done = 0;
                        }
                    }
                    break;
                case 2:
                    {
                        // All four count boxes are overwritten with the values read, which
                        // discards any edits typed before the reply.
                        tbRawCounts.Text = sdata.c_raw.ToString();
                        tbDBTopCounts.Text = sdata.c_dbHigh.ToString();
                        tbMinCounts.Text = sdata.c_minimum.ToString();
                        tbMaxCounts.Text = sdata.c_maximum.ToString();

                        tbOutput.Text = sdata.c_scale.ToString();
                        // Each box follows its flag bit, so one ticked before the reply is unticked
                        // when its bit is clear.
                        if ((sdata.c_flags & 1) != 0)
                        {
                            this.ckRaw.Checked = true;
                        }
                        else
                        {
                            this.ckRaw.Checked = false;
                        }
                        if ((sdata.c_flags & 8) != 0)
                        {
                            this.ckReverse.Checked = true;
                        }
                        else
                        {
                            this.ckReverse.Checked = false;
                        }
                      localState=3;
                    }
                    break;
                case 3://waiting for checkbox to set
                    // This is checked on every tick, and the live loop passes back through here
                    // after each read, so unticking Run stops it after the current exchange.
                    if (this.cbRun.Checked)
                    {
                        localState = 4;
                    }
                    break;
                case 4://sending out the command.
                    // This request refreshes only the raw and scaled values; state 6 shows nothing
                    // else.
                    sdata.userState = 0x24;
                    sdata.c_get_channel = calchan;
                    sdata.trigger = 1;
                    sdata.done = 0;
                    localState = 5;
                    
                    break;

                case 5://wait for trigger
                    {
                        if (sdata.done != 0)
                        {
                            localState = 6;
                            sdata.done = 0;
                        }
                    }
                    break;
                case 6:
                    {
                        tbRawCounts.Text = sdata.c_raw.ToString();

                        tbOutput.Text = sdata.c_scale.ToString();
                     }
                    localState = 3;
                    break;

            }//state
        }

        private void btSetMinimum_Click(object sender, EventArgs e)
        {
            // Stops the live loop so the raw count shown stays fixed after it is copied.
            this.cbRun.Checked = false;
            tbMinCounts.Text = this.tbRawCounts.Text;
        }

        private void label5_Click(object sender, EventArgs e)
        {

        }

        private void ckReverse_CheckedChanged(object sender, EventArgs e)
        {
            // Changing a flag box stops the live loop, so readings taken with the old flags stop
            // updating.
            this.cbRun.Checked = false;
        }

        private void label4_Click(object sender, EventArgs e)
        {

        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void btDone_Click(object sender, EventArgs e)
        {

        }

        private void tbOutput_TextChanged(object sender, EventArgs e)
        {

        }

        private void tbRawCounts_TextChanged(object sender, EventArgs e)
        {

        }

        private void cbRun_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sends the boxes, Raw (flag 1) and Reverse (flag 8) as this channel's calibration, with
        /// the dead band bottom as last read.
        /// </summary>
        private void btApply_Click(object sender, EventArgs e)
        {
            this.cbRun.Checked = false;
            int mint, dbt, maxt;
            // If any box is not a valid integer, nothing is stored and no request is posted.
            if (!int.TryParse(tbMinCounts.Text, out mint) || !int.TryParse(tbDBTopCounts.Text, out dbt) || !int.TryParse(tbMaxCounts.Text, out maxt))
            {
                MessageBox.Show("Minimum, Dead Band Top and Maximum Counts must be numbers");
                return;
            }
            sdata.c_minimum = mint;
            sdata.c_dbHigh = dbt;
            sdata.c_maximum = maxt;
            // Only bits 0 and 3 are replaced and the other bits are kept. For example, the default
            // 0x02 with Raw ticked and Reverse unticked gives (0x02 & ~0x09) | 1 = 0x03.
            sdata.c_flags = (sdata.c_flags & ~0x09) | (ckRaw.Checked ? 1 : 0) | (ckReverse.Checked ? 8 : 0);
            // Writes use c_channel, while the read requests in the timer use c_get_channel.
            sdata.c_channel = calchan;
            sdata.userState = 0x22;
            sdata.trigger = 1;
            // The Apply request goes through the same trigger and done fields, but localState is
            // left unchanged.
            sdata.done = 0;
        }

        private void btSetMaximum_Click(object sender, EventArgs e)
        {
            // Stops the live loop, as btSetMinimum_Click does.
            this.cbRun.Checked = false;
            tbMaxCounts.Text = this.tbRawCounts.Text;
        }

        private void btSetDBTop_Click(object sender, EventArgs e)
        {
            this.cbRun.Checked = false;
            tbDBTopCounts.Text = this.tbRawCounts.Text;
        }

        private void label6_Click(object sender, EventArgs e)
        {

        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void tbRawValue_TextChanged(object sender, EventArgs e)
        {

        }

        private void Calib1Range_Activated(object sender, EventArgs e)
        {

        }

        private void Calib1Range_Shown(object sender, EventArgs e)
        {
            // Restarts the machine each time the form is shown, so the current channel is read
            // again.
            this.localState = 0;
        }

        private void ckRaw_CheckedChanged(object sender, EventArgs e)
        {
            // Stops the live loop, as ckReverse_CheckedChanged does.
            this.cbRun.Checked = false;
        }

        #endregion
    }
}
