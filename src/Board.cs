using System.Collections.Generic;

namespace Othello.Engine
{
    /// <summary>
    /// A square belongs to black, to white, or to neither, depending on which of the two bool grids
    /// is set. SpaceSet keeps both grids from being true at once.
    /// </summary>
    public class Board
    {
        public bool[,] blackBoard = new bool[_SIZE, _SIZE];
        public bool[,] whiteBoard = new bool[_SIZE, _SIZE];

        public const int _BLACK = 1;
        public const int _WHITE = -1;
        public const int _EMPTY = 0;
        public const int _SIZE = 8;
        public bool SpaceValid(int x, int y)
        {
            if (x < 0 || y < 0)
                return false;
            else if (x >= _SIZE || y >= _SIZE)
                return false;
            else
                return true;
        }
        /// <summary>
        /// No bounds check; call SpaceValid first for off-board coordinates.
        /// </summary>
        public int SpaceColor(int x, int y)
        {
            if (blackBoard[x, y])
                return _BLACK;
            else if (whiteBoard[x, y])
                return _WHITE;
            else
                return _EMPTY;
        }
        public void SpaceSet(int x, int y, int playerColor)
        {
            // Any value other than _BLACK is treated as white, and _EMPTY is never cleared this
            // way.
            if (playerColor == _BLACK)
            {
                blackBoard[x, y] = true;
                whiteBoard[x, y] = false;
            }
            else
            {
                blackBoard[x, y] = false;
                whiteBoard[x, y] = true;
            }
        }


        public Board Copy()
        {
            Board board = new Board();
            // Clone is enough because the arrays hold bools, so the copy shares nothing with this
            // board.
            board.blackBoard = blackBoard.Clone() as bool[,];
            board.whiteBoard = whiteBoard.Clone() as bool[,];

            return board;
        }

        //Points for a player
        public int Points(int playerColor)
        {
            int points = 0;
            for (int i = 0; i < _SIZE; ++i)
                for (int j = 0; j < _SIZE; ++j)
                    if (SpaceColor(i, j) == playerColor)
                        points++;

            return points;
        }

        //Static evaluation function
        public int StaticEvaluator(int playerColor)
        {
            // While the game is on, the score is the piece difference, e.g. 20 vs 14 gives 6. Once
            // it is over, a win becomes 100 and a tie or loss -100.
            int difference = Points(playerColor) - Points(-playerColor);
            
            if (GameOver())
            {
                if (difference > 0)
                    return 100;
                else
                    return -100;
            }
            else
                return difference;
        }

        public List<Move> MoveGenerator(int player)
        {
            List<Move> moveList = new List<Move>();

            for (int i = 0; i < _SIZE; ++i)
                for (int j = 0; j < _SIZE; ++j)
                {
                    int value = MoveValue(i, j, player);
                    if (value > 0)
                        moveList.Add(new Move(i, j, value));
                }

            return moveList;
        }

        public bool CanPlay(int player)
        {
            for (int x = 0; x < _SIZE; ++x)
                for (int y = 0; y < _SIZE; ++y)
                    if (MoveValue(x, y, player) > 0)
                        return true;
            
            return false;
        }

        public bool GameOver()
        {
            if (!CanPlay(_BLACK) && !CanPlay(_WHITE))
                return true;
            else
                return false;
        }

        /// <summary>
        /// A move is legal only if it flips at least one piece in some direction.
        /// </summary>
        public bool CanMove(int x, int y, int player)
        {
            if (MoveValue(x, y, player) > 0)
                return true;
            else
                return false;
        }
 

        //Returns the value of a move
        public int MoveValue(int x, int y, int player)
        {
            if (SpaceColor(x, y) != _EMPTY)
                return 0;

            int value = 0;
            for (int i = -1; i <= 1; ++i)
                for (int j = -1; j <= 1; ++j)
                {
                    if (i == 0 && j == 0)
                        continue;

                    // score starts at 1, so a direction with k opponent pieces ends at k+1. Only k
                    // of at least 1 followed by the player's own piece counts.
                    int score = 1;
                    int pX = x + i, pY = y + j;
                    //Count any opponent's spaces in one direction
                    while (SpaceValid(pX, pY) && SpaceColor(pX, pY) == -player)
                    {
                        score++;
                        pX += i;
                        pY += j;
                    }

                    //If the result of that direction is that we
                    //capture our opponent's piece, it's a valid move
                    //while result being the count minus one because that
                    //doesn't count the actual point, and that the only way
                    //to capture is if the count is greater than one (two for the
                    //score count)
                    if (score > 1 && SpaceValid(pX, pY) && SpaceColor(pX, pY) == player)
                        value += score - 1;
                }
            
            return value;
        }

        /// <summary>
        /// No legality check is made: the square is set even if nothing flips. Returns the number
        /// of flipped pieces.
        /// </summary>
        public int Move(int x, int y, int player)
        {
            SpaceSet(x, y, player);

            int value = 0;
            for (int i = -1; i <= 1; ++i)
                for (int j = -1; j <= 1; ++j)
                {
                    if (i == 0 && j == 0)
                        continue;

                    //We start at one so that we don't have to worry about getting
                    //a zero because if we are here that means that we have been
                    //captured, which forces the garuntee that we have at least
                    //one space, the actual point
                    int moveScore = 1;
                    int pX = x + i, pY = y + j;
                    while(SpaceValid(pX, pY) && SpaceColor(pX, pY) == -player)
                    {
                        moveScore++;
                        pX += i;
                        pY += j;
                    }

                    //Having a score count of one is not valid because not only have we
                    //not captured any opponent's spaces, if we were to switch back to the
                    //start position, we go to an invalid space, hence why there is an
                    //SpaceValid, but, if we went to an invalid space and we counted
                    //any opponent's spaces, there is not way we could capture that
                    //assuming that we set the board edge to contain neither colors.
                    //Yes, there is the possibility of an intermediate move score count
                    //of one, but it will be imposible to capture such a move because it
                    //isn't a move at all, just adjacent pieces.
                    if (moveScore > 1 && SpaceValid(pX, pY) && SpaceColor(pX, pY) == player)
                    {
                        value += moveScore - 1;
                        
                        //Set those space owners. The count must be greater than zero.
                        do
                        {
                            SpaceSet(pX, pY, player);
                            moveScore--;
                            pX -= i;
                            pY -= j;
                        } while (moveScore > 0);
                    }
                }
            
            return value;
        }

        public static Board Empty()
        {
            Board b = new Board();
            // Initialize does nothing for bool arrays; new arrays are already all false.
            b.blackBoard.Initialize();
            b.whiteBoard.Initialize();

            return b;
        }

        public static Board Start()
        {
            Board b = new Board();
            b.blackBoard.Initialize();
            b.whiteBoard.Initialize();
            // Standard centre setup: two pieces of each colour on the diagonals.
            b.SpaceSet(3, 3, _WHITE);
            b.SpaceSet(4, 4, _WHITE);
            b.SpaceSet(3, 4, _BLACK);
            b.SpaceSet(4, 3, _BLACK);
            
            return b;
        }
    }
}
