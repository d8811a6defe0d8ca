using System.Collections;
using AiForms.Layouts;
using Xamarin.Forms;

namespace BelroVio.Controls.TemplateSelectors
{
    /// <summary>
    /// Alternates two templates down a RepeatableWrapLayout: the item at index 0, 2, 4... of the
    /// layout's ItemsSource gets EvenTemplate, the others UnevenTemplate.
    /// </summary>
    public class AlternateDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate EvenTemplate { get; set; }

        public DataTemplate UnevenTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var items = (container as RepeatableWrapLayout)?.ItemsSource;
            return IndexOf(items, item) % 2 == 0 ? EvenTemplate : UnevenTemplate;
        }

        /// <summary>
        /// The item's position in the list, or 0 when there is no list or the item is not in it.
        /// </summary>
        private static int IndexOf(IEnumerable items, object item)
        {
            if (items == null)
                return 0;

            var index = 0;
            foreach (var current in items)
            {
                if (Equals(current, item))
                    return index;
                index++;
            }
            return 0;
        }
    }
}
