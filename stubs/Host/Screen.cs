// Part of the phone stand-in: instead of drawing, it describes the screen as text.
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Host
{
    public static class Screen
    {
        /// <summary>
        /// The page on top: the last modal, else the main page's shown page.
        /// </summary>
        public static Page CurrentPage
        {
            get
            {
                var main = Application.Current.MainPage;
                var modal = main?.Navigation.ModalStack.LastOrDefault();
                return Shown(modal ?? main);
            }
        }

        private static Page Shown(Page page)
        {
            switch (page)
            {
                case MasterDetailPage masterDetail:
                    return Shown(masterDetail.Detail);
                case NavigationPage navigation:
                    return Shown(navigation.CurrentPage);
                default:
                    return page;
            }
        }

        /// <summary>
        /// Page type and title, then the texts of its visible labels, buttons and entries: for the
        /// main page the menu first, then the shown page, then any modal page over it.
        /// </summary>
        public static List<string> Describe()
        {
            var lines = new List<string>();
            var main = Application.Current.MainPage;
            if (main == null)
                return lines;

            lines.Add($"== {main.GetType().Name}");
            if (main is MasterDetailPage masterDetail)
                AddPage(lines, "menu", masterDetail.Master);

            AddPage(lines, "page", Shown(main));
            foreach (var modal in main.Navigation.ModalStack)
                AddPage(lines, "modal", Shown(modal));
            return lines;
        }

        private static void AddPage(List<string> lines, string role, Page page)
        {
            lines.Add($"-- {role}: {page.GetType().Name} \"{page.Title}\"");
            lines.AddRange(Texts(page).Select(text => "   " + text));
        }

        /// <summary>
        /// The texts a customer would read, in tree order, skipping what is not visible.
        /// </summary>
        public static List<string> Texts(Element root)
        {
            var texts = new List<string>();
            foreach (var element in Visible(root))
            {
                switch (element)
                {
                    case Label label when !string.IsNullOrWhiteSpace(label.Text ?? label.FormattedText?.ToString()):
                        texts.Add(label.Text ?? label.FormattedText.ToString());
                        break;
                    case Button button when !string.IsNullOrWhiteSpace(button.Text):
                        texts.Add($"[{button.Text}]");
                        break;
                    case Entry entry:
                        texts.Add($"<{(string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text)}>");
                        break;
                    case Editor editor when !string.IsNullOrEmpty(editor.Text):
                        texts.Add(editor.Text);
                        break;
                    case Picker picker when picker.SelectedItem != null:
                        texts.Add($"<{picker.Title}: {picker.Items.ElementAtOrDefault(picker.SelectedIndex)}>");
                        break;
                }
            }
            return texts;
        }

        /// <summary>
        /// Every visible element under root, the cells of list views included.
        /// </summary>
        public static IEnumerable<Element> Visible(Element root)
        {
            if (root is VisualElement visual && !visual.IsVisible)
                yield break;

            yield return root;

            IEnumerable<Element> children = root.LogicalChildren;
            if (root is TabbedPage tabbed)
                children = tabbed.Children;
            if (root is ListView listView)
                children = ((ITemplatedItemsView<Cell>)listView).TemplatedItems.Cast<Element>();
            if (root is ViewCell cell)
                children = new Element[] { cell.View };

            foreach (var child in children.Where(child => child != null).ToList())
                foreach (var element in Visible(child))
                    yield return element;
        }
    }
}
