// Stand-in for GaldelioUpgradeTool.exe, the feature-update tool, another program of the product that
// is not in this project: it records the arguments it was started with, one a line, in
// %tmp%\GaldelioUpgradeTool.args, and ends.
using System;
using System.IO;

namespace GaldelioUpgradeTool
{
    class Program
    {
        static void Main(string[] args)
        {
            File.WriteAllLines(Path.Combine(Environment.GetEnvironmentVariable("tmp"), "GaldelioUpgradeTool.args"), args);
        }
    }
}
