using System;
using System.Windows.Forms;

namespace ReportFromViewer
{
    static class Program
    {
        /// <summary>
        /// With arguments, opens the reader through Viewer_Exec, the arguments in the order of its
        /// parameters (mono is "1" for single-user mode, as in the form; missing trailing ones are
        /// empty); without arguments, shows the launcher form.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Application.Run(new BrowserWindow());
                return;
            }
            Array.Resize(ref args, 13);
            new BrowserWindow().Viewer_Exec(args[0].Trim() == "1", args[1], args[2], args[3], args[4], args[5], args[6],
                args[7], args[8], args[9], args[10], args[11], args[12]);
        }
    }
}
