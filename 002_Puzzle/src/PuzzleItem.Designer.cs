namespace Puzzle {
    partial class PuzzleItem {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            if (disposing) {
                pen.Dispose();
                brush.Dispose();
                font.Dispose();
                if (img != null) img.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "PuzzleItem";
            this.Size = new System.Drawing.Size(40, 40);
            this.Click += new System.EventHandler(this.PuzzleItem_Click);
        }

        #endregion
    }
}
