/*
 * Bindable properties forward to the map: assigning a new CustomPins list rebuilds Pins, a
 * non-null Center moves the camera, and a null Center leaves the camera where it is.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace BelroVio.Controls
{
    /// <summary>
    /// A map whose pins and camera can be bound: CustomPins replaces the pins, Center moves the
    /// camera.
    /// </summary>
    public class CustomMap : Map
    {
        public static readonly BindableProperty CustomPinsProperty =
            BindableProperty.Create(nameof(CustomPins), typeof(List<Pin>), typeof(CustomMap), null,
                propertyChanged: (bindable, oldValue, newValue) => ((CustomMap)bindable).ApplyPins((List<Pin>)newValue));

        public static readonly BindableProperty CenterProperty =
            BindableProperty.Create(nameof(Center), typeof(CameraUpdate), typeof(CustomMap), null,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    if (newValue != null)
                        ((CustomMap)bindable).MoveCamera((CameraUpdate)newValue);
                });

        public List<Pin> CustomPins
        {
            get => (List<Pin>)GetValue(CustomPinsProperty);
            set => SetValue(CustomPinsProperty, value);
        }

        public CameraUpdate Center
        {
            get => (CameraUpdate)GetValue(CenterProperty);
            set => SetValue(CenterProperty, value);
        }

        private void ApplyPins(List<Pin> pins)
        {
            // Pins are cleared before copying, so a null or empty list removes every pin; later
            // changes inside the same list object are not seen, since only assigning a new list
            // runs this.
            Pins.Clear();

            if (pins == null)
                return;

            foreach (var pin in pins)
                Pins.Add(pin);
        }
    }
}
