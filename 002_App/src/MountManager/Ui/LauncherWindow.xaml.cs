namespace MountManager.Ui
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// App.xaml 的互動邏輯
    /// </summary>
    public sealed class App : Application
    {
    }
}
