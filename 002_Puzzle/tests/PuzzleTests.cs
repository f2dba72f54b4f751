/*
 * Drives the 4x4 sliding puzzle the way a user would: it reads the private tile grid by reflection
 * and clicks tiles by invoking the protected OnClick. A 160 by 160 control with a 160 by 160 image
 * gives 40 by 40 tiles, one per cell, with a single empty cell. The tests check the layout, that
 * each shuffle is solvable, which clicks move a tile, when Solved is raised, ShowNumbers, and
 * rebuilding on resize.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Puzzle.Tests {
    /// <summary>
    /// Tests of the 4x4 puzzle, driven by tile clicks as a program's user would
    /// </summary>
    public class PuzzleTests {

        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Size is set before Image, so tiles are cut for 160 by 160 and each one is 40 by 40.
        /// </summary>
        private static Puzzle newPuzzle() {
            Puzzle puzzle = new Puzzle();
            puzzle.Size = new Size(160, 160);
            puzzle.Image = new Bitmap(160, 160);
            return puzzle;
        }

        /// <summary>
        /// The grid is indexed [column, row], with null marking the gap.
        /// </summary>
        private static PuzzleItem[,] grid(Puzzle puzzle, string field = "itemsArray") {
            return (PuzzleItem[,])typeof(Puzzle).GetField(field, Hidden).GetValue(puzzle);
        }

        private static void click(PuzzleItem item) {
            // Calls the protected OnClick that a real mouse click reaches, so the tile reacts as
            // it would to a user.
            typeof(Control).GetMethod("OnClick", Hidden).Invoke(item, new object[] { EventArgs.Empty });
        }

        private static void assertLaidOut(PuzzleItem[,] items, Size tile) {
            // Fifteen distinct tiles and exactly one null cell; a tile listed in two cells would
            // make the distinct count fall short.
            Assert.Equal(15, items.Cast<PuzzleItem>().Where(pi => pi != null).Distinct().Count());
            Assert.Single(items.Cast<PuzzleItem>(), pi => pi == null);
            for(int i = 0; i < 4; i++) {
                for(int j = 0; j < 4; j++) {
                    if(items[i, j] == null) continue;
                    Assert.Equal(tile, items[i, j].Size);
                    // Cell (i, j) sits at i tile widths across and j tile heights down; with 40 by
                    // 40 tiles, cell (2, 1) sits at (80, 40).
                    Assert.Equal(new Point(i * tile.Width, j * tile.Height), items[i, j].Location);
                }
            }
        }

        [Fact]
        public void ImageLaysOutFifteenTilesAroundOneGap() {
            assertLaidOut(grid(newPuzzle()), new Size(40, 40));
        }

        [Fact]
        public void EveryShuffleCanBeSlidBack() {
            Puzzle puzzle = newPuzzle();
            for(int n = 0; n < 20; n++) {
                // Setting Image shuffles again, so each pass checks a new order.
                puzzle.Image = new Bitmap(160, 160);
                // Solvable when the inversions in row order, the gap as 16, and the gap's
                // distance from cell (3, 3) add up to an even number.
                PuzzleItem[,] items = grid(puzzle);
                int[] order = new int[16];
                int parity = 0;
                for(int i = 0; i < 4; i++)
                    for(int j = 0; j < 4; j++) {
                        // order is filled row by row, since i + 4 * j puts cell (i, j) at index i
                        // + 4j, and the gap counts as 16.
                        order[i + 4 * j] = items[i, j] == null ? 16 : items[i, j].Number;
                        // For the gap, 6 - i - j is its distance from (3, 3): 0 at (3, 3) and 6 at
                        // (0, 0).
                        if(items[i, j] == null) parity += 6 - i - j;
                    }
                for(int a = 0; a < 16; a++)
                    for(int b = a + 1; b < 16; b++)
                        if(order[a] > order[b]) parity++;
                Assert.Equal(0, parity % 2);
            }
        }

        [Fact]
        public void OnlyTileBesideGapMoves() {
            Puzzle puzzle = newPuzzle();
            PuzzleItem[,] items = grid(puzzle);
            int gi = 0, gj = 0;
            for(int i = 0; i < 4; i++)
                for(int j = 0; j < 4; j++)
                    if(items[i, j] == null) { gi = i; gj = j; }
            // Picks a neighbouring column and row that stay within 0 to 3; a gap in column 3 uses
            // column 2.
            int ni = gi < 3 ? gi + 1 : gi - 1;
            int nj = gj < 3 ? gj + 1 : gj - 1;
            PuzzleItem[,] before = (PuzzleItem[,])items.Clone();

            // These three clicks are all on tiles not beside the gap, so none may change the grid.
            click(items[ni, nj]);                           // diagonal
            click(items[gi, gj < 2 ? gj + 2 : gj - 2]);     // two cells away
            click(items[gi < 2 ? gi + 2 : gi - 2, gj]);
            Assert.Equal(before, items);

            // This tile shares the gap's row and sits one column away, so it is allowed to move.
            PuzzleItem beside = items[ni, gj];
            click(beside);
            Assert.Same(beside, items[gi, gj]);
            Assert.Null(items[ni, gj]);
            // The moved tile takes the gap's position, 40 pixels per cell.
            Assert.Equal(new Point(gi * 40, gj * 40), beside.Location);
        }

        [Fact]
        public void SolvedIsRaisedOnlyWhenEveryTileIsBack() {
            Puzzle puzzle = newPuzzle();
            // One move from solved: the tile of cell (3, 2) sits in the gap's cell (3, 3).
            PuzzleItem[,] items = (PuzzleItem[,])grid(puzzle, "itemsArraySolved").Clone();
            PuzzleItem last = items[3, 2];
            // The tile at (2, 2) is beside the gap at (3, 2), so clicking it twice moves it into
            // the gap and back.
            PuzzleItem other = items[2, 2];
            items[3, 3] = last;
            items[3, 2] = null;
            typeof(Puzzle).GetField("itemsArray", Hidden).SetValue(puzzle, items);
            int solved = 0;
            puzzle.Solved += delegate { solved++; };

            click(other);   // into the gap and back: still out of place
            click(other);
            Assert.Equal(0, solved);
            // Moving last from (3, 3) back up to (3, 2) completes the grid, and Solved must be
            // raised exactly once.
            click(last);
            Assert.Equal(1, solved);
        }

        [Fact]
        public void ShowNumbersReachesEveryTile() {
            Puzzle puzzle = newPuzzle();
            // ShowNumbers is set after the tiles exist, so the flag has to reach the tiles already
            // made.
            puzzle.ShowNumbers = true;
            FieldInfo showNumbers = typeof(PuzzleItem).GetField("showNumbers", Hidden);
            Assert.All(grid(puzzle).Cast<PuzzleItem>().Where(pi => pi != null),
                pi => Assert.True((bool)showNumbers.GetValue(pi)));
        }

        [Fact]
        public void ResizeRebuildsTilesAtNewSize() {
            Puzzle puzzle = newPuzzle();
            PuzzleItem[,] old = grid(puzzle);
            // 200 by 120 gives 50 by 30 tiles, since both sides are cut into 4.
            puzzle.Size = new Size(200, 120);
            PuzzleItem[,] items = grid(puzzle);
            // Resizing must make new tiles and not reuse old ones, and every old tile must be
            // disposed.
            Assert.Empty(items.Cast<PuzzleItem>().Where(pi => pi != null).Intersect(old.Cast<PuzzleItem>()));
            Assert.All(old.Cast<PuzzleItem>().Where(pi => pi != null), pi => Assert.True(pi.IsDisposed));
            assertLaidOut(items, new Size(50, 30));
            FieldInfo img = typeof(PuzzleItem).GetField("img", Hidden);
            // Each tile's own image piece is cut at the new tile size, not just placed at it.
            Assert.All(items.Cast<PuzzleItem>().Where(pi => pi != null),
                pi => Assert.Equal(new Size(50, 30), ((Image)img.GetValue(pi)).Size));
        }
    }
}
