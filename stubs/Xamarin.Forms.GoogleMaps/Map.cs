// Stand-in for the Xamarin.Forms.GoogleMaps package: Map, a view that holds its pins and the last
// camera move (nothing is drawn here).
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms.GoogleMaps
{
    public class Map : View
    {
        private readonly ObservableCollection<Pin> _pins = new ObservableCollection<Pin>();

        public IList<Pin> Pins => _pins;

        /// <summary>
        /// The camera update last given to MoveCamera, or null before the first move.
        /// </summary>
        public CameraUpdate LastCameraUpdate { get; private set; }

        public void MoveCamera(CameraUpdate cameraUpdate)
        {
            LastCameraUpdate = cameraUpdate;
        }
    }
}
