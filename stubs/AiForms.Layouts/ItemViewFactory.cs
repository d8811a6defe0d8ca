// Stand-in for the AiForms.Layouts package: not part of its API. Builds the view for one item
// through a DataTemplate (or a DataTemplateSelector), shared by RepeatableWrapLayout and
// CarouselLayout.
using Xamarin.Forms;

namespace AiForms.Layouts
{
    internal static class ItemViewFactory
    {
        /// <summary>
        /// The view the template makes for the item, with the item as its BindingContext. Without
        /// a template the item is shown as text.
        /// </summary>
        public static View Create(DataTemplate template, object item, BindableObject container)
        {
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, container);

            var content = template?.CreateContent();
            var view = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item?.ToString() };
            view.BindingContext = item;
            return view;
        }
    }
}
