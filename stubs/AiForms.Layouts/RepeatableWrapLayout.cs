// Stand-in for the AiForms.Layouts package: RepeatableWrapLayout, a WrapLayout that builds its
// children from ItemsSource through ItemTemplate and runs ItemTapCommand with the item on a tap.
// Each built child carries, as its first gesture recognizer, a TapGestureRecognizer whose Command
// runs ItemTapCommand and whose CommandParameter is the item, so a host without renderers can tap.
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace AiForms.Layouts
{
    public class RepeatableWrapLayout : WrapLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RepeatableWrapLayout), null,
                propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RepeatableWrapLayout), null,
                propertyChanged: (bindable, oldValue, newValue) => ((RepeatableWrapLayout)bindable).Rebuild());

        public static readonly BindableProperty ItemTapCommandProperty =
            BindableProperty.Create(nameof(ItemTapCommand), typeof(ICommand), typeof(RepeatableWrapLayout), null);

        private readonly ICommand _tapCommand;

        public RepeatableWrapLayout()
        {
            _tapCommand = new Command<object>(OnItemTapped);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public ICommand ItemTapCommand
        {
            get => (ICommand)GetValue(ItemTapCommandProperty);
            set => SetValue(ItemTapCommandProperty, value);
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var layout = (RepeatableWrapLayout)bindable;

            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= layout.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += layout.OnCollectionChanged;

            layout.Rebuild();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Rebuild();
        }

        private void Rebuild()
        {
            Children.Clear();

            var items = ItemsSource;
            if (items == null)
                return;

            foreach (var item in items)
            {
                var view = ItemViewFactory.Create(ItemTemplate, item, this);
                view.GestureRecognizers.Insert(0, new TapGestureRecognizer
                {
                    Command = _tapCommand,
                    CommandParameter = item
                });
                Children.Add(view);
            }
        }

        private void OnItemTapped(object item)
        {
            var command = ItemTapCommand;
            if (command != null && command.CanExecute(item))
                command.Execute(item);
        }
    }
}
