using System;
using System.Windows;
using System.Windows.Media;

namespace WpfApplication1
{
    /// <summary>
    /// Visual tree and angle helpers for the dials of TyphonHSL.
    /// </summary>
    public static class MyHelper
    {
        /// <summary>
        /// Half of the 220° brightness and saturation arcs, in radians.
        /// </summary>
        private const double dHalfArc = 3.839724354387525 / 2;

        /// <summary>
        /// The nearest T above child in the visual tree, null where there is none.
        /// </summary>
        public static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            while (child != null)
            {
                child = VisualTreeHelper.GetParent(child);
                if (child is T)
                {
                    return (T)child;
                }
            }
            return null;
        }

        /// <summary>
        /// The angle of p around the centre (r, r), clockwise from straight up, 0 to 2π.
        /// </summary>
        public static double GetAngleNew(Point p, double r)
        {
            double angle = Math.Atan2(p.X - r, r - p.Y);
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        /// <summary>
        /// The angle along a 220° arc centred on straight up, clockwise from its start: straight up
        /// gives 110°. Not clamped: below the start it is negative, past the end beyond 220°.
        /// </summary>
        public static double GetAngleSL(Point p, double r)
        {
            return Math.Atan2(p.X - r, r - p.Y) + dHalfArc;
        }

        /// <summary>
        /// The saturation arc follows the same rule as the brightness arc.
        /// </summary>
        public static double GetAngleSatu(Point p, double r)
        {
            return GetAngleSL(p, r);
        }
    }
}
