/*
 * Builds one PostScript document from eight sections and converts it to PDF, all within the form's
 * Load event. Form1_Load calls ObjStreamReader, which fills the static string lists from fixed
 * template and data files. It then calls ObjStreamWriter, which joins those lists into All.ps and
 * writes a batch file that calls Ghostscript. Only when both return true does it start that batch
 * file and wait for it. The lists are the only state the reader and writer share, so the reader
 * must run first, and every path through the load handler ends in Application.Exit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace fak
{
    using System.Diagnostics;
    using System.Linq;

    /// <summary>
    /// The form has no controls. Its Load handler, wired up in InitializeComponent, drives the
    /// whole run.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// Each list holds one file's lines without their line endings. ObjStreamReader fills the
        /// lists and ObjStreamWriter reads them back. header is emitted before every one of the
        /// eight sections, and landscape only before the eighth.
        /// </summary>
        public static List<string> header = new List<string>();
        public static List<string> landscape = new List<string>();
        /// <summary>
        /// lbl01 to lbl08 hold the label.ps of the section folder with the same number, path1 to
        /// path8.
        /// </summary>
        public static List<string> lbl01 = new List<string>();
        public static List<string> lbl02 = new List<string>();
        public static List<string> lbl03 = new List<string>();
        public static List<string> lbl04 = new List<string>();
        public static List<string> lbl05 = new List<string>();
        public static List<string> lbl06 = new List<string>();
        public static List<string> lbl07 = new List<string>();
        public static List<string> lbl08 = new List<string>();
        /// <summary>
        /// solvono01 to solvono08 hold tmp_solvono/01.solvono to 08.solvono. Entry NN is always
        /// written immediately before lblNN.
        /// </summary>
        public static List<string> solvono01 = new List<string>();
        public static List<string> solvono02 = new List<string>();
        public static List<string> solvono03 = new List<string>();
        public static List<string> solvono04 = new List<string>();
        public static List<string> solvono05 = new List<string>();
        public static List<string> solvono06 = new List<string>();
        public static List<string> solvono07 = new List<string>();
        public static List<string> solvono08 = new List<string>();

        /// <summary>
        /// path0 is the data folder, and path1 to path8 are the eight section folders; path1 also
        /// supplies header.ps and landscape.ps. path is the root where All.ps and solvono.bat are
        /// written. Every path ends in a slash because file names are joined to it by plain string
        /// concatenation.
        /// </summary>
        private string path0 = "C:/xampp/htdocs/dorranex_DEVEL/PostScript/tmp_solvono/";
        private string path1 = "C:/xampp/htdocs/dorranex_DEVEL/PostScript/_01FormulirAplikasiKredit/";
        private string path2 = "C:/xampp/htdocs/dorranex_DEVEL/PostScript/_02LaporanKunjunganCalonDebitur/";
        private string path3 = "C:/xampp/htdocs/dorranex_DEVEL/PostScript/_03LaporanTradeChecking/";
        private string path4 = "C:/xampp/htdocs/dorranex_DEVEL/PostScript/_04PembahasanAspekAspekUsaha/";
        private string path5 = "C:/xampp/htdocs/dorranex_DEVEL/PostScript/_05AnalisaKeuangan/";
        private string path6 = "C:/xampp/htdocs/dorranex_DEVEL/PostScript/_06MemoKeputusanKredit/";
        private string path7 = "C:/xampp/htdocs/dorranex_DEVEL/PostScript/_07neracaperforma1/";
        private string path8 = "C:/xampp/htdocs/dorranex_DEVEL/PostScript/_08neracaperforma2/";
        private string path = "C:/xampp/htdocs/dorranex_DEVEL/PostScript/";

        /// <summary>
        /// Stays null because InitializeComponent creates no components, so Dispose only reaches
        /// the base class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Loads every template and data piece into the static lists before anything is written.
        /// The list names match the file roles: header.ps and landscape.ps come from the _01
        /// folder, NN.solvono from tmp_solvono, and label.ps from each numbered section folder.
        /// Returns false when a file could not be read.
        /// </summary>
        public bool ObjStreamReader()
        {
            // One try block covers all eighteen reads, so the first missing file stops the rest
            // and Form1_Load writes and converts nothing.
            try
            {
                // Each block reads a whole file with ReadLine, which strips line endings; the
                // writer restores them with WriteLine. Lines are appended to whatever the list
                // already holds, so the lists match the files only for the single call made at
                // load.
                using (System.IO.StreamReader sr = new System.IO.StreamReader(path1 + "landscape.ps"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        landscape.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path1 + "header.ps"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        header.Add(line);
                    }
                }

                // Section data is read in the order 01 to 08, and each NN.solvono is paired with
                // the label.ps of the folder with the same number.
                using (System.IO.StreamReader sr = new System.IO.StreamReader(path0 + "01.solvono"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        solvono01.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path0 + "02.solvono"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        solvono02.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path0 + "03.solvono"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        solvono03.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path0 + "04.solvono"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        solvono04.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path0 + "05.solvono"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        solvono05.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path0 + "06.solvono"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        solvono06.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path0 + "07.solvono"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        solvono07.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path0 + "08.solvono"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        solvono08.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path1 + "label.ps"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        lbl01.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path2 + "label.ps"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        lbl02.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path3 + "label.ps"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        lbl03.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path4 + "label.ps"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        lbl04.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path5 + "label.ps"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        lbl05.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path6 + "label.ps"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        lbl06.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path7 + "label.ps"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        lbl07.Add(line);
                    }
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(path8 + "label.ps"))
                {
                    string line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        lbl08.Add(line);
                    }
                }
            }
            catch (Exception e)
            {
                // The first box shows fixed text and the second shows the exception message, which
                // for a missing file includes the path that was tried.
                MessageBox.Show("The file could not be read:");
                MessageBox.Show(e.Message);
                // Lists read before the failure keep their lines, but the caller then exits, so
                // nothing is written from them.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes All.ps and the batch script that converts it. For each section the order is
        /// header, then data, then label, because the label is printed over the data that the
        /// header page set up. Returns false when either file could not be written.
        /// </summary>
        public bool ObjStreamWriter()
        {
            try
            {
                // A StreamWriter opened on a path replaces any existing All.ps rather than
                // appending to it, so each successful run produces a fresh document.
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(path + "All.ps"))
                {
                    // Header copies, traced: header is written here, after each of sections 01 to
                    // 07, and so before each of the eight sections. A 20-line header therefore
                    // puts 160 header lines into All.ps.
                    for (int i = 0; i < header.Count; i++)
                    {
                        // ElementAt on a List goes through its indexer, so each lookup is direct
                        // rather than a scan from the start.
                        file.WriteLine(header.ElementAt(i));
                    }
                    for (int i = 0; i < solvono01.Count; i++)
                    {
                        file.WriteLine(solvono01.ElementAt(i));
                    }
                    for (int i = 0; i < lbl01.Count; i++)
                    {
                        file.WriteLine(lbl01.ElementAt(i));
                    }
                    for (int i = 0; i < header.Count; i++)
                    {
                        file.WriteLine(header.ElementAt(i));
                    }

                    for (int i = 0; i < solvono02.Count; i++)
                    {
                        file.WriteLine(solvono02.ElementAt(i));
                    }
                    for (int i = 0; i < lbl02.Count; i++)
                    {
                        file.WriteLine(lbl02.ElementAt(i));
                    }
                    for (int i = 0; i < header.Count; i++)
                    {
                        file.WriteLine(header.ElementAt(i));
                    }

                    for (int i = 0; i < solvono03.Count; i++)
                    {
                        file.WriteLine(solvono03.ElementAt(i));
                    }
                    for (int i = 0; i < lbl03.Count; i++)
                    {
                        file.WriteLine(lbl03.ElementAt(i));
                    }
                    for (int i = 0; i < header.Count; i++)
                    {
                        file.WriteLine(header.ElementAt(i));
                    }

                    for (int i = 0; i < solvono04.Count; i++)
                    {
                        file.WriteLine(solvono04.ElementAt(i));
                    }
                    for (int i = 0; i < lbl04.Count; i++)
                    {
                        file.WriteLine(lbl04.ElementAt(i));
                    }
                    for (int i = 0; i < header.Count; i++)
                    {
                        file.WriteLine(header.ElementAt(i));
                    }

                    for (int i = 0; i < solvono05.Count; i++)
                    {
                        file.WriteLine(solvono05.ElementAt(i));
                    }
                    for (int i = 0; i < lbl05.Count; i++)
                    {
                        file.WriteLine(lbl05.ElementAt(i));
                    }
                    for (int i = 0; i < header.Count; i++)
                    {
                        file.WriteLine(header.ElementAt(i));
                    }

                    for (int i = 0; i < solvono06.Count; i++)
                    {
                        file.WriteLine(solvono06.ElementAt(i));
                    }
                    for (int i = 0; i < lbl06.Count; i++)
                    {
                        file.WriteLine(lbl06.ElementAt(i));
                    }
                    for (int i = 0; i < header.Count; i++)
                    {
                        file.WriteLine(header.ElementAt(i));
                    }

                    for (int i = 0; i < solvono07.Count; i++)
                    {
                        file.WriteLine(solvono07.ElementAt(i));
                    }
                    for (int i = 0; i < lbl07.Count; i++)
                    {
                        file.WriteLine(lbl07.ElementAt(i));
                    }

                    // Section 08 is the only one that gets landscape. It comes after this last
                    // header copy and just before 08.solvono.
                    for (int i = 0; i < header.Count; i++)
                    {
                        file.WriteLine(header.ElementAt(i));
                    }

                    for (int i = 0; i < landscape.Count; i++)
                    {
                        file.WriteLine(landscape.ElementAt(i));
                    }
                    for (int i = 0; i < solvono08.Count; i++)
                    {
                        file.WriteLine(solvono08.ElementAt(i));
                    }
                    for (int i = 0; i < lbl08.Count; i++)
                    {
                        file.WriteLine(lbl08.ElementAt(i));
                    }
                }

                // The batch file is also replaced on every run. Form1_Load later starts it from
                // the same location.
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(path + "solvono.bat"))
                {
                    // The single command runs gswin32c, the console Ghostscript, with the pdfwrite
                    // device in batch, quiet, no-pause mode. It takes its include path from the gs
                    // folder and turns All.ps into All.pdf in the same root folder.
                    file.WriteLine("c:\\xampp\\htdocs\\dorranex_DEVEL\\PostScript\\gs\\gswin32c.exe -Ic:/xampp/htdocs/dorranex_DEVEL/Postscript/gs/ -dBATCH -q -dNOPAUSE -sDEVICE=pdfwrite -sOwnerPassword=OWNER_PASSWORD_PLACEHOLDER   -sOutputFile=C:/xampp/htdocs/dorranex_DEVEL/PostScript/All.pdf C:/xampp/htdocs/dorranex_DEVEL/PostScript/All.ps");
                }
            }
            catch (Exception e)
            {
                // Write errors are shown in a message box, and Form1_Load then runs no
                // solvono.bat.
                MessageBox.Show("ga bisa tulis:");
                MessageBox.Show(e.Message);
                // If this failure happens while writing the batch file, All.ps may already be
                // complete, but no PDF will be made from it.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs once when the form loads. The order matters: the writer's output depends entirely
        /// on the lists the reader has filled.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // The || short-circuits, so a failed read skips writing entirely, and All.ps and
            // solvono.bat from any earlier run are left as they were.
            if (!ObjStreamReader() || !ObjStreamWriter())
            {
                // Exit ends the message loop, but it does not leave this method. The return is
                // still needed so the handler does not go on to start the batch file.
                Application.Exit();
                return;
            }

            // Execute solvono.bat
            Process p = new Process();
            // Process.Start throws InvalidOperationException if output redirection is requested
            // while UseShellExecute is true, so this setting must stay false.
            p.StartInfo.UseShellExecute = false;
            // This must stay the same location as path + "solvono.bat" in ObjStreamWriter.
            p.StartInfo.FileName = "c:\\xampp\\htdocs\\dorranex_DEVEL\\PostScript\\solvono.bat";
            p.StartInfo.Arguments = "";
            // The batch file's console output goes to a pipe instead of a console window. Nothing
            // in this handler reads that pipe.
            p.StartInfo.RedirectStandardOutput = true;
            // If the batch file cannot be started, Start throws, and with no catch here the
            // exception leaves Form1_Load.
            p.Start();

            // Wait for handler to exit
            p.WaitForExit();

            // Tutup form1_load
            Application.Exit();
        }

        protected override void Dispose(bool disposing)
        {
            // Standard form cleanup. Because components is null, the only disposal done here is
            // the base Form's.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets a 284 by 262 client area and subscribes Form1_Load to Load; without that
        /// subscription the program would show an empty form and do nothing. SuspendLayout and
        /// ResumeLayout group these property changes into a single layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
        }
    }
}
