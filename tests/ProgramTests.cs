using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Teltevex.Tests
{
    // Программа запускается так же, как её запускает пользователь: в терминале, который даёт
    // script, потому что Console.ReadKey не работает с перенаправленным вводом.
    public class ProgramTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("teltevex").FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private (int exitCode, string output) Run(params string[] args)
        {
            var program = Path.Combine(AppContext.BaseDirectory, "Teltevex.dll");
            var command = $"dotnet '{program}' {string.Join(" ", args)}";
            var start = new ProcessStartInfo("script", new[] { "-qec", command, "/dev/null" })
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (var process = Process.Start(start))
            {
                process.StandardInput.Write("\n");
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }

        private byte[] Write(string name, int length)
        {
            var bytes = new byte[length];
            new Random(length).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(folder, name), bytes);
            return bytes;
        }

        private byte[] Read(string name)
        {
            return File.ReadAllBytes(Path.Combine(folder, name));
        }

        [Fact]
        public void WithoutArgumentsPrintsHelp()
        {
            var (exitCode, output) = Run();

            Assert.Equal(0, exitCode);
            Assert.Contains("версия 1.2", output);
            Assert.Contains("{значение}-{адрес}-{размер_значения}", output);
        }

        [Fact]
        public void PatchesInputIntoOutput()
        {
            var input = Write("in.bin", 0x400);
            var patch = Write("patch.bin", 0x20);

            var (exitCode, output) = Run("in.bin", "patch.bin", "out.bin", "1234-310-2", "ABCDEF-3F0-3");

            var expected = input.ToArray();
            patch.CopyTo(expected, 0x300);
            new byte[] { 0x20, 0, 0, 0, 0, 0, 0, 0 }.CopyTo(expected, 0x204);
            new byte[] { 0x34, 0x12 }.CopyTo(expected, 0x310);
            new byte[] { 0xEF, 0xCD, 0xAB }.CopyTo(expected, 0x3F0);
            Assert.Equal(0, exitCode);
            Assert.Equal(expected, Read("out.bin"));
            foreach (var address in new[] { "0204", "0310", "03F0" })
            {
                Assert.Contains(address, output);
            }
        }

        [Fact]
        public void ShortInputIsFilledWithZerosAndValuesOverwriteThePatch()
        {
            var input = Write("in.bin", 0x100);
            var patch = Write("patch.bin", 4);

            var (exitCode, _) = Run("in.bin", "patch.bin", "out.bin", "FF-301-1");

            var expected = new byte[0x304];
            input.CopyTo(expected, 0);
            expected[0x204] = 4;
            patch.CopyTo(expected, 0x300);
            expected[0x301] = 0xFF;
            Assert.Equal(0, exitCode);
            Assert.Equal(expected, Read("out.bin"));
        }

        [Fact]
        public void MalformedValueFailsBeforeOutputIsMade()
        {
            Write("in.bin", 0x400);
            Write("patch.bin", 4);

            var (exitCode, _) = Run("in.bin", "patch.bin", "out.bin", "FF-XYZ-1");

            Assert.NotEqual(0, exitCode);
            Assert.False(File.Exists(Path.Combine(folder, "out.bin")));
        }
    }
}
