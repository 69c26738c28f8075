/*
 * Tests that Form1 joins per-section PostScript pieces into All.ps and writes a batch file that
 * turns it into an encrypted PDF, and that the whole program, run through a stub launcher, makes
 * All.pdf and exits. The first test builds a fake file tree under a temporary current directory.
 * The second finds the stubs folder above the build output, copies its section data in, and runs
 * the launcher.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace fak.Tests
{
    /// <summary>
    /// Under Mono, Form1's C:/xampp/... paths are relative to the current directory. Form1 is a
    /// Control, so these tests need an X display (xvfb-run).
    /// </summary>
    public class Form1Tests
    {
        /// <summary>
        /// Ends in a slash, so section names and file names can be appended directly to it.
        /// </summary>
        private const string PostScript = "C:/xampp/htdocs/dorranex_DEVEL/PostScript/";

        /// <summary>
        /// Section n-1 pairs with data file 0n; the first section also holds header.ps and
        /// landscape.ps.
        /// </summary>
        private static readonly string[] Sections =
        {
            "_01FormulirAplikasiKredit", "_02LaporanKunjunganCalonDebitur", "_03LaporanTradeChecking",
            "_04PembahasanAspekAspekUsaha", "_05AnalisaKeuangan", "_06MemoKeputusanKredit",
            "_07neracaperforma1", "_08neracaperforma2",
        };

        /// <summary>
        /// Parent folders are created first. Each file gets one newline-terminated line, so
        /// ReadAllLines returns it as exactly one entry.
        /// </summary>
        private static void Write(string path, string line)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, line + "\n");
        }

        // The lists are static and only appended to, so this is the one test that may call
        // ObjStreamReader in the process.
        [Fact]
        public void AssemblesTheSectionsIntoAllPs()
        {
            // The random folder keeps relative paths away from real files; the old directory is
            // restored in the finally block before the folder is deleted.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string previous = Directory.GetCurrentDirectory();
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
            try
            {
                Write(PostScript + Sections[0] + "/header.ps", "header");
                Write(PostScript + Sections[0] + "/landscape.ps", "landscape");
                for (int n = 1; n <= 8; n++)
                {
                    // "0" + n gives 01 to 08, which only holds while n stays below 10.
                    Write(PostScript + "tmp_solvono/0" + n + ".solvono", "data " + n);
                    Write(PostScript + Sections[n - 1] + "/label.ps", "label " + n);
                }

                Form1 form = new Form1();
                // The reader fills the lists that the writer then emits.
                form.ObjStreamReader();
                form.ObjStreamWriter();

                // Sections 1 to 7 each give header, data, label, e.g. n=3 gives header, data 3,
                // label 3; section 8 adds landscape after its header, 25 lines in all.
                var expected = Enumerable.Range(1, 7).SelectMany(n => new[] { "header", "data " + n, "label " + n })
                    .Concat(new[] { "header", "landscape", "data 8", "label 8" });
                Assert.Equal(expected, File.ReadAllLines(PostScript + "All.ps"));

                string bat = File.ReadAllText(PostScript + "solvono.bat");
                Assert.Contains(@"\gs\gswin32c.exe ", bat);
                Assert.Contains(" -sDEVICE=pdfwrite ", bat);
                Assert.Contains(" -sOwnerPassword=", bat);
                Assert.Contains(" -sOutputFile=" + PostScript + "All.pdf ", bat);
                Assert.EndsWith(" " + PostScript + "All.ps", bat.TrimEnd());
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void StartTurnsTheSectionsIntoAllPdfAndCloses()
        {
            // Climbs parent folders until stubs/start exists.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "start")))
            {
                root = Path.GetDirectoryName(root);
            }
            string postScript = Path.Combine(root, "PostScript");
            Directory.CreateDirectory(Path.Combine(postScript, "tmp_solvono"));
            foreach (string section in Directory.GetFiles(Path.Combine(root, "stubs", "tmp_solvono")))
            {
                File.Copy(section, Path.Combine(postScript, "tmp_solvono", Path.GetFileName(section)), true);
            }
            // Removes any old output so the checks below see a fresh file.
            File.Delete(Path.Combine(postScript, "All.pdf"));

            using (Process start = Process.Start(new ProcessStartInfo(Path.Combine(root, "stubs", "start")) { UseShellExecute = false }))
            {
                // Waits up to two minutes; a hung process is killed before the assertion fails.
                bool ended = start.WaitForExit(120000);
                if (!ended)
                {
                    start.Kill();
                }
                Assert.True(ended, "the program did not end by itself");
                Assert.Equal(0, start.ExitCode);
            }

            // ASCII is enough to find the header and the /Encrypt key, which shows the password
            // took effect.
            string pdf = Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(postScript, "All.pdf")));
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("/Encrypt", pdf);
        }
    }
}
