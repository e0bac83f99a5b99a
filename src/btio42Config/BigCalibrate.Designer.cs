namespace btio42Config
{
    partial class BigCalibrate
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PeriodTimer = new System.Windows.Forms.Timer(this.components);
            this.tbAna1 = new System.Windows.Forms.TextBox();
            this.tbAna2 = new System.Windows.Forms.TextBox();
            this.tbAna3 = new System.Windows.Forms.TextBox();
            this.tbAna4 = new System.Windows.Forms.TextBox();
            this.tbAna5 = new System.Windows.Forms.TextBox();
            this.tbAna6 = new System.Windows.Forms.TextBox();
            this.tbAna7 = new System.Windows.Forms.TextBox();
            this.tbAna8 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.bt1Range1 = new System.Windows.Forms.Button();
            this.btCZero1 = new System.Windows.Forms.Button();
            this.btCZero2 = new System.Windows.Forms.Button();
            this.bt1Range2 = new System.Windows.Forms.Button();
            this.btCZero3 = new System.Windows.Forms.Button();
            this.bt1Range3 = new System.Windows.Forms.Button();
            this.btCZero4 = new System.Windows.Forms.Button();
            this.bt1Range4 = new System.Windows.Forms.Button();
            this.btCZero5 = new System.Windows.Forms.Button();
            this.bt1Range5 = new System.Windows.Forms.Button();
            this.btCZero6 = new System.Windows.Forms.Button();
            this.bt1Range6 = new System.Windows.Forms.Button();
            this.btCZero7 = new System.Windows.Forms.Button();
            this.bt1Range7 = new System.Windows.Forms.Button();
            this.btCZero8 = new System.Windows.Forms.Button();
            this.bt1Range8 = new System.Windows.Forms.Button();
            this.cbBigRun = new System.Windows.Forms.CheckBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.BT_APPLY = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.tbBlight = new System.Windows.Forms.TextBox();
            this.BT_GET_PARAMS = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbScanMode = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbFirmwareVersion = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PeriodTimer
            // 
            this.PeriodTimer.Enabled = true;
            this.PeriodTimer.Interval = 6;
            this.PeriodTimer.Tick += new System.EventHandler(this.PeriodTimer_Tick);
            // 
            // tbAna1
            // 
            this.tbAna1.Location = new System.Drawing.Point(35, 32);
            this.tbAna1.Name = "tbAna1";
            this.tbAna1.Size = new System.Drawing.Size(69, 20);
            this.tbAna1.TabIndex = 0;
            // 
            // tbAna2
            // 
            this.tbAna2.Location = new System.Drawing.Point(110, 32);
            this.tbAna2.Name = "tbAna2";
            this.tbAna2.Size = new System.Drawing.Size(69, 20);
            this.tbAna2.TabIndex = 1;
            // 
            // tbAna3
            // 
            this.tbAna3.Location = new System.Drawing.Point(183, 32);
            this.tbAna3.Name = "tbAna3";
            this.tbAna3.Size = new System.Drawing.Size(69, 20);
            this.tbAna3.TabIndex = 2;
            // 
            // tbAna4
            // 
            this.tbAna4.Location = new System.Drawing.Point(258, 32);
            this.tbAna4.Name = "tbAna4";
            this.tbAna4.Size = new System.Drawing.Size(69, 20);
            this.tbAna4.TabIndex = 3;
            // 
            // tbAna5
            // 
            this.tbAna5.Location = new System.Drawing.Point(333, 32);
            this.tbAna5.Name = "tbAna5";
            this.tbAna5.Size = new System.Drawing.Size(69, 20);
            this.tbAna5.TabIndex = 4;
            // 
            // tbAna6
            // 
            this.tbAna6.Location = new System.Drawing.Point(408, 32);
            this.tbAna6.Name = "tbAna6";
            this.tbAna6.Size = new System.Drawing.Size(69, 20);
            this.tbAna6.TabIndex = 5;
            // 
            // tbAna7
            // 
            this.tbAna7.Location = new System.Drawing.Point(483, 32);
            this.tbAna7.Name = "tbAna7";
            this.tbAna7.Size = new System.Drawing.Size(69, 20);
            this.tbAna7.TabIndex = 6;
            // 
            // tbAna8
            // 
            this.tbAna8.Location = new System.Drawing.Point(558, 32);
            this.tbAna8.Name = "tbAna8";
            this.tbAna8.Size = new System.Drawing.Size(69, 20);
            this.tbAna8.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(52, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Ana 1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(127, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Ana 2";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(197, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Ana 3";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(275, 14);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Ana 4";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(347, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Ana 5";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(422, 14);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Ana 6";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(497, 14);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(35, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "Ana 7";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(573, 15);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "Ana 8";
            // 
            // bt1Range1
            // 
            this.bt1Range1.Location = new System.Drawing.Point(35, 59);
            this.bt1Range1.Name = "bt1Range1";
            this.bt1Range1.Size = new System.Drawing.Size(69, 23);
            this.bt1Range1.TabIndex = 16;
            this.bt1Range1.Text = "1-range";
            this.bt1Range1.UseVisualStyleBackColor = true;
            this.bt1Range1.Click += new System.EventHandler(this.bt1Range1_Click);
            // 
            // btCZero1
            // 
            this.btCZero1.Location = new System.Drawing.Point(35, 89);
            this.btCZero1.Name = "btCZero1";
            this.btCZero1.Size = new System.Drawing.Size(69, 23);
            this.btCZero1.TabIndex = 17;
            this.btCZero1.Text = "C-Zero";
            this.btCZero1.UseVisualStyleBackColor = true;
            this.btCZero1.Click += new System.EventHandler(this.btCZero1_Click);
            // 
            // btCZero2
            // 
            this.btCZero2.Location = new System.Drawing.Point(110, 89);
            this.btCZero2.Name = "btCZero2";
            this.btCZero2.Size = new System.Drawing.Size(69, 23);
            this.btCZero2.TabIndex = 19;
            this.btCZero2.Text = "C-Zero";
            this.btCZero2.UseVisualStyleBackColor = true;
            this.btCZero2.Click += new System.EventHandler(this.btCZero2_Click);
            // 
            // bt1Range2
            // 
            this.bt1Range2.Location = new System.Drawing.Point(110, 59);
            this.bt1Range2.Name = "bt1Range2";
            this.bt1Range2.Size = new System.Drawing.Size(69, 23);
            this.bt1Range2.TabIndex = 18;
            this.bt1Range2.Text = "1-range";
            this.bt1Range2.UseVisualStyleBackColor = true;
            this.bt1Range2.Click += new System.EventHandler(this.bt1Range2_Click);
            // 
            // btCZero3
            // 
            this.btCZero3.Location = new System.Drawing.Point(185, 89);
            this.btCZero3.Name = "btCZero3";
            this.btCZero3.Size = new System.Drawing.Size(69, 23);
            this.btCZero3.TabIndex = 21;
            this.btCZero3.Text = "C=Zero";
            this.btCZero3.UseVisualStyleBackColor = true;
            this.btCZero3.Click += new System.EventHandler(this.btCZero3_Click);
            // 
            // bt1Range3
            // 
            this.bt1Range3.Location = new System.Drawing.Point(185, 59);
            this.bt1Range3.Name = "bt1Range3";
            this.bt1Range3.Size = new System.Drawing.Size(69, 23);
            this.bt1Range3.TabIndex = 20;
            this.bt1Range3.Text = "1-range";
            this.bt1Range3.UseVisualStyleBackColor = true;
            this.bt1Range3.Click += new System.EventHandler(this.bt1Range3_Click);
            // 
            // btCZero4
            // 
            this.btCZero4.Location = new System.Drawing.Point(258, 89);
            this.btCZero4.Name = "btCZero4";
            this.btCZero4.Size = new System.Drawing.Size(69, 23);
            this.btCZero4.TabIndex = 23;
            this.btCZero4.Text = "C-Zero";
            this.btCZero4.UseVisualStyleBackColor = true;
            this.btCZero4.Click += new System.EventHandler(this.btCZero4_Click);
            // 
            // bt1Range4
            // 
            this.bt1Range4.Location = new System.Drawing.Point(258, 59);
            this.bt1Range4.Name = "bt1Range4";
            this.bt1Range4.Size = new System.Drawing.Size(69, 23);
            this.bt1Range4.TabIndex = 22;
            this.bt1Range4.Text = "1-range";
            this.bt1Range4.UseVisualStyleBackColor = true;
            this.bt1Range4.Click += new System.EventHandler(this.bt1Range4_Click);
            // 
            // btCZero5
            // 
            this.btCZero5.Location = new System.Drawing.Point(333, 89);
            this.btCZero5.Name = "btCZero5";
            this.btCZero5.Size = new System.Drawing.Size(69, 23);
            this.btCZero5.TabIndex = 25;
            this.btCZero5.Text = "C-Zero";
            this.btCZero5.UseVisualStyleBackColor = true;
            this.btCZero5.Click += new System.EventHandler(this.btCZero5_Click);
            // 
            // bt1Range5
            // 
            this.bt1Range5.Location = new System.Drawing.Point(333, 59);
            this.bt1Range5.Name = "bt1Range5";
            this.bt1Range5.Size = new System.Drawing.Size(69, 23);
            this.bt1Range5.TabIndex = 24;
            this.bt1Range5.Text = "1-range";
            this.bt1Range5.UseVisualStyleBackColor = true;
            this.bt1Range5.Click += new System.EventHandler(this.bt1Range5_Click);
            // 
            // btCZero6
            // 
            this.btCZero6.Location = new System.Drawing.Point(408, 89);
            this.btCZero6.Name = "btCZero6";
            this.btCZero6.Size = new System.Drawing.Size(69, 23);
            this.btCZero6.TabIndex = 27;
            this.btCZero6.Text = "C-Zero";
            this.btCZero6.UseVisualStyleBackColor = true;
            this.btCZero6.Click += new System.EventHandler(this.btCZero6_Click);
            // 
            // bt1Range6
            // 
            this.bt1Range6.Location = new System.Drawing.Point(408, 59);
            this.bt1Range6.Name = "bt1Range6";
            this.bt1Range6.Size = new System.Drawing.Size(69, 23);
            this.bt1Range6.TabIndex = 26;
            this.bt1Range6.Text = "1-range";
            this.bt1Range6.UseVisualStyleBackColor = true;
            this.bt1Range6.Click += new System.EventHandler(this.bt1Range6_Click);
            // 
            // btCZero7
            // 
            this.btCZero7.Location = new System.Drawing.Point(483, 89);
            this.btCZero7.Name = "btCZero7";
            this.btCZero7.Size = new System.Drawing.Size(69, 23);
            this.btCZero7.TabIndex = 29;
            this.btCZero7.Text = "C-Zero";
            this.btCZero7.UseVisualStyleBackColor = true;
            this.btCZero7.Click += new System.EventHandler(this.btCZero7_Click);
            // 
            // bt1Range7
            // 
            this.bt1Range7.Location = new System.Drawing.Point(483, 59);
            this.bt1Range7.Name = "bt1Range7";
            this.bt1Range7.Size = new System.Drawing.Size(69, 23);
            this.bt1Range7.TabIndex = 28;
            this.bt1Range7.Text = "1-range";
            this.bt1Range7.UseVisualStyleBackColor = true;
            this.bt1Range7.Click += new System.EventHandler(this.bt1Range7_Click);
            // 
            // btCZero8
            // 
            this.btCZero8.Location = new System.Drawing.Point(558, 89);
            this.btCZero8.Name = "btCZero8";
            this.btCZero8.Size = new System.Drawing.Size(69, 23);
            this.btCZero8.TabIndex = 31;
            this.btCZero8.Text = "C-Zero";
            this.btCZero8.UseVisualStyleBackColor = true;
            this.btCZero8.Click += new System.EventHandler(this.btCZero8_Click);
            // 
            // bt1Range8
            // 
            this.bt1Range8.Location = new System.Drawing.Point(558, 59);
            this.bt1Range8.Name = "bt1Range8";
            this.bt1Range8.Size = new System.Drawing.Size(69, 23);
            this.bt1Range8.TabIndex = 30;
            this.bt1Range8.Text = "1-range";
            this.bt1Range8.UseVisualStyleBackColor = true;
            this.bt1Range8.Click += new System.EventHandler(this.bt1Range8_Click);
            // 
            // cbBigRun
            // 
            this.cbBigRun.AutoSize = true;
            this.cbBigRun.Location = new System.Drawing.Point(308, 129);
            this.cbBigRun.Name = "cbBigRun";
            this.cbBigRun.Size = new System.Drawing.Size(46, 17);
            this.cbBigRun.TabIndex = 32;
            this.cbBigRun.Text = "Run";
            this.cbBigRun.UseVisualStyleBackColor = true;
            this.cbBigRun.CheckedChanged += new System.EventHandler(this.cbBigRun_CheckedChanged);
            // 
            // BT_APPLY
            // 
            this.BT_APPLY.Location = new System.Drawing.Point(432, 26);
            this.BT_APPLY.Name = "BT_APPLY";
            this.BT_APPLY.Size = new System.Drawing.Size(113, 23);
            this.BT_APPLY.TabIndex = 33;
            this.BT_APPLY.Text = "Apply Parameter";
            this.BT_APPLY.UseVisualStyleBackColor = true;
            this.BT_APPLY.Click += new System.EventHandler(this.BT_APPLY_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(259, 168);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(129, 13);
            this.label9.TabIndex = 34;
            this.label9.Text = "Backlight Brilliance 0..100";
            // 
            // tbBlight
            // 
            this.tbBlight.Location = new System.Drawing.Point(267, 184);
            this.tbBlight.Name = "tbBlight";
            this.tbBlight.Size = new System.Drawing.Size(100, 20);
            this.tbBlight.TabIndex = 35;
            // 
            // BT_GET_PARAMS
            // 
            this.BT_GET_PARAMS.Location = new System.Drawing.Point(77, 181);
            this.BT_GET_PARAMS.Name = "BT_GET_PARAMS";
            this.BT_GET_PARAMS.Size = new System.Drawing.Size(108, 23);
            this.BT_GET_PARAMS.TabIndex = 36;
            this.BT_GET_PARAMS.Text = "Get Parameter";
            this.BT_GET_PARAMS.UseVisualStyleBackColor = true;
            this.BT_GET_PARAMS.Click += new System.EventHandler(this.BT_GET_PARAMS_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbScanMode);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.tbFirmwareVersion);
            this.groupBox1.Controls.Add(this.BT_APPLY);
            this.groupBox1.Location = new System.Drawing.Point(35, 155);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(592, 117);
            this.groupBox1.TabIndex = 37;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Parameters";
            // 
            // cbScanMode
            // 
            this.cbScanMode.AutoSize = true;
            this.cbScanMode.Location = new System.Drawing.Point(243, 88);
            this.cbScanMode.Name = "cbScanMode";
            this.cbScanMode.Size = new System.Drawing.Size(81, 17);
            this.cbScanMode.TabIndex = 36;
            this.cbScanMode.Text = "Scan Mode";
            this.cbScanMode.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(162, 59);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(67, 13);
            this.label10.TabIndex = 35;
            this.label10.Text = "F/W Version";
            // 
            // tbFirmwareVersion
            // 
            this.tbFirmwareVersion.Location = new System.Drawing.Point(232, 56);
            this.tbFirmwareVersion.Name = "tbFirmwareVersion";
            this.tbFirmwareVersion.Size = new System.Drawing.Size(100, 20);
            this.tbFirmwareVersion.TabIndex = 34;
            // 
            // BigCalibrate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(658, 310);
            this.Controls.Add(this.BT_GET_PARAMS);
            this.Controls.Add(this.tbBlight);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.cbBigRun);
            this.Controls.Add(this.btCZero8);
            this.Controls.Add(this.bt1Range8);
            this.Controls.Add(this.btCZero7);
            this.Controls.Add(this.bt1Range7);
            this.Controls.Add(this.btCZero6);
            this.Controls.Add(this.bt1Range6);
            this.Controls.Add(this.btCZero5);
            this.Controls.Add(this.bt1Range5);
            this.Controls.Add(this.btCZero4);
            this.Controls.Add(this.bt1Range4);
            this.Controls.Add(this.btCZero3);
            this.Controls.Add(this.bt1Range3);
            this.Controls.Add(this.btCZero2);
            this.Controls.Add(this.bt1Range2);
            this.Controls.Add(this.btCZero1);
            this.Controls.Add(this.bt1Range1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbAna8);
            this.Controls.Add(this.tbAna7);
            this.Controls.Add(this.tbAna6);
            this.Controls.Add(this.tbAna5);
            this.Controls.Add(this.tbAna4);
            this.Controls.Add(this.tbAna3);
            this.Controls.Add(this.tbAna2);
            this.Controls.Add(this.tbAna1);
            this.Controls.Add(this.groupBox1);
            this.Name = "BigCalibrate";
            this.Text = "BigCalibrate";
            this.Deactivate += new System.EventHandler(this.BigCalibrate_Deactivate);
            this.Load += new System.EventHandler(this.BigCalibrate_Load_1);
            this.Shown += new System.EventHandler(this.BigCalibrate_Shown);
            this.Activated += new System.EventHandler(this.BigCalibrate_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BigCalibrate_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Timer PeriodTimer;
        private System.Windows.Forms.TextBox tbAna1;
        private System.Windows.Forms.TextBox tbAna2;
        private System.Windows.Forms.TextBox tbAna3;
        private System.Windows.Forms.TextBox tbAna4;
        private System.Windows.Forms.TextBox tbAna5;
        private System.Windows.Forms.TextBox tbAna6;
        private System.Windows.Forms.TextBox tbAna7;
        private System.Windows.Forms.TextBox tbAna8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button bt1Range1;
        private System.Windows.Forms.Button btCZero1;
        private System.Windows.Forms.Button btCZero2;
        private System.Windows.Forms.Button bt1Range2;
        private System.Windows.Forms.Button btCZero3;
        private System.Windows.Forms.Button bt1Range3;
        private System.Windows.Forms.Button btCZero4;
        private System.Windows.Forms.Button bt1Range4;
        private System.Windows.Forms.Button btCZero5;
        private System.Windows.Forms.Button bt1Range5;
        private System.Windows.Forms.Button btCZero6;
        private System.Windows.Forms.Button bt1Range6;
        private System.Windows.Forms.Button btCZero7;
        private System.Windows.Forms.Button bt1Range7;
        private System.Windows.Forms.Button btCZero8;
        private System.Windows.Forms.Button bt1Range8;
        private System.Windows.Forms.CheckBox cbBigRun;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button BT_APPLY;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbBlight;
        private System.Windows.Forms.Button BT_GET_PARAMS;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbFirmwareVersion;
        private System.Windows.Forms.CheckBox cbScanMode;
    }
}
