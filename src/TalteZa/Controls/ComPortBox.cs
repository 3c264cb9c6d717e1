using System.ComponentModel;
using System.Windows.Forms;

namespace TalteZa.Controls
{
    /// <summary>
    /// The list of port names, bound so that SelectedValue is the selected name.
    /// </summary>
    public class ComPortBox : ComboBox
    {
        private readonly BindingList<string> _Ports = new BindingList<string>();

        public ComPortBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DataSource = _Ports;
        }

        /// <summary>
        /// Puts the port first; select makes it the selection, which raises SelectedIndexChanged.
        /// </summary>
        public void ListAddTop(string portName, bool select)
        {
            _Ports.Remove(portName);
            _Ports.Insert(0, portName);
            if (select)
            {
                SelectedIndex = -1;
                SelectedIndex = 0;
            }
        }

        public void ListRemove(string portName)
        {
            _Ports.Remove(portName);
        }
    }
}
