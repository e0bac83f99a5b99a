/*
 * Shows eight analog readings from a shared StickData object and sends requests to it by setting a
 * request code in userState and raising trigger. PeriodTimer ticks every 6 ms. While running is
 * nonzero, each tick copies wAnalog1..8 into the text boxes and raises request 31 again. Ticking
 * Run starts this polling. Leaving or closing the window, opening a calibration dialog, or either
 * parameter button stops it. When updateParams is set, the tick fills the backlight, firmware and
 * scan-mode controls once and clears the flag. Apply writes the edited values back and raises
 * request 41.
 */
using System;
using System.Windows.Forms;

namespace btio42Config
{
    public partial class BigCalibrate : Form
    {
        /// <summary>
        /// Static, so every BigCalibrate instance shares one polling switch; nonzero means polling.
        /// </summary>
        static int running = 0;

        StickData sdata;

        public BigCalibrate()
        {
            
            InitializeComponent();
            sdata = StickData.Get();
            // Resets appFlags on every construction, so scan mode reads as off until parameters
            // arrive.
            sdata.appFlags = 0;
        }
        private void PeriodTimer_Tick(object sender, EventArgs e)
        {
            if (running != 0)
            {
                tbAna1.Text = sdata.wAnalog1.ToString();
                tbAna2.Text = sdata.wAnalog2.ToString();
                tbAna3.Text = sdata.wAnalog3.ToString();
                tbAna4.Text = sdata.wAnalog4.ToString();
                tbAna5.Text = sdata.wAnalog5.ToString();
                tbAna6.Text = sdata.wAnalog6.ToString();
                tbAna7.Text = sdata.wAnalog7.ToString();
                tbAna8.Text = sdata.wAnalog8.ToString();

                if (running != 0)
                {
                    // Request 31 is raised again on each tick while polling, not just once when
                    // Run is ticked.
                    sdata.userState = 31;
                    sdata.trigger = 1;
                }
            }
            if (sdata.updateParams != 0)
            {
                this.tbBlight.Text = sdata.blightVal.ToString();

                // The firmware number is appended to the text "2.0", so a value of 5 displays as
                // "2.05".
                this.tbFirmwareVersion.Text = "2.0" + sdata.firmwareVersion.ToString();

                // Only bit 0x01 of appFlags drives the Scan Mode checkbox.
                if ( (sdata.appFlags & 0x01) != 0)
                {
                    cbScanMode.Checked = true;
                }
                else
                {
                    cbScanMode.Checked = false;
                }

                // Clearing the flag fills the controls once per update, so later ticks don't
                // overwrite the user's edits.
                sdata.updateParams = 0;


            }
        }

        /// <summary>
        /// Setting Checked from code, as the other handlers do, also fires this handler, so
        /// unticking Run anywhere stops polling.
        /// </summary>
        private void cbBigRun_CheckedChanged(object sender, EventArgs e)
        {
            if (cbBigRun.Checked == true)
            {
                running = 1;

                sdata.userState = 31;
                sdata.trigger = 1;
            }
            else
            {
                running = 0;
            }
        }
        /// <summary>
        /// Unticking Run first keeps the poll request from overwriting userState while the dialog
        /// works. The dialog opens modeless with this form as owner. Channels are zero-based, so
        /// buttons 1..8 pass 0..7.
        /// </summary>
        public void Call1Range(int chan)
        {
            cbBigRun.Checked = false;
            Calib1Range dlg = new Calib1Range();
            dlg.SetChannel(chan);
            dlg.Show(this);
           
        }

        /// <summary>
        /// Same sequence as Call1Range, but opens the center-zero dialog.
        /// </summary>
        public void CallCentZero(int chan)
        {
            cbBigRun.Checked = false;
            CalibCenterZero dlg = new CalibCenterZero();
            dlg.SetChannel(chan);
            dlg.Show(this);
        }

        private void bt1Range1_Click(object sender, EventArgs e)
        {
            this.Call1Range( 0 );
        }

        private void bt1Range2_Click(object sender, EventArgs e)
        {
            this.Call1Range(1);
        }

        private void bt1Range3_Click(object sender, EventArgs e)
        {
            this.Call1Range(2);
        }

        private void bt1Range4_Click(object sender, EventArgs e)
        {
            this.Call1Range(3);
        }

        private void bt1Range5_Click(object sender, EventArgs e)
        {
            this.Call1Range(4);
        }

        private void bt1Range6_Click(object sender, EventArgs e)
        {
            this.Call1Range(5);
        }

        private void bt1Range7_Click(object sender, EventArgs e)
        {
            this.Call1Range(6);
        }

        private void bt1Range8_Click(object sender, EventArgs e)
        {
            this.Call1Range(7);
        }

        private void btCZero1_Click(object sender, EventArgs e)
        {
            CallCentZero(0);
        }

        private void btCZero2_Click(object sender, EventArgs e)
        {
            CallCentZero(1);
        }

        private void btCZero3_Click(object sender, EventArgs e)
        {
            CallCentZero(2);
        }

        private void btCZero4_Click(object sender, EventArgs e)
        {
            CallCentZero(3);
        }

        private void btCZero5_Click(object sender, EventArgs e)
        {
            CallCentZero(4);
        }

        private void btCZero6_Click(object sender, EventArgs e)
        {
            CallCentZero(5);
        }

        private void btCZero7_Click(object sender, EventArgs e)
        {
            CallCentZero(6);
        }

        private void btCZero8_Click(object sender, EventArgs e)
        {
            CallCentZero(7);
        }



        private void BigCalibrate_Load(object sender, EventArgs e)
        {

        }

        private void BigCalibrate_Load_1(object sender, EventArgs e)
        {

        }

        private void BigCalibrate_Shown(object sender, EventArgs e)
        {
            
        }

        private void BigCalibrate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the shared polling switch so polling doesn't continue after the window closes.
            running = 0;
            
        }

        private void BigCalibrate_Activated(object sender, EventArgs e)
        {
            // FormsState is 1 only while this window is active. Polling, stopped when the window
            // was left, starts again if Run is still ticked.
            sdata.FormsState = 1;
            if (cbBigRun.Checked)
                running = 1;
            
        }

        private void BigCalibrate_Deactivate(object sender, EventArgs e)
        {
            
            // Run stays ticked, so Activated can resume polling when the window returns.
            running = 0;
            
            sdata.FormsState = 0;
            
        }

        private void BT_GET_PARAMS_Click(object sender, EventArgs e)
        {
            // Unticking Run first matters because a running tick would replace request 40 with 31
            // on its next pass.
            cbBigRun.Checked = false;
            sdata.userState = 40;
            sdata.trigger = 1;
            sdata.done = 0;
        }

        private void BT_APPLY_Click(object sender, EventArgs e)
        {
            // Polling stops first, as for Get Parameter.
            cbBigRun.Checked = false;
            int blight;
            // Text that isn't an integer, such as "" or "abc", shows the message and returns
            // before any field changes.
            if (!int.TryParse(tbBlight.Text, out blight))
            {
                MessageBox.Show("Backlight Brilliance must be a number 0..100");
                return;
            }
            sdata.blightVal = blight;
            // Only bit 0x01 is set or cleared. The other appFlags bits are kept.
            if (cbScanMode.Checked)
                sdata.appFlags |= 0x01;
            else
                sdata.appFlags &= ~0x01;
            // Request 41 is raised only after blightVal and appFlags hold the new values.
            sdata.userState = 41;
            sdata.trigger = 1;
            sdata.done = 0;
        }

   

    }
}
