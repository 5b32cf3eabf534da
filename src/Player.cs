/*
 * Represents one side, human or computer; for the computer it chooses a move by a depth-limited
 * game-tree search. The one-argument AlphaBeta resets the static treeNode and searches from
 * playerColor with the full window and depth equal to difficulty. Each recursive call records its
 * scores and cutoffs in a TreeNode and plays its best move on the board it was given, which at the
 * top call is the game's board. MiniMax runs the same search without pruning. Scores always come
 * from StaticEvaluator for playerColor, so levels where that color moves maximise and the others
 * minimise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Othello.Engine
{
    public class Player
    {
        /// <summary>
        /// Replaced on every top-level search, so it only holds the tree of the latest computer
        /// move.
        /// </summary>
        public static TreeNode treeNode;

        public int playerColor;
        public bool computer;
        public int difficulty;

        public Player()
        {
            computer = false;
        }

        public Player(int difficulty)
        {
            computer = true;
            this.difficulty = difficulty;
        }

        public void AlphaBeta(Board board)
        {
            treeNode = new TreeNode();
            AlphaBeta(board, difficulty, playerColor, Int32.MinValue, Int32.MaxValue, treeNode);
        }

        public int AlphaBeta(Board board, int depth, int currentPlayer, int alpha, int beta, TreeNode node)
        {
            // Each call adds one child under the caller's node, so the tree mirrors the recursion,
            // and leaves show the evaluator score.
            TreeNode child = new TreeNode();
            node.Nodes.Add(child);

            if (board.GameOver())
            {
                int score = board.StaticEvaluator(playerColor);
                child.Text = score.ToString();
                return score;
            }

            if (depth == 0)
            {
                int score = board.StaticEvaluator(playerColor);
                child.Text = score.ToString();
                return score;
            }

            // A player with no legal move passes: the search continues with the opponent on the
            // same board at the same depth, so a pass does not use up a ply.
            if (!board.CanPlay(currentPlayer))
            {
                int score = AlphaBeta(board, depth, -currentPlayer, alpha, beta, child);
                child.Text = "Skip";
                return score;
            }

            List<Move> moves = board.MoveGenerator(currentPlayer);
            // Sorting by capture count, highest first, sets the order in which children are
            // searched, and that order decides where cutoffs happen.
            moves.Sort();
            Move bestMove = Move.Empty;
            foreach(Move move in moves)
            {
                // Each move is tried on a copy, so this level's board stays unchanged for the
                // sibling moves.
                Board b = board.Copy();
                b.Move(move.x, move.y, currentPlayer);
                int score = AlphaBeta(b, depth - 1, -currentPlayer, alpha, beta, child);

                if (currentPlayer == playerColor)
                {
                    if (score > alpha)
                    {
                        alpha = score;
                        bestMove = move;
                    }

                    // When alpha reaches beta, the minimising parent already has a reply no
                    // greater than beta, so the remaining moves cannot change its choice. The
                    // label records the bound and how many moves were searched.
                    if (alpha >= beta)
                    {
                        child.Text += String.Format("MAX >= {0} ({1}/{2})", alpha, moves.IndexOf(move) + 1, moves.Count);
                        return alpha;
                    }
                }
                else
                {
                    if (score < beta)
                    {
                        beta = score;
                        bestMove = move;
                    }

                    if (alpha >= beta)
                    {
                        child.Text += String.Format("MIN <= {0} ({1}/{2})", beta, moves.IndexOf(move) + 1, moves.Count);
                        return beta;
                    }
                }

            }

            // bestMove stays Empty if no move improved the bound, and then nothing is played. In
            // deeper calls this only changes that level's copy.
            if (!bestMove.Equals(Move.Empty))
                board.Move(bestMove.x, bestMove.y, currentPlayer);

            if(currentPlayer == playerColor)
            {
                child.Text += String.Format("MAX = {0} ({1}/{2}) [{3}, {4}]", alpha, moves.Count, moves.Count, bestMove.x + 1, bestMove.y + 1);
                return alpha;
            }
            else
            {
                child.Text += String.Format("MIN = {0} ({1}/{2}) [{3}, {4}]", beta, moves.Count, moves.Count, bestMove.x + 1, bestMove.y + 1);
                return beta;
            }
        }



        public int MiniMax(Board board, int depth, int currentPlayer, TreeNode parentNode)
        {
            TreeNode node = new TreeNode();
            parentNode.Nodes.Add(node);

            if (currentPlayer == playerColor)
                node.Text = "MAX: ";
            else
                node.Text = "MIN: ";

            if (board.GameOver())
            {
                int score = board.StaticEvaluator(playerColor);
                node.Text += score.ToString();
                return score;
            }

            if (depth == 0)
            {
                int score = board.StaticEvaluator(playerColor);
                node.Text += score.ToString();
                return score;
            }

            //Note that we're not on the game over state, but our player cannot move
            //in the current state. According to Othello rules, if a player cannot
            //move, then his/her turn is skipped. So we check for this scenario here
            //but note that we do not count any move in this scenario, so we still
            //pass in the current depth
            if (!board.CanPlay(currentPlayer))
            {
                int score = MiniMax(board, depth, -currentPlayer, node);
                node.Text += score.ToString();
                return score;
            }

            List<Move> moves = board.MoveGenerator(currentPlayer);
            Move bestMove = Move.Empty;
            // The legal moves list is not empty here, and evaluator scores stay far from the int
            // extremes, so the first move examined always becomes bestMove.
            int bestScore;
            if (currentPlayer == playerColor)
                bestScore = Int32.MinValue;
            else
                bestScore = Int32.MaxValue;


            foreach (Move move in moves)
            {
                Board b = board.Copy();
                b.Move(move.x, move.y, currentPlayer);
                int score = MiniMax(b, depth - 1, -currentPlayer, node);

                if (currentPlayer == playerColor)
                {
                    if (score > bestScore)
                    {
                        bestScore = score;
                        bestMove = move;
                    }   
                }
                else if (score < bestScore)
                {
                    bestScore = score;
                    bestMove = move;
                }
            }

            if (!bestMove.Equals(Move.Empty))
                board.Move(bestMove.x, bestMove.y, currentPlayer);

            node.Text += bestScore.ToString();
            return bestScore;
        }
    }
}
