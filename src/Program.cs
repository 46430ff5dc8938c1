using System;
using System.Windows.Forms;

namespace MeldeNix
{
    static class Program
    {
        /// <summary>
        /// The program opens on the study view; closing a study view ends it.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new Form3());
        }
    }
}
