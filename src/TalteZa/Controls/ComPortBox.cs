using System;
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

        private bool _Inserting;

        /// <summary>
        /// Puts the port first; select makes it the selection and raises SelectedIndexChanged once,
        /// otherwise the selection stays as it was.
        /// </summary>
        public void ListAddTop(string name, bool select)
        {
            string selected = SelectedValue as string;
            _Inserting = true;
            _Ports.Remove(name);
            _Ports.Insert(0, name);
            SelectedIndex = select ? 0 : _Ports.IndexOf(selected);
            _Inserting = false;
            if (select)
            {
                OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (!_Inserting)
            {
                base.OnSelectedIndexChanged(e);
            }
        }

        public void ListRemove(string name)
        {
            _Ports.Remove(name);
        }
    }
}
