using System.Windows.Forms;

namespace TalteZa.Controls
{
    /// <summary>
    /// The text box of the information panels.
    /// </summary>
    public class TextBoxEx : TextBox
    {
    }
}
