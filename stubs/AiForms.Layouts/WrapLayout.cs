// Stand-in for the AiForms.Layouts package: WrapLayout, which lays out its children in rows. With
// UniformColumns > 0 each row has that many equal columns (square cells when IsSquare); otherwise
// children keep their measured width and wrap to the next row when the row is full.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace AiForms.Layouts
{
    public class WrapLayout : Layout<View>
    {
        public static readonly BindableProperty SpacingProperty =
            BindableProperty.Create(nameof(Spacing), typeof(double), typeof(WrapLayout), 0d,
                propertyChanged: OnArrangementChanged);

        public static readonly BindableProperty UniformColumnsProperty =
            BindableProperty.Create(nameof(UniformColumns), typeof(int), typeof(WrapLayout), 0,
                propertyChanged: OnArrangementChanged);

        public static readonly BindableProperty IsSquareProperty =
            BindableProperty.Create(nameof(IsSquare), typeof(bool), typeof(WrapLayout), false,
                propertyChanged: OnArrangementChanged);

        public double Spacing
        {
            get => (double)GetValue(SpacingProperty);
            set => SetValue(SpacingProperty, value);
        }

        public int UniformColumns
        {
            get => (int)GetValue(UniformColumnsProperty);
            set => SetValue(UniformColumnsProperty, value);
        }

        public bool IsSquare
        {
            get => (bool)GetValue(IsSquareProperty);
            set => SetValue(IsSquareProperty, value);
        }

        // Layout.Measure has already taken the padding off the constraints and adds it back.
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            return new SizeRequest(Arrange(widthConstraint).Size);
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            foreach (var placed in Arrange(width).Placements)
            {
                var bounds = placed.Value;
                LayoutChildIntoBoundingRegion(placed.Key,
                    new Rectangle(x + bounds.X, y + bounds.Y, bounds.Width, bounds.Height));
            }
        }

        // Works out where each visible child goes within the given width (which may be infinite,
        // when measuring without a width).
        private Arrangement Arrange(double width)
        {
            var children = Children.Where(child => child.IsVisible).ToList();
            var spacing = Math.Max(0, Spacing);

            return UniformColumns > 0
                ? ArrangeUniform(children, width, spacing)
                : ArrangeWrapped(children, width, spacing);
        }

        private Arrangement ArrangeUniform(List<View> children, double width, double spacing)
        {
            var columns = UniformColumns;
            var arrangement = new Arrangement();

            double cellWidth;
            if (double.IsInfinity(width) || double.IsNaN(width))
            {
                // Without a width the widest child sets the column width.
                cellWidth = children
                    .Select(child => MeasureChild(child, double.PositiveInfinity).Width)
                    .DefaultIfEmpty(0)
                    .Max();
                width = columns * cellWidth + (columns - 1) * spacing;
            }
            else
            {
                cellWidth = Math.Max(0, (width - (columns - 1) * spacing) / columns);
            }

            double top = 0;
            for (var rowStart = 0; rowStart < children.Count; rowStart += columns)
            {
                var row = children.Skip(rowStart).Take(columns).ToList();
                var rowHeight = IsSquare
                    ? cellWidth
                    : row.Max(child => MeasureChild(child, cellWidth).Height);

                for (var column = 0; column < row.Count; column++)
                {
                    arrangement.Placements.Add(new KeyValuePair<View, Rectangle>(row[column],
                        new Rectangle(column * (cellWidth + spacing), top, cellWidth, rowHeight)));
                }

                top += rowHeight + spacing;
            }

            arrangement.Size = new Size(children.Count == 0 ? 0 : width, Math.Max(0, top - spacing));
            return arrangement;
        }

        private static Arrangement ArrangeWrapped(List<View> children, double width, double spacing)
        {
            var arrangement = new Arrangement();
            var row = new List<KeyValuePair<View, Size>>();
            double top = 0;
            double left = 0;
            double widest = 0;

            void CloseRow()
            {
                if (row.Count == 0)
                    return;

                var rowHeight = row.Max(entry => entry.Value.Height);
                double x = 0;
                foreach (var entry in row)
                {
                    arrangement.Placements.Add(new KeyValuePair<View, Rectangle>(entry.Key,
                        new Rectangle(x, top, entry.Value.Width, rowHeight)));
                    x += entry.Value.Width + spacing;
                }

                widest = Math.Max(widest, x - spacing);
                top += rowHeight + spacing;
                left = 0;
                row.Clear();
            }

            foreach (var child in children)
            {
                var size = MeasureChild(child, width);
                if (row.Count > 0 && left + size.Width > width)
                    CloseRow();

                row.Add(new KeyValuePair<View, Size>(child, size));
                left += size.Width + spacing;
            }

            CloseRow();

            arrangement.Size = new Size(widest, Math.Max(0, top - spacing));
            return arrangement;
        }

        // A child that cannot tell its size yet (it answers -1) takes no room.
        private static Size MeasureChild(View child, double width)
        {
            var request = child.Measure(width, double.PositiveInfinity, MeasureFlags.IncludeMargins).Request;
            return new Size(Math.Max(0, request.Width), Math.Max(0, request.Height));
        }

        private static void OnArrangementChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((WrapLayout)bindable).InvalidateLayout();
        }

        private class Arrangement
        {
            public List<KeyValuePair<View, Rectangle>> Placements { get; } = new List<KeyValuePair<View, Rectangle>>();

            public Size Size { get; set; }
        }
    }
}
