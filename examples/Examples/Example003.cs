using System;
using System.Collections.Generic;
using System.IO;
using UtilsExtensions;

namespace Examples
{
    /// <summary>
    /// 003: "unzip &lt;zip&gt; &lt;target&gt; [file ...]" extracts all files or the named ones;
    /// "rest &lt;uri&gt; &lt;method&gt; [text]" calls a JSON REST service with the text as a JSON string; "case &lt;text&gt;" changes the first letter.
    /// </summary>
    public static class Example003
    {
        public static void Run(string[] args)
        {
            switch (args[0])
            {
                case "unzip":
                    if (args.Length > 3)
                        ZipExtensions.ExtractFilesFromZip(args[1], args[2], "", new List<string>(args).GetRange(3, args.Length - 3), null, true);
                    else
                        ZipExtensions.ExtractAllFilesFromZip(args[1], args[2], null, true);
                    foreach (string file in Directory.GetFiles(args[2], "*", SearchOption.AllDirectories))
                        Console.WriteLine(file);
                    break;
                case "rest":
                    Console.WriteLine(args.Length > 3 ? ServiceRestExtensions.ConsumeServiceJason(args[1], args[2], args[3])
                                                      : ServiceRestExtensions.ConsumeServiceJason(args[1], args[2]));
                    break;
                case "case":
                    Console.WriteLine(args[1].ToTitleCase() + " " + args[1].ToLowerCase());
                    Console.WriteLine(new List<string> { args[1].ToTitleCase(), args[1].ToLowerCase() }.ToJson());
                    break;
            }
        }
    }
}
