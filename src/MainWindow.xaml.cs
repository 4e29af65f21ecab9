/*
 * Runs the game window: a one-second DispatcherTimer counts down the Game's remaining time, and
 * pairs of clicks on board images choose two cells to swap. The window keeps one Game, renders its
 * board into grdMap through drawData and shows its score, gate and time through View. The begin
 * and state fields carry the selection from one click to the next. A swap of adjacent cells moves
 * the two Borders on screen first, then Game applies the swap to its data, and the grid is rebuilt
 * only when Game reports a clear.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Media;
namespace wpfXiaoxiaole
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Ticks once a second after Window_Loaded starts it, and each tick removes one second from
        /// the gate.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();
        Game myGame = new Game();
        //控制
        Position begin = null;//开始交换点
        /// <summary>
        /// True between the first and second click of a pair; begin matters only while this is
        /// true.
        /// </summary>
        bool state = false;//是否已选中开始交换点
        public MainWindow()
        {
            InitializeComponent();
        }
        private void View()
        {
            lbScore.Content = "得分：" + myGame.Score;
            lbGate.Content = myGame.Gate + "—" + myGame.LimitScore();
            lbTime.Content = "秒数:" + myGame.GateTime;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // Tick handlers run on the UI thread, so the first tick cannot run until this handler
            // returns, after initData and drawData have built the board.
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
            myGame.initData();
            myGame.drawData(grdMap);
            View();

        }
        /// <summary>
        /// Ignores clicks once time has run out. Each clicked image's parent Border gets a blue
        /// edge. The second click is then compared with begin: the same cell deselects, an adjacent
        /// cell swaps, and any other cell moves the selection there.
        /// </summary>
        private void HitPic(object sender, MouseButtonEventArgs e)
        {
            if (myGame.GateTime<=0)
            {
                return;
            }
            // Clicks that land on anything other than an Image are ignored.
            string szClass = e.Source.GetType().Name;
            if (szClass == "Image")
            { 
              Border bd = ((Image)e.Source).Parent as Border;
              bd.BorderBrush = new SolidColorBrush(Colors.Blue);
                bd.BorderThickness = new Thickness(2);//设置边框宽度
                if (!state)
                {
                    begin = new Position(Grid.GetRow(bd), Grid.GetColumn(bd));
                    state = true;
                }
                else
                {
                    Position end = new Position(Grid.GetRow(bd), Grid.GetColumn(bd));
                    PositionType result = begin.JudgePosition(end);
                    if (result == PositionType.SamePoint)//同一位置
                    {
                        bd.BorderThickness = new Thickness(0);
                        state = false;
                    }
                    else if (result == PositionType.Neighbour)//可消
                    {
                        Border beginbd = GetPositonBorder(begin);
                        beginbd.BorderThickness = new Thickness(0);
                        bd.BorderThickness = new Thickness(0);
                        // The two Borders trade attached row and column, so the screen shows the
                        // swap even when XiaoXiao leaves data unchanged because both cells hold
                        // the same picture, which then looks identical anyway.
                        Grid.SetRow(beginbd, end.Row);
                        Grid.SetColumn(beginbd, end.Col);
                        Grid.SetRow(bd, begin.Row);
                        Grid.SetColumn(bd, begin.Col);
                        state = false;
                        //处理消消消
                        myGame.XiaoXiao(begin,end);
                        // IsRedraw is set only when XiaoXiao cleared a group; otherwise the moved
                        // Borders stay in place and already match the swapped data.
                        if (myGame.IsRedraw)
                        {
                            PlaySound();
                            myGame.drawData(grdMap);
                        }
                       
                    }
                    else//不可消
                    {
                        // Only the old start cell loses its border; the clicked cell keeps its
                        // blue border and becomes the new start, while state stays true.
                        Border beginbd = GetPositonBorder(begin);
                        beginbd.BorderThickness = new Thickness(0);
                        begin = end;
                    }
                }
            }
        }
        /// <summary>
        /// Linear search by attached row and column. Returns null when no child sits at pos.
        /// </summary>
        private Border GetPositonBorder(Position pos)
        {
            for (int i = 0; i < this.grdMap.Children.Count; i++)
            {
                UIElement ui = this.grdMap.Children[i];
                if (Grid.GetRow(ui) == pos.Row && Grid.GetColumn(ui) == pos.Col)
                {
                    return ui as Border;
                }
            }
            return null;
        }
        private void timer_Tick(object sender, EventArgs e)
        {
            // GateTime drops before the success test, so a gate counts as won only with zero or
            // more seconds left.
            myGame.GateTime--;
            View();
            if (myGame.GateTime >= 0 && myGame.IsSuccess())
            {
                // Advancing the gate raises LimitScore by StepScore; initData resets Score to 0
                // but not GateTime, so the remaining seconds carry into the next gate.
                myGame.Gate += 1;
                myGame.initData();
                myGame.drawData(grdMap);
                View();
                timer.Start();
            }
            // Stops the timer when the count reaches 0; from then on HitPic refuses clicks.
            if (myGame.GateTime == 0)
            {
                timer.Stop();
                PlaySound("sounds/Gameover.wav");
                MessageBox.Show("游戏结束！");
            }
        }
        private void PlaySound()
        {
            // The path is relative to the working directory, and Play returns at once without
            // waiting for the sound to finish.
            SoundPlayer sp = new SoundPlayer("Sounds/cool.wav");
            sp.Play();
        }
        /// <summary>
        /// 播放声音
        /// </summary>
        private void PlaySound(string musicpath)
        {
               //播放声音的类，需要引用SYSTEM.MEDIA
            SoundPlayer sp = new SoundPlayer(musicpath);
            sp.Play();
        }
    }
}
