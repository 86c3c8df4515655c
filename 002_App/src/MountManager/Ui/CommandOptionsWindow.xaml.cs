/*
 * Declares a WPF window that holds three radio buttons, four panels with labels, three check
 * boxes, a status text and OK and Cancel buttons, along with three private boolean flags set by
 * the constructor.
 */
namespace MountManager.Ui
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// CommandOptionsWindow.xaml 的互動邏輯
    /// </summary>
    public sealed class MountOptionsWindow : Window
    {
        /// <summary>
        /// These are set to false by the constructor, and no other member of this class reads or
        /// changes them.
        /// </summary>
        private bool firstFlag;
        private bool secondFlag;
        private bool thirdFlag;

        /// <summary>
        /// These control fields have no initializer and nothing in this class assigns them, so each
        /// stays null until other code in the assembly sets it.
        /// </summary>
        internal RadioButton FirstOptionRadio;
        internal StackPanel FirstOptionPanel;
        internal TextBlock FirstOptionLabel;
        internal StackPanel SecondOptionPanel;
        internal CheckBox SecondOptionCheckBox;
        internal CheckBox ThirdOptionCheckBox;
        internal TextBlock SecondOptionLabel;
        internal RadioButton SecondOptionRadio;
        internal StackPanel ThirdOptionPanel;
        internal CheckBox FourthOptionCheckBox;
        internal TextBlock ThirdOptionLabel;
        internal RadioButton ThirdOptionRadio;
        internal StackPanel FourthOptionPanel;
        internal TextBlock FourthOptionLabel;
        internal TextBlock StatusText;
        internal Button OkButton;
        internal Button CancelButton;

        /// <summary>
        /// It sets only the three flags to false, which is already the default value of a bool
        /// field.
        /// </summary>
        public MountOptionsWindow()
        {
            this.firstFlag = false;
            this.secondFlag = false;
            this.thirdFlag = false;
        }
    }
}
