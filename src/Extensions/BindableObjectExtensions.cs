using Xamarin.Forms;

namespace BelroVio.Extensions
{
    public static class BindableObjectExtensions
    {
        /// <summary>
        /// Binds the property to the path and gives the view back, so a view can be made and bound
        /// inside one initializer, as LoadOfferTemplate does.
        /// </summary>
        public static TView Bind<TView>(this TView view, BindableProperty property, string path, string stringFormat = null)
            where TView : BindableObject
        {
            view.SetBinding(property, path, stringFormat: stringFormat);
            return view;
        }
    }
}
