// Stand-in for the CarouselLayout that the app's XAML takes from the AiForms.Layouts namespace (the
// package has none): a ScrollView that shows its items side by side, built from ItemsSource
// through ItemTemplate into a StackLayout content. AutoScroll, Duration and ShowIndicator are
// kept; no renderer scrolls here.
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace AiForms.Layouts
{
    public class CarouselLayout : ScrollView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselLayout), null,
                propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty AutoScrollProperty =
            BindableProperty.Create(nameof(AutoScroll), typeof(bool), typeof(CarouselLayout), false);

        private readonly StackLayout _items;
        private DataTemplate _itemTemplate;

        public CarouselLayout()
        {
            _items = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
            Content = _items;
            Orientation = ScrollOrientation.Horizontal;
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => _itemTemplate;
            set
            {
                _itemTemplate = value;
                Rebuild();
            }
        }

        public bool AutoScroll
        {
            get => (bool)GetValue(AutoScrollProperty);
            set => SetValue(AutoScrollProperty, value);
        }

        /// <summary>
        /// Milliseconds each item stays before the carousel moves on, when AutoScroll is on.
        /// </summary>
        public int Duration { get; set; } = 3000;

        public bool ShowIndicator { get; set; } = true;

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == OrientationProperty.PropertyName && _items != null)
            {
                _items.Orientation = Orientation == ScrollOrientation.Vertical
                    ? StackOrientation.Vertical
                    : StackOrientation.Horizontal;
            }
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var carousel = (CarouselLayout)bindable;

            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= carousel.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += carousel.OnCollectionChanged;

            carousel.Rebuild();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Rebuild();
        }

        private void Rebuild()
        {
            _items.Children.Clear();

            var items = ItemsSource;
            if (items == null)
                return;

            foreach (var item in items)
                _items.Children.Add(ItemViewFactory.Create(ItemTemplate, item, this));
        }
    }
}
