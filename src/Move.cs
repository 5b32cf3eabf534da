/*
 * Holds a candidate square with its capture count as built by Board.MoveGenerator, and orders
 * moves so that sorting puts the most captures first.
 */
using System;

namespace Othello.Engine
{
    public class Move : IComparable<Move>
    {
        public int x;
        public int y;
        int value;
        double random;  //Random value to break ties

        static Random rand = new Random();
        public Move(int x, int y, int value)
        {
            this.x = x;
            this.y = y;
            this.value = value;
            random = rand.NextDouble();
        }

        public override String ToString()
        {
            return String.Format("<{0}, {1}>, {2}", x, y, value);
        }

        //Move comparison for sorting
        public int CompareTo(Move other)
        {
            // For values 5 and 3, the move with 3 compares to the one with 5 as 2, so 3 sorts
            // after 5; equal values are ordered by the random field.
            if (other == this)
                return 0;
            else if (other.value - value != 0)
                return other.value - value;
            else if (other.random > random)
                return 1;
            else
                return -1;
        }

        public readonly static Move Empty = new Move(-1, -1, -1);   //An invalid, empty move
    }
}
