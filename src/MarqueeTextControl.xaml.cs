/*
 * Scrolls a single text element across a clipped canvas in one of four directions, repeating
 * forever. The content, width, height and background dependency properties push each new value
 * onto the control and onto the inner canvas or text element through their change callbacks.
 * StartMarqueeing stops any running storyboard. It then builds a new one that clips the canvas to
 * its current size, centres the text on the cross axis, and animates Canvas.Left or Canvas.Top
 * from just outside one edge to just outside the other. The storyboard is kept in a field so
 * StopMarqueeing can halt it, and its duration is read from MarqueeTimeInSeconds when it is built.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Controls;

namespace MusicLyric
{
    public partial class MarqueeText : UserControl
    {
        /// <summary>
        /// Storyboard most recently built by StartMarqueeing. It is null until the first start, and
        /// it is the only one StopMarqueeing can stop.
        /// </summary>
        private Storyboard storyBoard;
        /// <summary>
        /// Backing field for MarqueeType. StartMarqueeing takes its direction from its argument,
        /// not from this field.
        /// </summary>
        private MarqueeType _marqueeType;
        /// <summary>
        /// Seconds for one full pass of the text. It is read only when a storyboard is built, so a
        /// change while scrolling takes effect on the next StartMarqueeing call.
        /// </summary>
        private double _marqueeTimeInSeconds;

        public MarqueeType MarqueeType
        {
            get { return _marqueeType; }
            set { _marqueeType = value; }
        }
        public double MarqueeTimeInSeconds
        {
            get { return _marqueeTimeInSeconds; }
            set { _marqueeTimeInSeconds = value; }
        }

        /// <summary>
        /// MarqueeContent DepedencyProperty
        /// </summary>
        public static readonly DependencyProperty MarqueeContentProperty = DependencyProperty.Register("MarqueeContent", typeof(string), typeof(MarqueeText), new PropertyMetadata("", OnTheMarqueeContentChanged));
        /// <summary>
        /// MarqueeContent DependencyProperty wrapper
        /// </summary>
        public string MarqueeContent
        {
            get { return (string)GetValue(MarqueeContentProperty); }
            set { SetValue(MarqueeContentProperty, value); }
        }

        /// <summary>
        /// MarqueeHeight DepedencyProperty
        /// </summary>
        public static readonly DependencyProperty MarqueeHeightProperty = DependencyProperty.Register("MarqueeHeight", typeof(double), typeof(MarqueeText), new PropertyMetadata(10.0, OnTheMarqueeHeightChanged));

        /// <summary>
        /// MarqueeHeight DependencyProperty wrapper
        /// </summary>
        public double MarqueeHeight
        {
            get { return (double)GetValue(MarqueeHeightProperty); }
            set { SetValue(MarqueeHeightProperty, value); }
        }

        /// <summary>
        /// MarqueeWidth DepedencyProperty
        /// </summary>
        public static readonly DependencyProperty MarqueeWidthProperty = DependencyProperty.Register("MarqueeWidth", typeof(double), typeof(MarqueeText), new PropertyMetadata(10.0, OnTheMarqueeWidthChanged));

        /// <summary>
        /// MarqueeWidth DependencyProperty wrapper
        /// </summary>
        public double MarqueeWidth
        {
            get { return (double)GetValue(MarqueeWidthProperty); }
            set { SetValue(MarqueeWidthProperty, value); }
        }

        /// <summary>
        /// MarqueeBackground DepedencyProperty
        /// </summary>
        public static readonly DependencyProperty MarqueeBackgroundProperty = DependencyProperty.Register("MarqueeBackground", typeof(Brush), typeof(MarqueeText), new PropertyMetadata(new SolidColorBrush(Colors.Red), OnTheMarqueeBackgroundChanged));

        /// <summary>
        /// MarqueeBackground DependencyProperty wrapper
        /// </summary>
        public Brush MarqueeBackground
        {
            get { return (Brush)GetValue(MarqueeBackgroundProperty); }
            set { SetValue(MarqueeBackgroundProperty, value); }
        }

        /// <summary>
        /// Copies the new brush to both the user control and the inner canvas so the two are
        /// painted alike. The registered default is a solid red brush.
        /// </summary>
        private static void OnTheMarqueeBackgroundChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            ((MarqueeText)sender).Background = (Brush)args.NewValue;
            ((MarqueeText)sender).canMain.Background = (Brush)args.NewValue;
        }

        /// <summary>
        /// Sets the control and canvas widths together. The animations read canMain.Width, so this
        /// value fixes the clip width and the horizontal travel distance.
        /// </summary>
        private static void OnTheMarqueeWidthChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            ((MarqueeText)sender).Width = Convert.ToDouble(args.NewValue);
            ((MarqueeText)sender).canMain.Width = Convert.ToDouble(args.NewValue);
        }

        /// <summary>
        /// canMain.Height sets the clip height and the vertical travel, and is also used to centre
        /// the text vertically in the horizontal modes.
        /// </summary>
        private static void OnTheMarqueeHeightChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            ((MarqueeText)sender).Height = Convert.ToDouble(args.NewValue);
            ((MarqueeText)sender).canMain.Height = Convert.ToDouble(args.NewValue);
        }

        /// <summary>
        /// Convert.ToString turns a null value into an empty string. Changing the text while
        /// scrolling does not rebuild the animation, whose end points were taken from the old text
        /// size.
        /// </summary>
        private static void OnTheMarqueeContentChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            ((MarqueeText)sender).tbmarquee.Text = Convert.ToString(args.NewValue);
        }

        public MarqueeText()
        {
            InitializeComponent();
            // Copies whatever Width and Height the control has after InitializeComponent, which is
            // NaN when nothing set them. The MarqueeWidth and MarqueeHeight callbacks overwrite
            // these values later.
            this.canMain.Height = this.Height;
            this.canMain.Width = this.Width;
            Loaded += new System.Windows.RoutedEventHandler(MarqueeText_Loaded);
        }

        private void MarqueeText_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Does nothing before the first StartMarqueeing, while no storyboard exists yet.
        /// </summary>
        public void StopMarqueeing()
        {
            if (storyBoard != null)
            {
                storyBoard.Stop();
            }
        }

        /// <summary>
        /// The previous storyboard is stopped first so two animations never drive the same attached
        /// property at once. A value matching none of the four directions starts nothing and leaves
        /// the old, stopped storyboard in the field.
        /// </summary>
        public void StartMarqueeing(MarqueeType marqueeType)
        {
            StopMarqueeing();
            if (marqueeType == MarqueeType.LeftToRight)
            {
                storyBoard = this.LeftToRightMarquee();
            }
            else if (marqueeType == MarqueeType.RightToLeft)
            {
                storyBoard = this.RightToLeftMarquee();
            }
            else if (marqueeType == MarqueeType.TopToBottom)
            {
                storyBoard = this.TopToBottomMarquee();
            }
            else if (marqueeType == MarqueeType.BottomToTop)
            {
                storyBoard = this.BottomToTopMarquee();
            }
        }

        /// <summary>
        /// Uses the text's ActualWidth and ActualHeight, which are 0 before layout; the text would
        /// then start at the canvas edge instead of fully outside it. With a 300-wide canvas and
        /// 120-wide text, Canvas.Left runs from -120 to 300, so the text enters hidden on the left
        /// and leaves hidden on the right.
        /// </summary>
        private Storyboard LeftToRightMarquee()
        {
            RectangleGeometry rg = new RectangleGeometry();

            rg.Rect = new Rect(new Point(0, 0),
                               new Size(this.canMain.Width, this.canMain.Height));
            // Clipping to the canvas rectangle hides the text while it lies outside the visible
            // band.
            this.canMain.Clip = rg;
            // Vertical centring: with canvas height 40 and text height 24, the top margin is
            // (40-24)/2 = 8. Text taller than the canvas gives a negative margin and overflows
            // both edges evenly.
            double my_height = this.canMain.Height - this.tbmarquee.ActualHeight;

            this.tbmarquee.Margin = new Thickness(0, my_height / 2, 0, 0);
            DoubleAnimation translateAnimX = new DoubleAnimation();
            translateAnimX.From = -this.tbmarquee.ActualWidth;
            translateAnimX.To = this.canMain.Width;
            translateAnimX.RepeatBehavior = RepeatBehavior.Forever;
            // Each pass lasts the same time whatever the text length. Longer text therefore moves
            // faster, because it travels canvas width plus text width.
            translateAnimX.Duration = new Duration(TimeSpan.FromSeconds(this._marqueeTimeInSeconds));
            Storyboard storyBoard = new Storyboard();
            storyBoard.Children.Add(translateAnimX);
            Storyboard.SetTarget(translateAnimX, this.tbmarquee);
            Storyboard.SetTargetProperty(translateAnimX, new PropertyPath("(Canvas.Left)"));
            // Begin is called here, so the storyboard stored by StartMarqueeing is already
            // running.
            storyBoard.Begin();
            return storyBoard;
        }

        /// <summary>
        /// Mirror of LeftToRightMarquee with From and To swapped: Canvas.Left falls from the canvas
        /// width to minus the text width, moving the text leftward.
        /// </summary>
        private Storyboard RightToLeftMarquee()
        {
            RectangleGeometry rg = new RectangleGeometry();

            rg.Rect = new Rect(new Point(0, 0),
                               new Size(this.canMain.Width, this.canMain.Height));
            this.canMain.Clip = rg;
            double my_height = this.canMain.Height - this.tbmarquee.ActualHeight;

            this.tbmarquee.Margin = new Thickness(0, my_height / 2, 0, 0);
            DoubleAnimation translateAnimX = new DoubleAnimation();
            translateAnimX.From = this.canMain.Width;
            translateAnimX.To = -this.tbmarquee.ActualWidth;
            translateAnimX.RepeatBehavior = RepeatBehavior.Forever;
            translateAnimX.Duration = new Duration(TimeSpan.FromSeconds(this._marqueeTimeInSeconds));
            Storyboard storyBoard = new Storyboard();
            storyBoard.Children.Add(translateAnimX);
            Storyboard.SetTarget(translateAnimX, this.tbmarquee);
            Storyboard.SetTargetProperty(translateAnimX, new PropertyPath("(Canvas.Left)"));
            storyBoard.Begin();
            return storyBoard;
        }
        /// <summary>
        /// Vertical counterpart: the text is centred horizontally through its left margin, and
        /// Canvas.Top runs from minus the text height to the canvas height, entering above and
        /// leaving below.
        /// </summary>
        private Storyboard TopToBottomMarquee()
        {
            RectangleGeometry rg = new RectangleGeometry();

            rg.Rect = new Rect(new Point(0, 0),
                               new Size(this.canMain.Width, this.canMain.Height));
            this.canMain.Clip = rg;
            // With canvas width 300 and text width 120, the left margin is (300-120)/2 = 90.
            double my_Width = this.canMain.Width - this.tbmarquee.ActualWidth;

            this.tbmarquee.Margin = new Thickness(my_Width / 2, 0, 0, 0);
            DoubleAnimation translateAnimY = new DoubleAnimation();
            translateAnimY.From = -this.tbmarquee.ActualHeight;
            translateAnimY.To = this.canMain.Height;
            translateAnimY.RepeatBehavior = RepeatBehavior.Forever;
            translateAnimY.Duration = new Duration(TimeSpan.FromSeconds(this._marqueeTimeInSeconds));
            Storyboard storyBoard = new Storyboard();
            storyBoard.Children.Add(translateAnimY);
            Storyboard.SetTarget(translateAnimY, this.tbmarquee);
            Storyboard.SetTargetProperty(translateAnimY, new PropertyPath("(Canvas.Top)"));
            storyBoard.Begin();
            return storyBoard;
        }

        /// <summary>
        /// Same as TopToBottomMarquee with From and To swapped, so the text enters from below and
        /// leaves above.
        /// </summary>
        private Storyboard BottomToTopMarquee()
        {
            RectangleGeometry rg = new RectangleGeometry();

            rg.Rect = new Rect(new Point(0, 0),
                               new Size(this.canMain.Width, this.canMain.Height));
            this.canMain.Clip = rg;
            double my_Width = this.canMain.Width - this.tbmarquee.ActualWidth;

            this.tbmarquee.Margin = new Thickness(my_Width / 2, 0, 0, 0);
            DoubleAnimation translateAnimY = new DoubleAnimation();
            translateAnimY.From = this.canMain.Height;
            translateAnimY.To = -this.tbmarquee.ActualHeight;
            translateAnimY.RepeatBehavior = RepeatBehavior.Forever;
            translateAnimY.Duration = new Duration(TimeSpan.FromSeconds(this._marqueeTimeInSeconds));
            Storyboard storyBoard = new Storyboard();
            storyBoard.Children.Add(translateAnimY);
            Storyboard.SetTarget(translateAnimY, this.tbmarquee);
            Storyboard.SetTargetProperty(translateAnimY, new PropertyPath("(Canvas.Top)"));
            storyBoard.Begin();
            return storyBoard;
        }
    }
}
