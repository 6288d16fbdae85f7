using System;
using System.Windows;
using System.Windows.Threading;

namespace App.Licensing
{
    /// <summary>
    /// Drives the spinner: the arc's end angle moves on a timer, round the ring and over again.
    /// </summary>
    public sealed class CircularProgressBarViewModel : ViewModelBase
    {
        private const double StepDegrees = 6d;

        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(30) };

        private double angle;

        public CircularProgressBarViewModel()
        {
            timer.Tick += (sender, e) => Angle = (Angle + StepDegrees) % 360d;
            timer.Start();
        }

        /// <summary>
        /// Degrees from the top of the ring to the end of the arc, clockwise.
        /// </summary>
        public double Angle
        {
            get
            {
                return angle;
            }
            private set
            {
                angle = value;
                OnPropertyChanged("Angle");
                OnPropertyChanged("IsLargeArc");
            }
        }

        public double Radius => 20d;

        public double Thickness => 4d;

        public double Diameter => Radius * 2d;

        public bool IsLargeArc => Angle > 180d;

        /// <summary>
        /// The radii of the arc, mid-stroke.
        /// </summary>
        public Size ArcSize => new Size(Radius - Thickness / 2d, Radius - Thickness / 2d);
    }
}
