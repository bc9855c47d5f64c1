using System;
using System.Collections;
using System.Linq;

namespace GalleRen.Example
{
    /// <summary>
    /// Plays the late-bound scripting caller: the first argument is a ChipInfo XML path, the rest
    /// are chip names to look up through IXMLFileLoad.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: GalleRen.Example <ChipInfo.xml> <chip name>...");
                return 1;
            }

            IXMLFileLoad loader = new XMLFileLoad();
            for (int i = 1; i < args.Length; i++)
            {
                // num counts from 0, so only the first call loads the file.
                ITorlariaXml chip = loader.GetNodeValues(args[i], i - 1, args[0]);
                if (chip == null)
                {
                    Console.WriteLine(args[i] + ": not in " + args[0]);
                    continue;
                }

                Console.WriteLine(args[i] + ":");
                foreach (var property in typeof(ITorlariaXml).GetProperties())
                {
                    object value = property.GetValue(chip);
                    if (value is IEnumerable list && !(value is string))
                        value = string.Join(",", list.Cast<object>());
                    Console.WriteLine("  " + property.Name + " = " + (value ?? "null"));
                }
            }
            return 0;
        }
    }
}
