/*
 * Lets a ListView run a bound command on each tap. Setting the attached property hooks the list's
 * ItemTapped event, and the handler reads the command back from the tapped list, so each list
 * carries its own command and the class holds no instance state.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace BelroVio.Behaviors
{
    /// <summary>
    /// Attached property that runs a command with the tapped item of a ListView.
    /// </summary>
    public static class ItemTappedCommandListView
    {
        public static readonly BindableProperty ItemTappedCommandProperty =
            BindableProperty.CreateAttached(
                "ItemTappedCommand",
                typeof(ICommand),
                typeof(ItemTappedCommandListView),
                null,
                propertyChanged: OnItemTappedCommandChanged);

        public static ICommand GetItemTappedCommand(BindableObject view)
        {
            return (ICommand)view.GetValue(ItemTappedCommandProperty);
        }

        public static void SetItemTappedCommand(BindableObject view, ICommand value)
        {
            view.SetValue(ItemTappedCommandProperty, value);
        }

        private static void OnItemTappedCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ListView listView)
            {
                // Removing the handler first keeps a single subscription when the command is set
                // again; without it, each change would add another handler and the command would
                // run once more per tap.
                listView.ItemTapped -= OnItemTapped;
                listView.ItemTapped += OnItemTapped;
            }
        }

        private static void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var listView = (ListView)sender;
            var command = GetItemTappedCommand(listView);

            if (command != null && command.CanExecute(e.Item))
                command.Execute(e.Item);

            listView.SelectedItem = null;
        }
    }
}
