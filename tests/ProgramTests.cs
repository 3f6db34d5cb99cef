/*
 * Runs the built program under mono as a separate process whose working directory is a fresh
 * temporary folder. In the Office stubs, a file there named after a ProgID stands for a running
 * application, and each line of the file is one open document. Each test checks the exit code, the
 * combined output and, where a file was written, that it is gone afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace xaCloseOffice.Tests
{
    public class ProgramTests
    {
        // ビルドされたプログラムを、利用者と同じようにmonoで、
        // 指定のフォルダを作業ディレクトリとして実行する
        static (int ExitCode, string Output) Run(string folder)
        {
            var startInfo = new ProcessStartInfo("mono")
            {
                WorkingDirectory = folder,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // The relative path climbs from the test binaries to the src project's Debug net48
            // build, so that build must exist before the tests run.
            startInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "../../../../src/bin/Debug/net48/xaCloseOffice.exe"));
            using (var process = Process.Start(startInfo))
            {
                // Stdout is read to its end before stderr and the two are joined, so any error
                // text would come after the normal lines in the compared output.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }

        [Fact]
        public void NothingRunning_ExitsZeroAndPrintsNothing()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;

            var (exitCode, output) = Run(folder);

            Assert.Equal(0, exitCode);
            // With no ProgID file in the folder the stub finds no running application, so nothing
            // may be printed.
            Assert.Equal("", output);
        }

        [Theory]
        [InlineData("Word.Application")]
        [InlineData("Excel.Application")]
        [InlineData("PowerPoint.Application")]
        [InlineData("Outlook.Application")]
        public void OneApplicationRunning_ClosesItsDocumentsWithoutSavingAndQuits(string progID)
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllLines(Path.Combine(folder, progID), new[] { "report", "memo" });

            var (exitCode, output) = Run(folder);

            Assert.Equal(0, exitCode);
            // The two lines "report" and "memo" give two "closed without saving" lines in file
            // order, then the quit line, each ending in a bare newline.
            Assert.Equal(progID + ": closed without saving report\n" + progID + ": closed without saving memo\n" + progID + ": quit\n", output);
            // The stub's Quit deletes the ProgID file, so its absence shows the application was
            // quit.
            Assert.False(File.Exists(Path.Combine(folder, progID)));
        }
    }
}
