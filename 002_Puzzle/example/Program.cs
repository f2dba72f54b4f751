using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PuzzleExample {
    /// <summary>
    /// Shows a puzzle of the picture named on the command line, or of sample.png
    /// </summary>
    static class Program {

        [STAThread]
        static void Main(string[] args) {
            string file = args.Length > 0
                ? args[0]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.png");

            Form form = new Form();
            form.Text = "Puzzle";
            // The image is scaled to the control, so the size comes first.
            form.ClientSize = new Size(400, 400);
            Puzzle.Puzzle puzzle = new Puzzle.Puzzle();
            puzzle.Dock = DockStyle.Fill;
            form.Controls.Add(puzzle);
            puzzle.Image = Image.FromFile(file);
            // Only tiles that exist get numbers, so this follows the image.
            puzzle.ShowNumbers = true;
            puzzle.Solved += delegate { MessageBox.Show(form, "Solved!", "Puzzle"); };
            Application.Run(form);
        }
    }
}
