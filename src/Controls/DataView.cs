/*
 * Each time ItemTemplate is assigned, OnPropertyChanged swaps it for a wrapper template. Rows get
 * uneven heights so wrapped views size themselves, and a tap goes to ItemTappedCommand only when
 * the command accepts the item.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace BelroVio.Controls
{
    /// <summary>
    /// A ListView whose ItemTemplate may make plain views (each is put in a ViewCell), and that
    /// runs ItemTappedCommand with the tapped item.
    /// </summary>
    public class DataView : ListView
    {
        public static readonly BindableProperty ItemTappedCommandProperty =
            BindableProperty.Create(nameof(ItemTappedCommand), typeof(ICommand), typeof(DataView));

        private DataTemplate _cellTemplate;

        public DataView()
        {
            HasUnevenRows = true;
            ItemTapped += (sender, e) =>
            {
                if (ItemTappedCommand != null && ItemTappedCommand.CanExecute(e.Item))
                    ItemTappedCommand.Execute(e.Item);
            };
        }

        public ICommand ItemTappedCommand
        {
            get => (ICommand)GetValue(ItemTappedCommandProperty);
            set => SetValue(ItemTappedCommandProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Assigning the wrapper below fires this again; comparing with _cellTemplate stops
            // that second pass from wrapping the wrapper.
            if (propertyName != ItemTemplateProperty.PropertyName || ItemTemplate == null || ItemTemplate == _cellTemplate)
                return;

            // The original is held in a local so the wrapper keeps creating from it after
            // ItemTemplate points at the wrapper; content that is already a Cell is used
            // unchanged.
            var viewTemplate = ItemTemplate;
            _cellTemplate = new DataTemplate(() =>
            {
                var content = viewTemplate.CreateContent();
                return content as Cell ?? new ViewCell { View = (View)content };
            });
            ItemTemplate = _cellTemplate;
        }
    }
}
