/*
 * Shows an Othello game in a window, taking human moves from board clicks and computer moves from
 * a timer that plays one move per tick. Both paths change the shared Game and then call
 * UpdateView, which rewrites the status line and repaints the board. Players are built from the
 * check boxes and depth boxes only when a new game starts, so changing them mid-game has no effect
 * until then.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Othello.Engine;

namespace Othello
{
    /// <summary>
    /// The board, the tree of the last computer search, the status line and the new game controls.
    /// x is the column and y the row, as in the search tree's [x+1, y+1] labels.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Pixel side of one square; the panel size, click mapping and drawing all use it.
        /// </summary>
        const int _SQUARE = 50;

        Game game = new Game();
        Panel boardPanel = new Panel();
        TreeView treeView = new TreeView();
        Label statusLabel = new Label();
        CheckBox blackComputer = new CheckBox();
        NumericUpDown blackDepth = new NumericUpDown();
        CheckBox whiteComputer = new CheckBox();
        NumericUpDown whiteDepth = new NumericUpDown();
        Button newGameButton = new Button();
        Timer timer = new Timer();

        public MainForm()
        {
            Text = "Othello";
            ClientSize = new Size(740, 500);

            boardPanel.SetBounds(10, 10, Board._SIZE * _SQUARE, Board._SIZE * _SQUARE);
            boardPanel.Paint += BoardPaint;
            boardPanel.MouseClick += BoardClick;
            treeView.SetBounds(420, 10, 310, Board._SIZE * _SQUARE);
            statusLabel.SetBounds(10, 420, 720, 24);
            AddSide("Black", blackComputer, blackDepth, 10, false);
            AddSide("White", whiteComputer, whiteDepth, 240, true);
            newGameButton.Text = "New game";
            newGameButton.SetBounds(480, 450, 100, 28);
            newGameButton.Click += NewGame;
            Controls.AddRange(new Control[] { boardPanel, treeView, statusLabel, newGameButton });

            // One computer move per tick keeps the window live, even when both sides are computers.
            timer.Interval = 300;
            timer.Tick += TimerTick;
            timer.Start();

            // Called directly so the window opens on a ready game, by default a human black
            // against a depth-3 computer white.
            NewGame(this, EventArgs.Empty);
        }

        void AddSide(string name, CheckBox computer, NumericUpDown depth, int left, bool isComputer)
        {
            computer.Text = name + ": computer, depth";
            computer.Checked = isComputer;
            computer.SetBounds(left, 452, 170, 24);
            // Depth 0 would play no move.
            depth.Minimum = 1;
            depth.Value = 3;
            depth.SetBounds(left + 170, 452, 50, 24);
            Controls.Add(computer);
            Controls.Add(depth);
        }

        static Player NewPlayer(CheckBox computer, NumericUpDown depth)
        {
            if (computer.Checked)
                return new Player((int)depth.Value);
            else
                return new Player();
        }

        void NewGame(object sender, EventArgs e)
        {
            // Start takes white first and black second, as the engine tests confirm.
            game.Start(NewPlayer(whiteComputer, whiteDepth), NewPlayer(blackComputer, blackDepth));
            treeView.Nodes.Clear();
            UpdateView();
        }

        void UpdateView()
        {
            string turn;
            // Game over is checked first; a status reads like "Black 2, White 2: black to move".
            if (game.TurnNone)
                turn = "game over";
            else if (game.TurnBlack)
                turn = "black to move";
            else
                turn = "white to move";
            statusLabel.Text = String.Format("Black {0}, White {1}: {2}", game.PointsBlack, game.PointsWhite, turn);
            boardPanel.Invalidate();
        }

        void TimerTick(object sender, EventArgs e)
        {
            if (game.TurnComputer)
            {
                // Only one move per tick; a following computer move, including one after a skipped
                // side, waits for the next tick.
                game.PlayComputer();
                treeView.BeginUpdate();
                treeView.Nodes.Clear();
                // The engine leaves its last search tree in the static Player.treeNode;
                // BeginUpdate above defers redrawing until the new root is in.
                treeView.Nodes.Add(Player.treeNode);
                Player.treeNode.Expand();
                treeView.EndUpdate();
                UpdateView();
            }
        }

        void BoardClick(object sender, MouseEventArgs e)
        {
            // Integer division maps pixels to a square, e.g. (137, 260) to column 2, row 5; the
            // tests show an illegal square or a click on the computer's turn changes nothing.
            game.PlayHuman(e.X / _SQUARE, e.Y / _SQUARE);
            UpdateView();
        }

        void BoardPaint(object sender, PaintEventArgs e)
        {
            for (int x = 0; x < Board._SIZE; ++x)
                for (int y = 0; y < Board._SIZE; ++y)
                {
                    // One pixel short of the square, leaving a dark grid line.
                    Rectangle square = new Rectangle(x * _SQUARE, y * _SQUARE, _SQUARE - 1, _SQUARE - 1);
                    e.Graphics.FillRectangle(Brushes.DarkGreen, square);
                    // A 49-pixel square shrunk 5 on each side gives a 39-pixel disc.
                    square.Inflate(-5, -5);
                    if (game.IsSpaceBlack(x, y))
                        e.Graphics.FillEllipse(Brushes.Black, square);
                    else if (game.IsSpaceWhite(x, y))
                        e.Graphics.FillEllipse(Brushes.White, square);
                    else if (game.TurnHuman && game.IsValid(x, y))
                    {
                        // A further 13 on each side gives a 13-pixel dot, drawn only on human
                        // turns.
                        square.Inflate(-13, -13);
                        e.Graphics.FillEllipse(Brushes.LightGreen, square);
                    }
                }
        }
    }
}
