// Stand-in for the Sunny.UI control library, which no registry here serves. Each type is the plain
// Windows Forms control or dialog it stands on, with only the members that src/ uses.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIForm : Form { }

    public class UISymbolButton : Button { }

    public class UILabel : Label { }

    public class UIGroupBox : GroupBox { }

    public class UITextBox : TextBox { }

    public class UISwitch : CheckBox { }

    public class UIIntegerUpDown : NumericUpDown { }

    public class UIStyleManager : Component { }

    public enum UIDropDownStyle { DropDown, DropDownList }

    public class UIComboBox : ComboBox
    {
        public new UIDropDownStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? UIDropDownStyle.DropDownList : UIDropDownStyle.DropDown;
            set => base.DropDownStyle = value == UIDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }
    }

    /// <summary>
    /// Rebinds when the items of its BindingSource change type, since Mono leaves the cells of rows
    /// added after binding blank, or fills them by property position.
    /// </summary>
    public class UIDataGridView : DataGridView
    {
        private Type itemType;

        protected override void OnDataSourceChanged(EventArgs e)
        {
            base.OnDataSourceChanged(e);
            if (DataSource is BindingSource source)
            {
                source.ListChanged -= Source_ListChanged;
                source.ListChanged += Source_ListChanged;
            }
        }

        private void Source_ListChanged(object sender, ListChangedEventArgs e)
        {
            var source = (BindingSource)sender;
            if (source.Count == 0 || source[0].GetType() == itemType) return;
            itemType = source[0].GetType();
            DataSource = null;
            DataSource = source;
        }
    }

    public static class UIMessageBox
    {
        public static void ShowSuccess(string text) => MessageBox.Show(text, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);

        public static void ShowError(string text) => MessageBox.Show(text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    /// <summary>
    /// A borderless window with the text, closed by a timer after delay milliseconds.
    /// </summary>
    public static class UIMessageTip
    {
        public static void Show(string text, int delay = 1000)
        {
            var tip = new Form { Text = text, FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterScreen, Height = 40 };
            tip.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
            var timer = new Timer { Interval = delay };
            timer.Tick += (sender, e) => { timer.Dispose(); tip.Close(); };
            timer.Start();
            tip.Show();
        }
    }
}
