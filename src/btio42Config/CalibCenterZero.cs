using System.Windows.Forms;

namespace btio42Config
{
    public class CalibCenterZero : Form
    {
        public void SetChannel(int chan)
        {
        }
    }
}
