using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MIROVIA.Chat.Controls;
using MIROVIA.Chat;
using LanteRex;
using GTFramework.Helpers;

namespace LanteRex
{
    /// <summary>
    /// Form that tracks the chat rooms it holds and flashes its taskbar button when one of them
    /// receives records while another window is in front.
    /// </summary>
    public class ChatRoomForm : Form
    {
        /// <summary>
        /// Gets or sets a value indicating whether this control is resizing.
        /// </summary>
        /// <value><c>true</c> if this control is resizing; otherwise, <c>false</c>.</value>
        public Boolean IsResizing { get; set; }

        /// <summary>
        /// Copy of OwnedRooms taken at each add. An ItemDeleted event gives only the old index
        /// after the item is gone, so comparing this copy with the current list is how removed
        /// rooms are found.
        /// </summary>
        private ChatRoomControl[] _savedState;
        /// <summary>
        /// Cached in OnLoad outside design mode. It stays IntPtr.Zero until then.
        /// </summary>
        private IntPtr _handle;


        /// <summary>
        /// Gets or sets the owned rooms.
        /// </summary>
        /// <value>The owned rooms.</value>
        public BindingList<ChatRoomControl> OwnedRooms { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChatRoomForm"/> class.
        /// </summary>
        public ChatRoomForm()
        {
            this._savedState = new ChatRoomControl[0];
            DoubleBuffered = true;
            OwnedRooms = new BindingList<ChatRoomControl>();
            OwnedRooms.ListChanged += new ListChangedEventHandler(Rooms_ListChanged);
        }

        void Rooms_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // Each added room is subscribed here so that its new records can trigger flashing.
                OwnedRooms[e.NewIndex].Room.RecordsAdded += new Action<GTAChatRoom, GTAChatRecord[]>(Room_RecordAdded);
                _savedState = OwnedRooms.ToArray();
            }
            if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                // Unsubscribing a handler that is not attached does nothing, so a room that
                // appears in this difference more than once is harmless.
                foreach (var room in _savedState.Except(OwnedRooms))
                {
                    room.Room.RecordsAdded -= new Action<GTAChatRoom, GTAChatRecord[]>(Room_RecordAdded);
                }
            }
        }

        void Room_RecordAdded(GTAChatRoom arg1, GTAChatRecord[] arg2)
        {
            // Flash only when this form is not the foreground window and flashing is turned on
            // globally.
            if (!_handle.Equals(WindowsAPI.GetForegroundWindow()) && MainForm.EnableFlashing)
            {
                WindowFlasher.FlashWindowEx(_handle, WindowFlasher.FlashMode.FlashAllContinuously);
            }
        }

        /// <summary>
        /// Refines the rooms.
        /// </summary>
        void refineRooms()
        {
            // Loops over a copy, because removing items while enumerating the BindingList itself
            // would throw.
            foreach (ChatRoomControl control in OwnedRooms.ToArray())
            {
                if (control.OwnedForm != this)
                {
                    OwnedRooms.Remove(control);
                }
            }
        }

        /// <summary>
        /// Resizes the rooms.
        /// </summary>
        void resizeRooms()
        {
            foreach (ChatRoomControl control in OwnedRooms)
            {
                control.SetMessagesWidth();
            }
        }

        /// <summary>
        /// Notifies the maximized.
        /// </summary>
        void notifyMaximized()
        {
            foreach (ChatRoomControl control in OwnedRooms)
            {
                control.FormMaximized();
            }
        }

        /// <summary>
        /// Processes the size changes.
        /// </summary>
        void processSizeChanges()
        {
            if (DesignMode)
                return;

            // Rooms now held by another form are dropped first, so they are not resized or
            // notified on this form's behalf.
            refineRooms();
            resizeRooms();
            notifyMaximized();
        }

        /// <summary>
        /// Raises the <see cref="E:Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Reading Handle creates the window handle if it does not exist yet.
            if(!DesignMode)
                _handle = Handle;
            
            base.OnLoad(e);
            
            if (!DesignMode)
            {
                Utils.ApplyEntryAssamblyIcon(this);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:SizeChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // During a drag this is skipped, and OnResizeEnd applies the changes once when the
            // drag ends.
            if (!IsResizing)
            {
                processSizeChanges();
            }
        }

        /// <summary>
        /// Raises the <see cref="E:ResizeBegin"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnResizeBegin(EventArgs e)
        {
            IsResizing = true;
            base.OnResizeBegin(e);
        }

        /// <summary>
        /// Raises the <see cref="E:ResizeEnd"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnResizeEnd(EventArgs e)
        {
            base.OnResizeEnd(e);
            IsResizing = false;
            processSizeChanges();
        }

        /// <summary>
        /// Raises the <see cref="E:Activated"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (!DesignMode)
            {
                // Activating the form stops any flashing started by Room_RecordAdded.
                WindowFlasher.FlashWindowEx(_handle, WindowFlasher.FlashMode.Stop);

            }
        }
    }
}
