/*
 * Runs one game between two Player objects on a Board and tracks whose turn it is. Start assigns
 * colors, resets the board and gives black the first turn. PlayHuman or PlayComputer then moves
 * for the current player and calls SwitchTurn. SwitchTurn hands the turn over, skips a side with
 * no legal move, and sets the current player to null once neither side can move.
 */
namespace Othello.Engine
{
    public class Game
    {
        /// <summary>
        /// Until Start is called the board has no pieces and currentPlayer is null, so TurnNone is
        /// true and neither play method acts.
        /// </summary>
        Board gameBoard = Board.Empty();
        Player currentPlayer;
        Player whitePlayer;
        Player blackPlayer;

        public bool TurnBlack
            { get { if (TurnNone) return false; else return currentPlayer == blackPlayer; } }
        public bool TurnWhite
            { get { if (TurnNone) return false; else return currentPlayer == whitePlayer; } }
        public bool TurnNone
            { get { return currentPlayer == null; } }
        public bool TurnHuman
            { get { return !TurnNone && !currentPlayer.computer; } }
        public bool TurnComputer
            { get { return !TurnNone && currentPlayer.computer; } }
        public int PointsBlack
            { get { return gameBoard.Points(Board._BLACK); } }
        public int PointsWhite
            { get { return gameBoard.Points(Board._WHITE); } }

        public void Start(Player white, Player black)
        {
            whitePlayer = white;
            whitePlayer.playerColor = Board._WHITE;
            blackPlayer = black;
            blackPlayer.playerColor = Board._BLACK;

            gameBoard = Board.Start();
            currentPlayer = blackPlayer;
        }

        public bool IsSpaceBlack(int x, int y)
            { return gameBoard.SpaceColor(x, y) == Board._BLACK; }
        
        public bool IsSpaceWhite(int x, int y)
            { return gameBoard.SpaceColor(x, y) == Board._WHITE; }

        public bool IsValid(int x, int y)
            { return !TurnNone && gameBoard.CanMove(x, y, currentPlayer.playerColor); }
            
        public void PlayHuman(int x, int y)
        {
            // A click on an illegal square, or during the computer's turn, is ignored and the turn
            // stays the same.
            if (TurnHuman && gameBoard.CanMove(x, y, currentPlayer.playerColor))
            {
                gameBoard.Move(x, y, currentPlayer.playerColor);
                SwitchTurn();
            }
        }

        public void PlayComputer()
        {
            if (TurnComputer)
            {
                // The top-level AlphaBeta call places the computer's piece directly on gameBoard.
                currentPlayer.AlphaBeta(gameBoard);
                SwitchTurn();
            }   
        }

        void SwitchTurn()
        {
            if (gameBoard.GameOver())
                currentPlayer = null;
            else
            {
                if (TurnBlack)
                    currentPlayer = whitePlayer;
                else if (TurnWhite)
                    currentPlayer = blackPlayer;

                // If the new player has no legal move, the recursive call switches back. The game
                // is not over, so the other side can move, and the recursion stops after one more
                // level.
                if (!gameBoard.CanPlay(currentPlayer.playerColor))
                    SwitchTurn();
            }
        }
    }
}
