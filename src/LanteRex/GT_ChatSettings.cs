using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using MIROVIA.Chat.Controls;
using System.Windows.Forms;

namespace LanteRex
{
    public class GT_ChatSettings : GTFramework.Settings
    {
        SettingsWraper _formater;
        bool _autoConnect;
        bool _flashing;

        List<RoomWnd> _rooms;
        Size _formSize;
        Point _formLocation;
        Keys _sendKeys;
        string _curAddress;
        string[] _backups;
        

        public SettingsWraper Formater
        {
            get
            {
                return _formater;
            }
            set
            {
                _formater = value;

            }
        }
     

        public bool AutoConnect
        {
            get
            {
                return _autoConnect;
            }
            set
            {
                 _autoConnect = value;
            }
        }
        public bool Flashing
        {
            get
            {
                return _flashing;
            }
            set
            {
                _flashing = value;
            }
        }

        public List<RoomWnd> Rooms
        {
            get
            {
                return _rooms;
            }
            set
            {
                _rooms = value;
            }
        }   
        public Size MainFormSize
        {
            get
            {
                return _formSize;
            }
            set
            {
                _formSize = value;
            }
        }
        public Point MainFormLocation
        {
            get
            {
                return _formLocation;
            }
            set
            {
                _formLocation = value;
            }
        }

     

        public Keys SendKeys
        {
            get
            {
                return _sendKeys;
            }
            set
            {

                _sendKeys = value;
            }
        }

        public string CurrentAddress
        {
            get
            {
                return _curAddress;
            }
            set
            {
                _curAddress = value;
            }
        }
        public string[] BackupServers
        {
            get
            {
                return _backups;
            }
            set
            {
                _backups = value;
            }
        }
        public GT_ChatSettings()
        {

            Rooms = new List<RoomWnd>();
            SendKeys = Keys.Control | Keys.Enter;
            Formater = new SettingsWraper();

            BackupServers = new string[] {};
        }



        [Serializable]
        public class RoomWnd
        {
            RoomWnd()
            {
                Visible = true;
            }
            public RoomWnd(string name, Control conrol) : this()
            {

                RoomName = name;
                if (conrol.Location.X > 0 && conrol.Location.Y > 0)
                    Location = conrol.Location;
                FSize = conrol.Size;
                Visible = conrol.Visible;
            }
            [XmlAttribute]
            public string RoomName { get; set; }
            public Point Location { get; set; }
            public Size FSize { get; set; }
            public bool Visible { get; set; }

            public void Apply(Control conrol)
            {
                if (Location != Point.Empty)
                    conrol.Location = Location;
                conrol.Size = FSize;
                conrol.Visible = Visible;
            }


        }
        public static GT_ChatSettings LoadChatSettings(string fileName = "Settings.config")
        {
            if (!File.Exists(fileName))
                return new GT_ChatSettings();
            var ser = new XmlSerializer(typeof(GT_ChatSettings));
            using (var stream = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return (GT_ChatSettings)ser.Deserialize(stream);
            }
        }


    }

}
