public sealed class DataGridBinder<T> : App.Dialogs.ItemListWindow where T : class
{
    public void SetItems(global::System.Collections.Generic.IList<T> items)
    {
        ItemGrid.ItemsSource = items;
    }

    public T GetSelectedItem()
    {
        return this.ItemGrid.SelectedItem as T;
    }

    public void SetSelectedItem(T item)
    {
        ItemGrid.SelectedItem = item;
    }
}
