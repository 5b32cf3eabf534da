/*
 * Checks the engine with xunit facts, mostly by playing coordinate pairs on a Game with two human
 * players and comparing disc counts and turn flags. Other facts drive Board and Player directly:
 * set discs on an empty board, count flips, and compare the minimax and alpha-beta values.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Othello.Engine;
using Xunit;

namespace Othello.Tests
{
    public class EngineTests
    {
        static Game HumanGame()
        {
            Game game = new Game();
            game.Start(new Player(), new Player());
            return game;
        }

        // Each move is x, y; the sides alternate from black unless a side is skipped.
        static Game Played(params int[] moves)
        {
            Game game = HumanGame();
            // Moves must come in pairs; an odd count reads past the array on the last step.
            for (int i = 0; i < moves.Length; i += 2)
                game.PlayHuman(moves[i], moves[i + 1]);
            return game;
        }

        [Fact]
        public void NewGameHasTheCentreFourWithBlackToMove()
        {
            Game game = HumanGame();

            Assert.True(game.IsSpaceWhite(3, 3) && game.IsSpaceWhite(4, 4));
            Assert.True(game.IsSpaceBlack(3, 4) && game.IsSpaceBlack(4, 3));
            Assert.True(game.TurnBlack && game.TurnHuman);
            Assert.Equal(2, game.PointsBlack);
            Assert.Equal(2, game.PointsWhite);
        }

        [Fact]
        public void HumanMovePlaysOnlyLegalSquares()
        {
            Game game = HumanGame();
            // (0,0) touches no disc and (3,3) is occupied, so both moves and the computer call
            // below leave the four starting discs.
            Assert.False(game.IsValid(0, 0));
            Assert.False(game.IsValid(3, 3));
            game.PlayHuman(0, 0);
            game.PlayHuman(3, 3);
            game.PlayComputer();
            Assert.True(game.TurnBlack);
            Assert.Equal(4, game.PointsBlack + game.PointsWhite);

            // Column 2, row 3 flanks white (3,3) with black (4,3): black 2 + 1 placed + 1 flipped
            // = 4, white 2 - 1 = 1.
            Assert.True(game.IsValid(2, 3));
            game.PlayHuman(2, 3);
            Assert.True(game.IsSpaceBlack(2, 3) && game.IsSpaceBlack(3, 3));
            Assert.Equal(4, game.PointsBlack);
            Assert.Equal(1, game.PointsWhite);
            Assert.True(game.TurnWhite);
        }

        [Fact]
        public void ComputerMovePlaysItsSearchedMoveAndRecordsTheTree()
        {
            Game game = new Game();
            game.Start(new Player(), new Player(3));
            // Black, the computer, is to move, so this human move is ignored, as the next
            // assertion shows.
            game.PlayHuman(2, 3);
            Assert.True(game.TurnBlack && game.TurnComputer);

            game.PlayComputer();

            // Every opening move flips exactly one disc, so the counts are 4 and 1 whichever move
            // the search picks.
            Assert.Equal(4, game.PointsBlack);
            Assert.Equal(1, game.PointsWhite);
            Assert.True(game.TurnWhite && game.TurnHuman);
            // The top child names the chosen move in 1-based coordinates, which must now hold
            // black.
            Match top = Regex.Match(Player.treeNode.Nodes[0].Text, @"^MAX = -?\d+ \(\d+/\d+\) \[(\d), (\d)\]$");
            Assert.True(top.Success, Player.treeNode.Nodes[0].Text);
            Assert.True(game.IsSpaceBlack(int.Parse(top.Groups[1].Value) - 1, int.Parse(top.Groups[2].Value) - 1));
            Assert.NotEmpty(Player.treeNode.Nodes[0].Nodes);
        }

        [Fact]
        public void NoMoveSkipsTheSideAndNeitherEndsTheGame()
        {
            // After the eighth move, white's, black has no move, so the turn comes straight back to white.
            Game skipped = Played(2, 3, 2, 2, 2, 1, 1, 1, 4, 5, 2, 0, 0, 0, 0, 2);
            Assert.True(skipped.TurnWhite);

            // The expected result of these nine moves is a board with no white disc, so neither
            // side can move.
            Game over = Played(2, 3, 2, 2, 2, 1, 1, 3, 0, 4, 5, 3, 6, 3, 2, 4, 3, 5);
            Assert.True(over.TurnNone);
            Assert.False(over.TurnBlack || over.TurnWhite || over.TurnHuman || over.TurnComputer);
            Assert.Equal(0, over.PointsWhite);

            Board won = Board.Empty();
            won.SpaceSet(0, 0, Board._BLACK);
            // A finished game scores plus or minus 100; the one-to-one board after the white disc
            // still scores -100 for black.
            Assert.Equal(100, won.StaticEvaluator(Board._BLACK));
            Assert.Equal(-100, won.StaticEvaluator(Board._WHITE));
            won.SpaceSet(7, 7, Board._WHITE);
            Assert.True(won.GameOver());
            Assert.Equal(-100, won.StaticEvaluator(Board._BLACK));
        }

        [Fact]
        public void MiniMaxPlaysItsBestMoveWithAlphaBetasValue()
        {
            Board board = Board.Start();
            board.Move(2, 3, Board._BLACK);
            board.Move(2, 2, Board._WHITE);
            Player player = new Player(3);
            player.playerColor = Board._BLACK;
            // MiniMax is given this copy and plays its chosen move on it, which the disc total
            // check below relies on.
            Board searched = board.Copy();

            int value = player.MiniMax(searched, 3, Board._BLACK, new TreeNode());

            Assert.Equal(value, player.AlphaBeta(board.Copy(), 3, Board._BLACK, Int32.MinValue, Int32.MaxValue, new TreeNode()));
            Assert.Equal(board.Points(Board._BLACK) + board.Points(Board._WHITE) + 1, searched.Points(Board._BLACK) + searched.Points(Board._WHITE));
            // The position after the chosen move, searched two plies with white to move, has the
            // same value for black.
            Assert.Equal(value, player.MiniMax(searched, 2, Board._WHITE, new TreeNode()));
        }

        [Fact]
        public void MoveFlipsEveryCapturedLineAndNothingElse()
        {
            Board board = Board.Empty();
            board.SpaceSet(1, 0, Board._WHITE);
            board.SpaceSet(2, 0, Board._WHITE);
            board.SpaceSet(3, 0, Board._BLACK);
            board.SpaceSet(1, 1, Board._WHITE);
            board.SpaceSet(2, 2, Board._BLACK);
            for (int y = 1; y < Board._SIZE; ++y)
                board.SpaceSet(0, y, Board._WHITE);
            board.SpaceSet(6, 0, Board._WHITE);
            board.SpaceSet(7, 1, Board._WHITE);
            board.SpaceSet(7, 2, Board._BLACK);

            var moves = board.MoveGenerator(Board._BLACK);
            moves.Sort();
            Assert.True(moves[0].x == 0 && moves[0].y == 0);
            // Black flips (1,0) and (2,0) against (3,0) and (1,1) against (2,2); the white left
            // column has no black end.
            Assert.Equal(3, board.MoveValue(0, 0, Board._BLACK));
            // From (7,0) only (7,1) is flanked, by (7,2); (6,0) has an empty square behind it.
            Assert.Equal(1, board.MoveValue(7, 0, Board._BLACK));

            Assert.Equal(3, board.Move(0, 0, Board._BLACK));
            Assert.True(board.SpaceColor(1, 0) == Board._BLACK && board.SpaceColor(2, 0) == Board._BLACK && board.SpaceColor(1, 1) == Board._BLACK);
            // Twelve white discs were set and three flipped.
            Assert.Equal(9, board.Points(Board._WHITE));
            Assert.Equal(1, board.Move(7, 0, Board._BLACK));
            Assert.Equal(Board._WHITE, board.SpaceColor(6, 0));
            Assert.Equal(Board._BLACK, board.SpaceColor(7, 1));
        }
    }
}
