/*
 * Implements a sliding-tile puzzle control. Setting an image scales it to the control's size, cuts
 * it into a grid of PuzzleItem tiles with one cell left as a gap, shuffles them into a solvable
 * arrangement and lays them out on the panel. itemsArray holds the tile now in each cell, with
 * null for the gap, while itemsArraySolved keeps the starting arrangement. Clicking a tile next to
 * the gap moves it there, lays out all tiles again and raises Solved when every cell holds its
 * starting tile. When an image is set, resizing the panel rebuilds and reshuffles the whole
 * puzzle.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Puzzle {
    /// <summary>
    /// Control Puzzle
    /// </summary>
    public partial class Puzzle : UserControl {

        #region ************** Private fields **************

        /// <summary>
        /// Layout divides the control's size by these counts with integer division, so a 344x288
        /// control gives 86x72 tiles.
        /// </summary>
        private int rows = 4;
        private int cols = 4;
        /// <summary>
        /// The loops index both arrays as [column, row]. itemsArraySolved is only read to test
        /// whether the puzzle is solved.
        /// </summary>
        private PuzzleItem[,] itemsArray = null;
        private PuzzleItem[,] itemsArraySolved = null;
        /// <summary>
        /// scaledImg is a copy of img resized to the control; it is disposed before each new copy
        /// is made.
        /// </summary>
        private Image img = null;
        private Image scaledImg = null;

        #endregion


        #region ************** Public events **************

        /// <summary>
        /// Event occures when puzzle is solved
        /// </summary>
        public event EventHandler Solved;

        #endregion


        #region ************** Public properties **************

        /// <summary>
        /// Image for puzzle
        /// </summary>
        public Image Image {
            // A null value leaves the current tiles in place, because createScaledImage returns
            // early.
            set {
                img = value;
                createScaledImage();
            }
        }

        /// <summary>
        /// Indicates whether to show number of items or not
        /// </summary>
        public bool ShowNumbers {
            // Only tiles that exist now are changed; tiles from a later rebuild start with numbers
            // hidden.
            set {
                for(int i = 0; i < cols; i++) {
                    for(int j = 0; j < rows; j++) {
                        if(itemsArray[i, j] != null)
                            itemsArray[i, j].ShowNumbers = value;
                    }
                }
            }
        }

        #endregion


        #region ************** Constructors **************

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Puzzle() {
            InitializeComponent();
            // Together these styles make the control repaint entirely on resize and paint through
            // an off-screen buffer.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
        }

        #endregion


        #region ************** Private methods **************

        /// <summary>
        /// Initializes puzzle items
        /// </summary>
        private void initializePuzzle() {
            // The grid has one cell fewer than this count of tiles, which leaves room for the gap.
            int itemsNumber = rows * cols - 1;
            itemsArray = new PuzzleItem[rows, cols];
            itemsArraySolved = new PuzzleItem[rows, cols];
            // Clear only removes the old tiles, so they are disposed with their bitmaps.
            Control[] oldItems = new Control[panel1.Controls.Count];
            panel1.Controls.CopyTo(oldItems, 0);
            panel1.Controls.Clear();
            foreach(Control oldItem in oldItems)
                oldItem.Dispose();
            for(int i = 0; i < cols; i++) {
                for(int j = 0; j < rows; j++) {
                    // For a 4x4 grid only cell (3,3) is skipped, since (3+1)*(3+1)=16 >= 15, so
                    // the bottom-right cell is the gap in the solved layout.
                    if((i + 1) * (j + 1) >= itemsNumber)
                        break;
                    PuzzleItem pi = new PuzzleItem();
                    itemsArray[i, j] = pi;
                    itemsArraySolved[i, j] = pi;
                    // Numbers run row by row: column 1, row 2 gets 1 + 4*2 + 1 = 10. mix() reads
                    // the numbers in this same order.
                    pi.Number = i + rows * j + 1;
                    pi.Size = new Size(Size.Width / cols, Size.Height / rows);
                    pi.Location = new Point(i * pi.Size.Width, j * pi.Size.Height);
                    if(img != null) {
                        // Each tile gets its own bitmap copied from the matching rectangle of
                        // scaledImg, and the tile disposes it along with itself.
                        Bitmap itemImage = new Bitmap(pi.Size.Width, pi.Size.Height);
                        System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(itemImage);
                        g.DrawImage(
                            scaledImg, 
                            new Rectangle(0, 0, pi.Size.Width, pi.Size.Height),
                            new Rectangle(i * pi.Size.Width, j * pi.Size.Height, pi.Size.Width, pi.Size.Height),
                            GraphicsUnit.Pixel
                        );
                        g.Dispose();
                        pi.Image = itemImage;
                    }
                    pi.PuzzleItemClick += new EventHandler(puzzleItem_Click);
                    panel1.Controls.Add(pi);
                }
            }
            // Shuffling comes before layout so that tiles are placed at their mixed cells.
            mix();
            updatePuzzleItems();
        }

        /// <summary>
        /// Updates puzzle items locations and sizes
        /// </summary>
        private void updatePuzzleItems() {
            // This guard is needed because a resize can arrive before any image has built the
            // grid.
            if(itemsArray == null) return;
            for(int j = 0; j < cols; j++) {
                for(int i = 0; i < rows; i++) {
                    if(itemsArray[j, i] != null) {
                        PuzzleItem pi = itemsArray[j, i];
                        pi.Size = new Size(Size.Width / cols, Size.Height / rows);
                        pi.Location = new Point(j * pi.Size.Width, i * pi.Size.Height);
                    }
                }
            }
        }

        /// <summary>
        /// create scaled image for puzzle
        /// </summary>
        private void createScaledImage() {
            // Without an image there is nothing to cut, so the existing grid is kept.
            if(img == null) return;
            // scaling
            if(scaledImg != null) scaledImg.Dispose();
            // Scaling to the control's own size makes the source rectangles in initializePuzzle
            // line up with the tile grid.
            scaledImg = new Bitmap(img, Size);
            initializePuzzle();
        }

        /// <summary>
        /// Checks if puzzle is solved
        /// </summary>
        private void checkIfSolved() {
            if(itemsArray == null || itemsArraySolved == null) return;
            for(int i = 0; i < cols; i++) {
                for(int j = 0; j < rows; j++) {
                    // The test compares references, so the gap must also be back in its starting
                    // cell.
                    if(itemsArray[i, j] != itemsArraySolved[i, j])
                        return;                   
                }
            }
            if(Solved != null)
                Solved(this, new EventArgs());
        }

        /// <summary>
        /// Mixes items
        /// </summary>
        private void mix() {
            Random r = new Random();
            // Every tile is collected and every cell cleared before the tiles are placed again.
            ArrayList items = new ArrayList();
            for(int i = 0; i < cols; i++) {
                for(int j = 0; j < rows; j++) {
                    if(itemsArray[i, j] != null) {
                        items.Add(itemsArray[i, j]);
                        itemsArray[i, j] = null;
                    }
                }
            }

            ArrayList positions = new ArrayList();
            for(int i = 0; i < cols; i++) {
                for(int j = 0; j < rows; j++) {
                    positions.Add(new Point(i, j));
                }
            }

            // Each tile takes a random free cell; the single cell left over becomes the gap, which
            // can be anywhere.
            while(items.Count > 0) {
                int tempPointNumber = r.Next(positions.Count);
                Point tempPoint = (Point)positions[tempPointNumber];
                itemsArray[tempPoint.X, tempPoint.Y] = (PuzzleItem)items[0];
                items.RemoveAt(0);
                positions.RemoveAt(tempPointNumber);
            }

            // Only half of the arrangements can be slid back: the inversions of the numbers, the
            // gap counted as the last one, must have the parity of the gap's distance from its
            // own cell. Swapping tiles 1 and 2 flips that parity.
            int[] order = new int[cols * rows];
            int parity = 0;
            Point one = Point.Empty, two = Point.Empty;
            for(int i = 0; i < cols; i++) {
                for(int j = 0; j < rows; j++) {
                    // order lists the numbers row by row, with the gap counted as cols*rows (16
                    // for 4x4). The parity count starts from the gap's distance to the
                    // bottom-right cell: a gap at (1,2) adds 2+1=3.
                    order[i + rows * j] = itemsArray[i, j] == null ? cols * rows : itemsArray[i, j].Number;
                    if(itemsArray[i, j] == null) parity += (cols - 1 - i) + (rows - 1 - j);
                    else if(itemsArray[i, j].Number == 1) one = new Point(i, j);
                    else if(itemsArray[i, j].Number == 2) two = new Point(i, j);
                }
            }
            // Each pair that is out of order adds one, so an odd total marks an arrangement that
            // cannot be slid back.
            for(int a = 0; a < order.Length; a++)
                for(int b = a + 1; b < order.Length; b++)
                    if(order[a] > order[b]) parity++;
            // Swapping tiles 1 and 2 changes the inversion count by exactly one and leaves the gap
            // where it is, so the total becomes even.
            if(parity % 2 != 0) {
                PuzzleItem temp = itemsArray[one.X, one.Y];
                itemsArray[one.X, one.Y] = itemsArray[two.X, two.Y];
                itemsArray[two.X, two.Y] = temp;
            }
        }

        #endregion
      

        #region ************** Event Handlers **************

        /// <summary>
        /// Handles click event of puzzle item
        /// </summary>
        /// <param name="sender">Puzzle item</param>
        /// <param name="ea">event arguments</param>
        private void puzzleItem_Click(object sender, EventArgs ea) {

            int itemI = 0;
            int itemJ = 0;
            bool itemFound = false;
            int emptyI = 0;
            int emptyJ = 0;
            bool emptyFound = false;

            // The clicked tile is found by reference in the current grid.
            for(int i = 0; i < cols; i++) {
                for(int j = 0; j < rows; j++) {
                    if(itemsArray[i, j] == sender) {
                        itemFound = true;
                        itemI = i;
                        itemJ = j;
                        break;
                    }
                }
                if(itemFound) break;
            }

            // The gap is the first null cell found.
            for(int i = 0; i < cols; i++) {
                for(int j = 0; j < rows; j++) {
                    if(itemsArray[i, j] == null) {
                        emptyFound = true;
                        emptyI = i;
                        emptyJ = j;
                        break;
                    }
                }
                if(emptyFound) break;
            }

            if(!emptyFound || !itemFound) return;
            // A tile moves only when it shares a row or column with the gap and is one cell away.
            // The tile takes the gap's cell and its old cell becomes the gap.
            if((
                (itemI == emptyI && Math.Abs(itemJ - emptyJ) <= 1) ||
                (itemJ == emptyJ && Math.Abs(itemI - emptyI) <= 1)
            )) {
                PuzzleItem temp = itemsArray[itemI, itemJ];
                itemsArray[itemI, itemJ] = null;
                itemsArray[emptyI, emptyJ] = temp;
            }
            // Layout and the solved check run after every click, even one that moved nothing.
            updatePuzzleItems();   
            checkIfSolved();
        }       

        /// <summary>
        /// React on size of panel change
        /// </summary>
        private void panel1_SizeChanged(object sender, EventArgs e) {
            // When an image is set, the puzzle is rebuilt and reshuffled at the new size. Without
            // an image, only the existing tiles are resized.
            createScaledImage();
            updatePuzzleItems();
        }

        #endregion

    }
}
