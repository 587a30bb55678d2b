using System;
using System.Reflection;

namespace Examples
{
    /// <summary>
    /// One short example per library that no program of the repository calls:
    /// Examples.exe &lt;part&gt; &lt;args&gt; runs the static Run(string[]) of class Example&lt;part&gt;.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Type example = args.Length > 0 ? Type.GetType("Examples.Example" + args[0]) : null;
            if (example == null)
            {
                Console.Error.WriteLine("usage: Examples.exe <part> <args>   (see README.md)");
                return 1;
            }
            string[] rest = new string[args.Length - 1];
            Array.Copy(args, 1, rest, 0, rest.Length);
            try
            {
                example.GetMethod("Run", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { rest });
                return 0;
            }
            catch (TargetInvocationException ex)
            {
                Console.Error.WriteLine(ex.InnerException.GetType().Name + ": " + ex.InnerException.Message);
                return 2;
            }
        }
    }
}
