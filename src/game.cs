/*
 * Keeps the 10 by 10 board as numbers, along with score, gate and remaining time; 0 marks an empty
 * cell and 1 to 10 name the picture file drawn for a cell. initData deals a fresh board and
 * drawData rebuilds the Grid from it. XiaoXiao applies a swap, flood-fills the same-picture group
 * at each swapped cell with Check into TempData, and then clears, scores and refills groups of
 * three or more. IsSuccess and LimitScore decide when the window moves on to the next gate.
 */
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System;
namespace wpfXiaoxiaole
{
    class Game
    {
        /// <summary>
        /// Seconds left, counted down by the window's timer; a double clear in XiaoXiao adds
        /// AwardTime to it.
        /// </summary>
        public int GateTime = 240;
        private int AwardTime = 20;
        public int GateScore = 2000;
        public int StepScore = 500;
        public int Gate = 1;
        /// <summary>
        /// Cell values indexed by [row, column], matching the Grid row and column that drawData
        /// gives each cell.
        /// </summary>
        private int[,] data = new int[10, 10];
        /// <summary>
        /// Scratch marks for one flood fill, where a nonzero entry means Check reached that cell.
        /// initTempData must zero it before each Check, or cells from the previous fill would be
        /// counted again and block the new fill.
        /// </summary>
        private int[,] TempData = new int[10, 10];
        public int Score = 0;
        /// <summary>
        /// Set by ClearPic and reset at the start of each XiaoXiao, telling the window whether to
        /// redraw.
        /// </summary>
        public bool IsRedraw = false;
        /// <summary>
        /// 初始化
        /// </summary>
        public void initData()
        {
            for (int i = 0; i < this.data.GetLength(0); i++)
            {
                for (int j = 0; j < this.data.GetLength(1); j++)
                {
                    data[i, j] = 0;
                }
            }
            // Places exactly ten cells of each value 1 to 9 by retrying random cells until an
            // empty one turns up. The 90 filled cells leave 10 empty ones, which become value 10,
            // so every value from 1 to 10 appears ten times.
            Random ro = new Random();
            for (int m = 1; m <= 9; m++)
            {
                for (int n = 0; n < 10; )
                {
                    int iRow = ro.Next(10);
                    int iCol = ro.Next(10);
                    if (data[iRow, iCol] == 0)
                    {
                        data[iRow, iCol] = m;
                        n++;
                    }
                }
            }
            //填充空位
            for (int i = 0; i < this.data.GetLength(0); i++)
            {
                for (int j = 0; j < this.data.GetLength(1); j++)
                {
                    if (data[i, j] == 0)
                    {
                        data[i, j] = 10;
                    }
                }
            }
            // Only Score is reset here; GateTime and Gate keep their values across gates.
            Score = 0;
        }
        public void drawData(Grid map)
        {
            // Discards every existing Border, so Borders moved by the window's swap are replaced
            // by a fresh layout that matches data.
            map.Children.Clear();
            for (int i = 0; i < data.GetLength(0); i++)
            {
                for (int j = 0; j < data.GetLength(1); j++)
                {
                    // Empty cells (0) are drawn too, from Images/0.png.
                    string szpath = "Images/" + data[i, j] + ".png";
                    Image img = new Image();
                    img.Source = new BitmapImage(new Uri(szpath, UriKind.Relative));
                    img.Width = 55;
                    img.Height = 55;
                    Border bd = new Border();
                    bd.Child = img;
                    bd.Width = 58;
                    bd.Height = 58;
                    Grid.SetRow(bd, i);
                    Grid.SetColumn(bd, j);
                    map.Children.Add(bd);
                }
            }
        }
        private void initTempData()
        {
            for (int i = 0; i < this.TempData.GetLength(0); i++)
            {
                for (int j = 0; j < this.TempData.GetLength(1); j++)
                {
                    TempData[i, j] = 0;
                }
            }
        }
        private int CountTempData()
        {
            int num = 0;
            for (int i = 0; i < this.TempData.GetLength(0); i++)
            {
                for (int j = 0; j < this.data.GetLength(1); j++)
                {
                    if (TempData[i, j] != 0)
                    {
                        num++;
                    }
                }
            }
            return num;
        }
        private void CalculateScore(int number)
        {
            // A group scores 100 plus 50 times the square of its size minus three: 3 cells give
            // 100, 4 give 150 and 5 give 300.
            int num = number - 3;
            Score += 100 + num * num * 50;
        }
        /// <summary>
        /// Empties every cell marked by the last flood fill; the marks stay in TempData until the
        /// next initTempData.
        /// </summary>
        private void ClearPic()
        {
            for (int i = 0; i < data.GetLength(0); i++)
            {
                for (int j = 0; j < data.GetLength(1); j++)
                {
                    if (TempData[i, j] != 0)
                    {
                        data[i, j] = 0;
                    }
                }
            }
            this.IsRedraw = true;
        }
        public void XiaoXiao(Position begin, Position end)
        {
            // Reset first so that IsRedraw reflects only this call.
            this.IsRedraw = false;
            //判断是否可消
            if (data[begin.Row, begin.Col] == data[end.Row, end.Col])
            {
                return;
            }
            // The swap in data is kept whether or not a group clears, matching the Borders the
            // window has already moved.
            int temp = data[begin.Row, begin.Col];
            data[begin.Row, begin.Col] = data[end.Row, end.Col];
            data[end.Row, end.Col] = temp;
            int picBegin = data[begin.Row, begin.Col];
            //检查begin
            initTempData();
            // Only the groups that contain the two swapped cells are examined, and each needs at
            // least three connected cells to clear.
            Check(picBegin, begin);
            int num = CountTempData();
            int xiaoxiaoCount = 0;
            int all = 0;
            if (num >= 3)
            {
                CalculateScore(num);
                ClearPic();
                xiaoxiaoCount++;
                all += num;
            }
            // Read after the first group may already be cleared; if end belonged to that group the
            // value is now 0, Check returns at once and the count is 0.
            int picEnd = data[end.Row, end.Col];
            initTempData();
            Check(picEnd, end);
            num = CountTempData();
            if (num >= 3)
            {
                CalculateScore(num);
                ClearPic();
                all += num;
                xiaoxiaoCount += 1;
            }
            // Clearing two groups in one swap adds AwardTime (20) seconds.
            if (xiaoxiaoCount == 2)
            {
                this.GateTime += AwardTime;
            }
            // Five or more cleared cells get the same number of new pictures: groups of 3 and 4
            // score 250, earn 20 seconds and place 7 pictures on randomly chosen empty cells.
            // Fewer than five leave the cleared cells empty.
            if (all >= 5)
            {
                AddPic(all);
            }
        }
        /// <summary>
        /// Keeps drawing random cells until num empty ones have each received a random value from 1
        /// to 10, so it ends only once that many empty cells have been found.
        /// </summary>
        private void AddPic(int num)
        {
            int count = 0;
            Random ro = new Random();
            while (true)
            {
                int Row = ro.Next(10);
                int Col = ro.Next(10);
                if (this.data[Row, Col] == 0)
                {
                    this.data[Row, Col] = ro.Next(1, 11);
                    count++;
                }
                if (count == num)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Four-way recursive flood fill from start over cells equal to pic, marking each in
        /// TempData. Each bounds test checks only the coordinate that moves.
        /// An empty cell (0) forms no group: it would leave TempData unmarked and recurse forever.
        /// </summary>
        private void Check(int pic, Position start)
        {
            if (pic == 0) return;
            // Marking the cell with pic before recursing stops the neighbour calls from walking
            // back into it.
            TempData[start.Row, start.Col] = pic;
            Position down = start.GetPosition(Direction.Down);
            if (down.Row < 10 && TempData[down.Row, down.Col] == 0)//未检查
            {
                if (data[down.Row, down.Col] == pic)//符合条件
                {
                    Check(pic, down);//递归
                }
            }
            Position left = start.GetPosition(Direction.Left);
            if (left.Col >= 0 && TempData[left.Row, left.Col] == 0)
            {
                if (data[left.Row, left.Col] == pic)
                {
                    Check(pic, left);
                }
            }
            Position up = start.GetPosition(Direction.Up);
            if (up.Row >= 0 && TempData[up.Row, up.Col] == 0)
            {
                if (data[up.Row, up.Col] == pic)
                {
                    Check(pic, up);
                }
            }
            Position right = start.GetPosition(Direction.Righ);
            if (right.Col < 10 && TempData[right.Row, right.Col] == 0)
            {
                if (data[right.Row, right.Col] == pic)
                {
                    Check(pic, right);
                }
            }
        }
        /// <summary>
        /// True when any cell still holds a picture; a board emptied by clearing counts as a won
        /// gate in IsSuccess.
        /// </summary>
        private bool HasPic()
        {
            bool isHas = false;
            for (int i = 0; i < data.GetLength(0); i++)
            {
                for (int j = 0; j < data.GetLength(1); j++)
                {
                    if (data[i, j] != 0)
                    {
                        isHas = true;
                        break;
                    }
                }
            }
            return isHas;
        }
        /// <summary>
        /// A gate is won when the board is empty or Score reaches LimitScore; the window checks
        /// this once per timer tick.
        /// </summary>
        public bool IsSuccess()
        {
            if (!HasPic())
            {
                return true;
            }
            if (Score >= LimitScore())
            {
                return true;
            }
            return false;
        }
        public int LimitScore()
        {
            
            // Gate 1 needs 2000 points and each later gate needs 500 more, so gate 3 needs 3000.
            return GateScore + (Gate - 1) * StepScore;
        }
    }
}
