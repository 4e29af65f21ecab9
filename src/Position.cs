/*
 * Holds a row and column on the board and answers two questions about them: whether another cell
 * is the same cell, an edge neighbour or neither, and which cell lies one step away in a given
 * direction.
 */
namespace wpfXiaoxiaole
{
    enum PositionType { SamePoint, Neighbour, Other }
    enum Direction { Left,Up, Righ, Down }
    class Position
    {
        private int iRow;

        public int Row
        {
            get { return iRow; }
            set { iRow = value; }
        }
        private int iCol;

        public int Col
        {
            get { return iCol; }
            set { iCol = value; }
        }
        public Position(int r,int c)
        {
            Row = r;
            Col = c;
        }
        /// <summary>
        /// Only cells that share an edge count as neighbours: from (2,3), both (3,3) and (2,4) give
        /// Neighbour, but the diagonal (3,4) gives Other.
        /// </summary>
        public PositionType JudgePosition(Position pos)
        {
            if (Row==pos.Row && Col==pos.Col)
            {
                return PositionType.SamePoint;
            }
            else if (Col == pos.Col && (Row == pos.Row + 1 || Row == pos.Row - 1))
            {
                return PositionType.Neighbour;
            }
            else if (Row == pos.Row && (Col == pos.Col + 1 || Col == pos.Col - 1))
            {
                return PositionType.Neighbour;
            }
            else
            {
                return PositionType.Other;
            }
        }
        /// <summary>
        /// There is no bounds check, so from (0,0) Left gives (0,-1) and callers must test the
        /// result. Any direction other than Left, Up or Righ yields Down.
        /// </summary>
        public Position GetPosition(Direction direction)
        {
            if (direction== Direction.Left)
            {
                return new Position(Row, Col - 1);
            }
            else if (direction == Direction.Up)
            {
                return new Position(Row - 1, Col );
            }
            else if (direction == Direction.Righ)
            {
                return new Position(Row, Col + 1);
            }
            else
            {
                return new Position(Row+1, Col);
            }
        }
    }
}
