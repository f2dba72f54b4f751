using System;
using System.Drawing;
using System.Windows.Forms;

namespace Puzzle {
    /// <summary>
    /// Puzzle item control for puzzle
    /// </summary>
    public partial class PuzzleItem : UserControl {

        #region ************** Private fields **************
      
        private int number = 0;
        private bool showNumbers = false;
        /// <summary>
        /// One-pixel pen; the border below is inset by its width so the right and bottom edges stay
        /// inside the control.
        /// </summary>
        private Pen pen = new Pen(Color.Black, 1);
        private Brush brush = new SolidBrush(Color.LightGreen);
        private Font font = new Font(FontFamily.GenericMonospace, 14, FontStyle.Bold);
        private Image img = null;

        #endregion


        #region ************** Public events **************

        /// <summary>
        /// Occures on click event
        /// </summary>
        public event EventHandler PuzzleItemClick;

        #endregion


        #region ************** Public properties **************

        /// <summary>
        /// Indicates if number of item is shown
        /// </summary>
        public bool ShowNumbers {
            set {
                showNumbers = value;
                // Update paints at once instead of waiting for the next paint cycle.
                this.Invalidate();
                this.Update();
            }
        }

        /// <summary>
        /// Number of control in puzzle
        /// </summary>
        public int Number { 
            get { return number; } 
            set { number = value; }
        }

        /// <summary>
        /// Image for puzzle item
        /// </summary>
        public Image Image { 
            // No repaint here; the image appears on the next paint. The tile disposes it with
            // itself.
            set { img = value; } 
        }

        #endregion


        #region ************** Constructors **************

        /// <summary>
        /// Default constructor
        /// </summary>
        public PuzzleItem() {
            InitializeComponent();
            Number = 0;
        }

        #endregion


        #region ************** Overridden methods **************

        /// <summary>
        /// Paints control
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe) {
            Graphics g = pe.Graphics;
            if (img != null)
                g.DrawImage(img, new Point(0, 0));
            g.DrawRectangle(
                pen,
                0, 0,
                this.Size.Width - pen.Width, this.Size.Height - pen.Width
            );
            if (showNumbers)
                g.DrawString(Convert.ToString(number), font, brush, 5, 5);
        }

        #endregion


        #region ************** Event Handlers **************

        /// <summary>
        /// Re-raised with the tile itself as sender, which Puzzle uses to find the tile's cell.
        /// </summary>
        private void PuzzleItem_Click(object sender, EventArgs e) {
            if (PuzzleItemClick != null)
                PuzzleItemClick(this, new EventArgs());
        }

        #endregion
    }
}
