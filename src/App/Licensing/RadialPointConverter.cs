/*
 * Converts an angle in degrees, a size z and a thickness th into a WPF Point on a circle, for use
 * in multi-bindings; converting back is unsupported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace App.Licensing
{
    public sealed class RadialPointConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // 패러미터를 순서대로 꺼냅니다.
            double angle = (double)values[0];
            double z = (double)values[1];
            double th = (double)values[2];

            double cx = angle * Math.PI / 180d;
            // The point lies on a circle of radius z − th/2 centred at (z, z), so 0° is at the top
            // and angles run clockwise: angle 90, z 50, th 10 gives (95, 50).
            double x = Math.Sin(cx) * (z - th / 2d) + z;
            double y = -Math.Cos(cx) * (z - th / 2d) + z;
            return new Point(x, y);
        }

        public object[] ConvertBack(
            object      value, 
            Type[]      targetTypes, 
            object      parameter, 
            CultureInfo culture
        ) {
            throw new NotSupportedException();
        }
    }
}
