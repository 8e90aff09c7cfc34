using System;
using System.Windows;
using Xunit;

namespace WpfApplication1.Tests
{
    public class MyHelperTests
    {
        [Fact]
        public void HueDialRunsClockwiseFromStraightUp()
        {
            // The dial's centre is (105, 105); the handler maps 0..2π onto hue 0..360.
            Assert.Equal(0, MyHelper.GetAngleNew(new Point(105, 0), 105), 6);
            Assert.Equal(Math.PI / 2, MyHelper.GetAngleNew(new Point(210, 105), 105), 6);
            Assert.Equal(Math.PI, MyHelper.GetAngleNew(new Point(105, 210), 105), 6);
            Assert.Equal(3 * Math.PI / 2, MyHelper.GetAngleNew(new Point(0, 105), 105), 6);
        }

        [Fact]
        public void BrightnessArcIsHalfWayAtTheTopAndNegativeBeforeItsStart()
        {
            // The handler divides by the 220° arc, so straight up is brightness 50.
            double angle = MyHelper.GetAngleSL(new Point(59, 0), 59);
            Assert.Equal(50, 100 * angle / 3.839724354387525, 6);

            // Just below the arc's start on the left, so the slider clamps it to 0.
            Assert.True(MyHelper.GetAngleSL(new Point(0, 85), 59) < 0);
        }
    }
}
