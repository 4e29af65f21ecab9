/*
 * Drives a Game through its public moves while reading and editing its private board directly, so
 * every case starts from a board with known values. Board builds a layout with no line of equal
 * pictures, and each test plants a few values before calling XiaoXiao. The tests then check the
 * cells, Score, GateTime and IsRedraw afterwards.
 */
using System.Linq;
using System.Reflection;
using Xunit;

namespace wpfXiaoxiaole.Tests
{
    public class GameTests
    {
        /// <summary>
        /// Reflection reaches the private 2-D array named data. A test that writes into the
        /// returned array changes the game's own board, because the same array reference is handed
        /// back.
        /// </summary>
        static readonly FieldInfo DataField =
            typeof(Game).GetField("data", BindingFlags.NonPublic | BindingFlags.Instance);

        static int[,] Data(Game game) => (int[,])DataField.GetValue(game);

        /// <summary>A game whose board has no two equal neighbours.</summary>
        static Game Board()
        {
            var game = new Game();
            var data = Data(game);
            for (int r = 0; r < 10; r++)
                for (int c = 0; c < 10; c++)
                    data[r, c] = 1 + (3 * r + c) % 10;
            return game;
        }

        [Fact]
        public void NewBoardHoldsTenOfEachPictureAndResetsScore()
        {
            var game = new Game { Score = 500 };
            game.initData();
            var counts = Data(game).Cast<int>().GroupBy(v => v).ToDictionary(g => g.Key, g => g.Count());
            Assert.Equal(Enumerable.Range(1, 10), counts.Keys.OrderBy(k => k));
            Assert.All(counts.Values, n => Assert.Equal(10, n));
            Assert.Equal(0, game.Score);
        }

        [Fact]
        public void SwapMakingALineOfThreeClearsAndScoresIt()
        {
            var game = Board();
            var data = Data(game);
            // Here [1,2] is 6 and [0,2] is 3. Swapping them leaves 6,6,6 across the top of row 0,
            // which is cleared for 100 points.
            data[0, 0] = data[0, 1] = data[1, 2];
            game.XiaoXiao(new Position(0, 2), new Position(1, 2));
            Assert.Equal(new[] { 0, 0, 0 }, new[] { data[0, 0], data[0, 1], data[0, 2] });
            Assert.Equal(3, data[1, 2]);
            Assert.Equal(100, game.Score);
            Assert.True(game.IsRedraw);
        }

        [Fact]
        public void SwapWithoutGroupOnlyExchangesCells()
        {
            var game = Board();
            var data = Data(game);
            // IsRedraw is set first so that the assertion below shows the swap cleared it.
            game.IsRedraw = true;
            game.XiaoXiao(new Position(5, 5), new Position(5, 6));
            Assert.Equal((2, 1), (data[5, 5], data[5, 6]));
            Assert.Equal(0, game.Score);
            Assert.False(game.IsRedraw);
        }

        [Fact]
        public void SwapOfEqualPicturesChangesNothing()
        {
            var game = Board();
            var data = Data(game);
            // Three equal pictures sit in a row, yet swapping two of them leaves the board
            // unchanged and adds no score.
            data[5, 4] = data[5, 5] = data[5, 6] = 7;
            game.XiaoXiao(new Position(5, 5), new Position(5, 6));
            Assert.Equal(new[] { 7, 7, 7 }, new[] { data[5, 4], data[5, 5], data[5, 6] });
            Assert.Equal(0, game.Score);
            Assert.False(game.IsRedraw);
        }

        [Fact]
        public void MoveIntoAnEmptyCellIsAPlainMove()
        {
            var game = Board();
            var data = Data(game);
            data[5, 4] = data[4, 5] = 0;
            int tile = data[4, 4];
            game.XiaoXiao(new Position(4, 4), new Position(5, 4));
            Assert.Equal((0, tile), (data[4, 4], data[5, 4]));
            Assert.Equal(0, game.Score);
            Assert.False(game.IsRedraw);
        }

        [Fact]
        public void DoubleClearScoresTwiceAddsTimeAndRefills()
        {
            var game = Board();
            var data = Data(game);
            data[0, 0] = data[0, 1] = data[1, 2];
            // Row 1 is primed with 3s, so the 3 arriving at [1,2] makes a second line alongside
            // row 0. This gives two clears, and the refill leaves no zero cell.
            data[1, 3] = data[1, 4] = data[0, 2];
            game.XiaoXiao(new Position(0, 2), new Position(1, 2));
            Assert.Equal(200, game.Score);
            Assert.Equal(260, game.GateTime);
            Assert.DoesNotContain(0, data.Cast<int>());
        }

        [Fact]
        public void LevelIsWonAtTheTargetScoreOrOnAnEmptyBoard()
        {
            var game = Board();
            game.Score = 1999;
            Assert.False(game.IsSuccess());
            game.Score = 2000;
            Assert.True(game.IsSuccess());
            // A fresh Game without initData has an empty board, which counts as a win.
            Assert.True(new Game().IsSuccess());
            game.Gate = 3;
            Assert.Equal(3000, game.LimitScore());
        }

        [Fact]
        public void JudgePositionTellsSameNeighbourAndOther()
        {
            var p = new Position(4, 4);
            Assert.Equal(PositionType.SamePoint, p.JudgePosition(new Position(4, 4)));
            Assert.Equal(PositionType.Neighbour, p.JudgePosition(new Position(3, 4)));
            Assert.Equal(PositionType.Neighbour, p.JudgePosition(new Position(5, 4)));
            Assert.Equal(PositionType.Neighbour, p.JudgePosition(new Position(4, 3)));
            Assert.Equal(PositionType.Neighbour, p.JudgePosition(new Position(4, 5)));
            // A diagonal cell is not a neighbour, since only the four side-adjacent cells count.
            Assert.Equal(PositionType.Other, p.JudgePosition(new Position(5, 5)));
        }
    }
}
