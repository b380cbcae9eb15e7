/*
 * A ChatRoomForm that hosts a single chat room tab taken over from the main form. Adding a tab
 * page moves its room control from the main form's owned rooms into this form's, and closing the
 * form moves both the tab page and the room control back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MIROVIA.Chat.Controls;

namespace LanteRex
{
    public partial class SimpleForm : ChatRoomForm
    {
        private ChatRoomControl _room;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleForm"/> class.
        /// </summary>
        public SimpleForm()
        {
            InitializeComponent();
        }

        private void tabControl1_ControlAdded(object sender, ControlEventArgs e)
        {
            // The room control is read as the first child of the added tab page; if that child is
            // not a ChatRoomControl, _room is null and the form takes nothing over.
            _room = (e.Control as TabPage).Controls[0] as ChatRoomControl;
            if (_room != null)
            {
                Text = _room.Room.RoomName + " - " + MIROVIA.Chat.Properties.Resources.FormHeading;
                // The room leaves the main form's list before joining this one, so it is owned by
                // one list at a time; adding it here also hooks its new-record flashing through
                // the base class's list handler.
                MainForm.MainFormInstance.OwnedRooms.Remove(_room);
                OwnedRooms.Add(_room);
            }
        }

        private void SimpleForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DesignMode)
                return;
            // Only the first tab page is returned, because this form is given one room.
            var tabPage = tcRooms.TabPages[0];
            MainForm.MainFormInstance.tcRooms.TabPages.Add(tabPage);
            var control = tabPage.Controls[0] as ChatRoomControl;
            OwnedRooms.Remove(control);
            MainForm.MainFormInstance.OwnedRooms.Add(control);
            // The message width is recomputed for the main form's layout once the room is back
            // there.
            control.SetMessagesWidth();
        }

        private void SimpleForm_Load(object sender, EventArgs e)
        {
        }
    }
}
