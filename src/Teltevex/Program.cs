using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using Teltevex.Properties;
using System.Reflection;

namespace Teltevex
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.ForegroundColor = ConsoleColor.Green;
            Console.WriteLine(Resources.welcomeText);
            Version version = Assembly.GetAssembly(typeof(Program)).GetName().Version;
            Console.WriteLine("          версия {0}", version.ToString(2));
            Console.ResetColor();

            // With fewer than three arguments, help is printed and the program waits for input
            // before exiting.
            if (args.Length < 3)
            {
                Console.WriteLine();
                PrintHelp();
                Console.Read();
                return;
            }

            var firstInput = args[0];
            var secondInput = args[1];
            var output = args[2];
            // Each extra argument must be three hex numbers joined by '-'. For example, "FF-310-1"
            // writes 255 as one byte at 0x310. A malformed argument throws here, before any file
            // is opened.
            var pairs = args
              .Skip(3)
              .Select((a) => a.Split('-'))
              .Select((parts) => new { value = int.Parse(parts[0], NumberStyles.HexNumber),
                                       destination = int.Parse(parts[1], NumberStyles.HexNumber),
                                       size = int.Parse(parts[2], NumberStyles.HexNumber) })
              .ToList();

            Console.WriteLine();
            Console.Write("Входной файл:  ");
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine(firstInput);
            Console.ResetColor();
            Console.Write("Файл заплатки: ");
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine(secondInput);
            Console.ResetColor();
            Console.Write("Выходной файл: ");
            Console.ForegroundColor = ConsoleColor.Cyan;
            Console.WriteLine(output);
            Console.ResetColor();
            Console.WriteLine("Помимо заплатки, будут записаны:");
            var entries = new[] { new { val = "размер патча", addr = 0x204 } }
                        .Concat(pairs
                        .Select((v) => new { val = v.value.ToString("X" + v.size), addr = v.destination }));
            foreach (var entry in entries)
            {
                Console.Write(" - ");
                Console.ForegroundColor = ConsoleColor.Green;
                Console.Write(entry.val);
                Console.ResetColor();
                Console.Write(" по адресу ");
                Console.ForegroundColor = ConsoleColor.Cyan;
                Console.Write(entry.addr.ToString("X4"));
                Console.ResetColor();
                Console.WriteLine();
            }

            //информационный бесполезняк закончился
            using (var firstInputStream = new FileStream(firstInput, FileMode.Open))
            using (var secondInputStream = new FileStream(secondInput, FileMode.Open))
            using (var outputStream = new FileStream(output, FileMode.Create))
            {
                firstInputStream.CopyTo(outputStream);
                // If the input is shorter than 0x300, seeking past the end and writing extends the
                // file and leaves a gap before the patch.
                outputStream.Seek(0x300, SeekOrigin.Begin);
                secondInputStream.CopyTo(outputStream);
                outputStream.Seek(0x204, SeekOrigin.Begin);
                var writer = new BinaryWriter(outputStream);
                // Length is a long, so BinaryWriter writes 8 bytes at 0x204 to 0x20B. CopyTo moved
                // the position but did not change Length.
                writer.Write(secondInputStream.Length);
                foreach (var pair in pairs)
                {
                    // Pairs are written last, so they overwrite any patch or size bytes at the
                    // same addresses.
                    writer.Seek(pair.destination, SeekOrigin.Begin);
                    // Only the first pair.size bytes of the int are kept, so the least significant
                    // bytes are written on little-endian machines. For example, 0x1234 with size 2
                    // gives bytes 34 12, and any size above 4 still writes only 4 bytes.
                    writer.Write(BitConverter.GetBytes(pair.value)
                        .Take(pair.size)
                        .ToArray());
                }
            }

            Console.ReadKey();
        }

        private static void PrintHelp()
        {
            Console.WriteLine("Программу следует запускать с аргументами командной строки:");
            Console.WriteLine(" 1) Входной файл");
            Console.WriteLine(" 2) Файл с заплаткой");
            Console.WriteLine(" 3) Выходной файл");
            Console.WriteLine(" 4) Любое количество значений в формате:");
            Console.WriteLine("     {значение}-{адрес}-{размер_значения}");
            Console.WriteLine("     где {значение} - число длинною {размер_значения} байт,");
            Console.WriteLine("     которое будет помещено по адресу {адрес}");
            Console.WriteLine("     Всё в HEX");
        }
    }
}
