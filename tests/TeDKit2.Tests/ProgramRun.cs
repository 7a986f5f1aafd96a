/*
 * Runs the program in its own dotnet process and captures its stdout and exit code. The kit text
 * goes to a temp file named by TK2D_KIT, and LD_LIBRARY_PATH points at the folder StubFolder
 * finds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using elroLor;

namespace TeDKit2.Tests
{
    // Starts the built program as a user does, on the tk2d stand-in with the given kit file.
    public sealed class ProgramRun
    {
        public int ExitCode { get; }
        public string Output { get; }

        public ProgramRun(string kit)
        {
            string kitFile = Path.GetTempFileName();
            File.WriteAllText(kitFile, kit);
            // UTF-8 decoding keeps the μ in the status lines intact.
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
            start.ArgumentList.Add(typeof(API).Assembly.Location);
            start.Environment["TK2D_KIT"] = kitFile;
            start.Environment["LD_LIBRARY_PATH"] = StubFolder();
            using (Process program = Process.Start(start))
            {
                // Reading to the end before waiting avoids blocking on a full output pipe.
                Output = program.StandardOutput.ReadToEnd();
                program.WaitForExit();
                ExitCode = program.ExitCode;
            }
            File.Delete(kitFile);
        }

        static string StubFolder()
        {
            // Walks up from the test output folder and stops at the first ancestor holding
            // stubs/tk2d/libtk2d.so.
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string stub = Path.Combine(dir.FullName, "stubs", "tk2d");
                if (File.Exists(Path.Combine(stub, "libtk2d.so"))) return stub;
            }
            throw new FileNotFoundException("libtk2d.so not built: run make -C stubs/tk2d");
        }
    }
}
