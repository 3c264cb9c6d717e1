using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TalteZa.Controls
{
    /// <summary>
    /// A text box that refuses a typed character which Filter matches, before the KeyPress
    /// handlers of its users run.
    /// </summary>
    public class RegexTextBox : TextBox
    {
        public Regex Filter { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (Filter != null && Filter.IsMatch(e.KeyChar.ToString()))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
