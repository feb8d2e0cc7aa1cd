/*
 * Starts the configuration tool by running FormMain's window on the main thread.
 */
using System;
using System.Windows.Forms;

namespace MelteMex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new FormMain());
        }
    }
}
