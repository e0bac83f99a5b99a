using System;
using System.Windows.Forms;

namespace btio42Config
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
