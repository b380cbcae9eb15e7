using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GTFramework;
using LanteRex;
using LanteRex.States;
using MIROVIA.Chat.Controls;
using Xunit;

public class WindowTests
{
    internal static ChatRoomControl RoomControl(MainForm form, string room)
    {
        // Rooms is static and keyed by room; Single fails if two rooms share the name.
        return MainForm.Rooms.Single(r => r.Key.RoomName == room).Value;
    }

    internal static void Connected(ChatWindow window, string login, string password)
    {
        window.LogOn(login, password);
        // The tabs appear after the state changes, so both are awaited.
        Ui.Until(() => window.Form.CurrentState is Connected && window.Form.tcRooms.TabPages.Count == 2);
    }

    [Fact]
    public void StartReadsTheSettingsFileAndShowsTheMainWindowWithTheAdminExtension()
    {
        using (var server = new ServerHost())
        using (var window = new ChatWindow(server, s => s.Login = "alice"))
        {
            // loadSettings is private and static. A plain Settings object is put in first, so the
            // cast below shows that the call replaced it.
            Settings.Default = new Settings();
            Ui.Call(typeof(LanteRex.Program), "loadSettings");
            Assert.Equal(server.Address, ((GT_ChatSettings)Settings.Default).CurrentAddress);

            Assert.Equal("Чат", window.Form.Text);
            var menu = window.Form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text);
            Assert.Equal(new[] { "Главное", "О программе" }, menu);
            var main = (ToolStripMenuItem)window.Form.MainMenuStrip.Items[0];
            Assert.Equal("Показать панель подключения", main.DropDownItems[0].Text);
            // At least one separator in the main menu must still be live.
            Assert.Contains(main.DropDownItems.OfType<ToolStripSeparator>(), s => !s.IsDisposed);
            // The admin extension adds its item last.
            Assert.Equal("Администрирование: комнаты", main.DropDownItems.Cast<ToolStripItem>().Last().Text);
            Assert.Equal("alice", Ui.Field<TextBox>(window.Form, "tbLogin").Text);

            // a first start, with no settings file yet, starts on the defaults and leaves no empty file behind
            Environment.CurrentDirectory = Ui.NewFolder();
            Ui.Call(typeof(LanteRex.Program), "loadSettings");
            Assert.Null(((GT_ChatSettings)Settings.Default).CurrentAddress);
            // Loading with no file gives the defaults, Delay 30 among them, and creates no file.
            Assert.Equal(30, Settings.Load("GT_ChatSettings").Delay);
            Assert.False(File.Exists("GT_ChatSettings"));
        }
    }

    [Fact]
    public void LogOnShowsTheServerRoomsAsTabsAndLogOffRemovesThem()
    {
        using (var server = new ServerHost())
        using (var window = new ChatWindow(server))
        {
            Connected(window, "alice", "alice1");
            Assert.Equal(new[] { "Общая", "Трейдеры" }, window.Form.tcRooms.TabPages.Cast<TabPage>().Select(p => p.Text));
            Assert.Equal("Подключен", window.Form.CurrentState.LabelText);

            // While connected, bConnect disconnects.
            Ui.Field<Button>(window.Form, "bConnect").PerformClick();
            Ui.Until(() => window.Form.CurrentState is Disconnected && window.Form.tcRooms.TabPages.Count == 0);
        }
    }

    [Fact]
    public void AWrongPasswordShowsTheServersReasonInTheStatusTooltip()
    {
        using (var server = new ServerHost())
        using (var window = new ChatWindow(server))
        {
            window.LogOn("alice", "wrong");
            var label = Ui.Field<Label>(window.Form, "lInfo");
            // The tooltip is set after the failed call comes back, hence the wait.
            Ui.Until(() => Ui.Field<ToolTip>(window.Form, "ttInfo").GetToolTip(label) == "Неверный пароль");
            Assert.Equal("(!) Не подключен", label.Text);
        }
    }

    [Fact]
    public void ALostServerStartsACountdownAndTheClientReconnectsByItself()
    {
        // s_delta is private and static. Setting it to 3 seconds shortens the countdown, and it
        // stays so for the rest of this process.
        typeof(Reconnecting).GetField("s_delta", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .SetValue(null, TimeSpan.FromSeconds(3));
        using (var server = new ServerHost())
        using (var window = new ChatWindow(server))
        {
            Connected(window, "alice", "alice1");
            server.Stop();
            // Losing the server closes the rooms and starts the countdown.
            Ui.Until(() => window.Form.CurrentState is Reconnecting && window.Form.tcRooms.TabPages.Count == 0);
            Assert.StartsWith("Повтор через ", window.Form.CurrentState.LabelText);
            server.Start();
            // 30 seconds leaves time for the countdown and the reconnect.
            Ui.Until(() => window.Form.CurrentState is Connected && window.Form.tcRooms.TabPages.Count == 2, 30);

            server.Stop();
            Ui.Until(() => window.Form.CurrentState is Reconnecting);
            // Pressing bConnect during the countdown cancels it at once.
            Ui.Field<Button>(window.Form, "bConnect").PerformClick();
            Assert.IsType<Disconnected>(window.Form.CurrentState);
            server.Start();
            // Five seconds is longer than the 3-second countdown, so a reconnect still pending
            // would have happened by then.
            var waited = DateTime.Now.AddSeconds(5);
            Ui.Until(() => DateTime.Now > waited);
            Assert.IsType<Disconnected>(window.Form.CurrentState);
        }
    }

    [Fact]
    public void AutoConnectLogsOnAtStart()
    {
        using (var server = new ServerHost())
        using (var window = new ChatWindow(server, s => { s.AutoConnect = true; s.Login = "bob"; s.Password = "bob1"; }))
        {
            // The menu item shows the saved AutoConnect value.
            Assert.True(Ui.Field<ToolStripMenuItem>(window.Form, "tsmiAutoConnect").Checked);
            Ui.Until(() => window.Form.CurrentState is Connected && window.Form.tcRooms.TabPages.Count == 2);
        }
    }

    [Fact]
    public void ClosingKeepsLoginPasswordWindowsAndAddressesAndTheNextStartRestoresADetachedRoom()
    {
        using (var server = new ServerHost())
        {
            string folder;
            using (var window = new ChatWindow(server))
            {
                folder = window.Folder;
                Connected(window, "alice", "alice1");
                var menu = Ui.Field<ContextMenuStrip>(window.Form, "cmsRoomsMenu");
                // The menu acts on the tab page in its Tag; the second tab is detached into a form
                // of its own.
                menu.Tag = window.Form.tcRooms.TabPages[1];
                Ui.Field<ToolStripMenuItem>(window.Form, "открепитьКомнатуToolStripMenuItem").PerformClick();
                var detached = Application.OpenForms.OfType<SimpleForm>().Single();
                Assert.Equal("Трейдеры - Чат", detached.Text);
                Assert.Single(window.Form.tcRooms.TabPages);
                detached.Location = new System.Drawing.Point(300, 200);
                // Backup servers set on the client are saved on closing too.
                MainForm.ChatClient.BackupServers = new[] { "http://localhost:2/Chat" };
                // The window and the detached form are closed here so the settings are written
                // before the file is read.
                window.Dispose();
                detached.Dispose();
            }
            var file = File.ReadAllText(Path.Combine(folder, "GT_ChatSettings"));
            // The password is not stored as plain text but still loads back. The Crypt round trip
            // shows that one key both encrypts and decrypts.
            Assert.DoesNotContain("alice1", file);
            Assert.Equal(new byte[] { 1, 2, 3 }, Crypt.Decrypt(Crypt.Encrypt(new byte[] { 1, 2, 3 }, "key"), "key"));
            var saved = GT_ChatSettings.LoadChatSettings(Path.Combine(folder, "GT_ChatSettings"));
            Assert.Equal("alice", saved.Login);
            Assert.Equal("alice1", saved.Password);
            Assert.Equal(server.Address, saved.CurrentAddress);
            Assert.Equal(new[] { "http://localhost:2/Chat" }, saved.BackupServers);
            // The file lists the detached room and the <NEWS> entry.
            Assert.Equal(new[] { "Трейдеры", "<NEWS>" }, saved.Rooms.Select(r => r.RoomName));
            Assert.True(saved.MainFormSize.Width > 0);

            // The next start reads the same folder, and executing its first state connects.
            Environment.CurrentDirectory = folder;
            var form = new MainForm();
            try
            {
                form.Show();
                form.CurrentState.Execute();
                Ui.Until(() => Application.OpenForms.OfType<SimpleForm>().Any(f => f.Text == "Трейдеры - Чат") && form.tcRooms.TabPages.Count == 1);
                var restored = Application.OpenForms.OfType<SimpleForm>().Single();
                // The detached room comes back at the saved location.
                Assert.Equal(new System.Drawing.Point(300, 200), restored.Location);
                restored.Close();
                // Closing the detached form puts its room back as a tab.
                Assert.Equal(2, form.tcRooms.TabPages.Count);
            }
            finally
            {
                form.Close();
            }
        }
    }

    [Fact]
    public void FlashingWhileInTheBackgroundCallsFlashWindowEx()
    {
        using (var server = new ServerHost())
        using (var window = new ChatWindow(server))
        {
            Connected(window, "alice", "alice1");
            Ui.Field<ToolStripMenuItem>(window.Form, "tsmiFlashing").PerformClick();
            // The menu item sets both the static switch and the saved setting.
            Assert.True(MainForm.EnableFlashing && MainForm.ChatSettings.Flashing);
            var bob = server.Client("bob", "bob1");
            var bobRoom = ServerHost.Connect(bob)[0];
            var room = RoomControl(window.Form, "Общая").Room;
            var errors = NativeErrors.Capture(() =>
            {
                bobRoom.SendFormatedMsg("wake up");
                Ui.Until(() => room.Records.Count == 1);
            });
            Assert.Contains("FlashWindowEx(hwnd=", errors);
            Assert.Contains("flags=7", errors);
            // Activating the window calls FlashWindowEx again with flags 0.
            Assert.Contains("flags=0", NativeErrors.Capture(() => Ui.Call(window.Form, "OnActivated", EventArgs.Empty)));
            bob.SafeDisconnect();
        }
    }

    [Fact]
    public void TheTaskerLinksTheWindowUnderThePointSendsItTickersAndUnlinksIt()
    {
        using (var server = new ServerHost())
        using (var window = new ChatWindow(server))
        {
            // Releasing the mouse links the window that WindowFromPoint finds at that point.
            var errors = NativeErrors.Capture(() =>
                Ui.Call(window.Form, "lTlink_MouseUp", window.Form, new MouseEventArgs(MouseButtons.Left, 1, 700, 500, 0)));
            Assert.Contains("WindowFromPoint(", errors);
            var menu = Ui.Field<ContextMenuStrip>(window.Form, "cmsLinkedWindows");
            Ui.Call(window.Form, "cmsLinkedWindows_Opening", menu, new System.ComponentModel.CancelEventArgs());
            // The linked window shows as the only item of the menu.
            Assert.Single(menu.Items);

            errors = NativeErrors.Capture(() => MainForm.SetTiker("AB"));
            // Setting a ticker posts one message per character and one more at the end. The third
            // field of each logged call holds what was sent.
            Assert.Equal(new[] { "65", "66", "13" }, errors.Split('\n').Where(l => l.Contains("PostMessage")).Select(l => l.Split(',')[2].Trim()));

            // Clicking the item unlinks the window, and no message is posted after that.
            Ui.Call(window.Form, "CMS_LinkedWindows_ItemClicked", menu, new ToolStripItemClickedEventArgs(menu.Items[0]));
            Ui.Call(window.Form, "cmsLinkedWindows_Opening", menu, new System.ComponentModel.CancelEventArgs());
            Assert.Empty(menu.Items);
            Assert.DoesNotContain("PostMessage", NativeErrors.Capture(() => MainForm.SetTiker("AB")));
        }
    }

    [Fact]
    public void OnlyOwnMessagesCanBeRemovedOutsideAdminModeAndARemovalLeavesTheRoom()
    {
        using (var server = new ServerHost())
        using (var window = new ChatWindow(server))
        {
            Connected(window, "alice", "alice1");
            var bob = server.Client("bob", "bob1");
            ServerHost.Connect(bob)[0].SendFormatedMsg("from bob");
            var control = RoomControl(window.Form, "Общая");
            control.Room.SendFormatedMsg("from alice");
            Ui.Until(() => control.cmMessages.Controls.OfType<ChatMessageItem>().Count() == 2);
            var items = control.cmMessages.Controls.OfType<ChatMessageItem>().ToDictionary(i => i.Message.Text);
            var menu = control.cmMessages.CMS_Operating;
            var remove = Ui.Field<ToolStripMenuItem>(control.cmMessages, "MI_Remove");
            // The menu's Opening handler decides whether Remove is enabled for the item in its
            // Tag.
            Func<string, bool> removable = text =>
            {
                menu.Tag = items[text];
                Ui.Call(control.cmMessages, "CMS_Operating_Opening", menu, new System.ComponentModel.CancelEventArgs());
                return remove.Enabled;
            };
            Assert.True(removable("from alice"));
            // Outside admin mode, only one's own messages can be removed. tsmiAdminMode turns
            // admin mode on, and a second click turns it off.
            Assert.False(removable("from bob"));
            Ui.Field<ToolStripMenuItem>(window.Form, "tsmiAdminMode").PerformClick();
            Assert.True(removable("from bob"));
            Ui.Field<ToolStripMenuItem>(window.Form, "tsmiAdminMode").PerformClick();

            // Opening the menu on the own message first sets the item that Remove acts on.
            removable("from alice");
            remove.PerformClick();
            // The removed message leaves the room; the other one stays.
            Ui.Until(() => control.cmMessages.Controls.OfType<ChatMessageItem>().Select(i => i.Message.Text).SequenceEqual(new[] { "from bob" }));
            bob.SafeDisconnect();
        }
    }

    [Fact]
    public void ATickerLinkShowsItsNewsAndAHeadlineOpensItsFullText()
    {
        using (var server = new ServerHost())
        using (var window = new ChatWindow(server))
        {
            Connected(window, "alice", "alice1");
            Ui.Field<ToolStripMenuItem>(window.Form, "новостиToolStripMenuItem").PerformClick();
            // The news form is a single instance, and the menu item shows it.
            var news = MainForm.NewsFormInstance;
            Assert.True(news.Visible);
            var control = RoomControl(window.Form, "Общая");
            control.Room.SendFormatedMsg("tiker:ABC (click here to post quote)");
            Ui.Until(() => control.cmMessages.Controls.OfType<ChatMessageItem>().Any());

            // A click on a ticker link sets the ticker panel and loads that ticker's news into the
            // news form.
            Ui.ClickText(control.cmMessages.Controls.OfType<ChatMessageItem>().Single().tbMessage, "tiker:ABC");
            Assert.Equal("ABC", Ui.Field<TikerLinkPanel>(control, "tikerLinkPanel1").Tiker);
            Assert.Equal("ABC News...", news.Text);
            var list = (ListView)Ui.Field<MIROVIA.Chat.Controls.News.ChatNewsList>(news, "chatNewsList1").Controls[0];
            // Column 1 holds the title.
            Assert.Equal("ABC raises its dividend", list.Items.Cast<ListViewItem>().Single().SubItems[1].Text);

            list.Items[0].Selected = true;
            // Activating a headline opens its full text in a form of its own.
            Ui.Call(list, "OnItemActivate", EventArgs.Empty);
            var full = Application.OpenForms.OfType<MIROVIA.Chat.Controls.News.NewsFullTextForm>().Single();
            Assert.Equal("ABC raises its dividend", full.Headline.Title);
            Assert.Contains("The board raised the dividend.", full.Controls[0].Controls[0].Text);
            full.Close();

            // Setting News replaces the title and the list; an unknown ticker leaves the list
            // empty.
            news.News = MainForm.ChatClient.GetNews("QQQ");
            Assert.Equal("QQQ News...", news.Text);
            Assert.Empty(list.Items);
            news.Hide();
        }
    }

    [Fact]
    public void AboutShowsTheClientVersion()
    {
        using (var server = new ServerHost())
        using (var window = new ChatWindow(server))
        using (var about = new MIROVIA.Chat.AboutForm())
        {
            about.Show();
            Assert.Equal("О программе", about.Text);
            Assert.Equal("Чат", Ui.Field<Label>(about, "lChatInfo").Text);
            // label2 shows the version of the main assembly.
            Assert.Equal(typeof(MainForm).Assembly.GetName().Version.ToString(), Ui.Field<Label>(about, "label2").Text);
        }
    }

    [Fact]
    public void TheSettingsDialogAppliesTheTimeFormatToOpenRooms()
    {
        // The format is put back and saved at the end, because the setting outlives the test.
        var format = ChatFormatter.TimeFormat;
        using (var server = new ServerHost())
        using (var window = new ChatWindow(server))
        using (var dialog = new SettingsForm())
        {
            Connected(window, "alice", "alice1");
            var control = RoomControl(window.Form, "Общая");
            control.Room.SendFormatedMsg("see http://example.com/a");
            Ui.Until(() => control.cmMessages.Controls.OfType<ChatMessageItem>().Any());
            dialog.Show();
            // The dialog edits the same formatter object the client uses.
            Assert.Same(MainForm.ChatSettings.Formater, Ui.Field<PropertyGrid>(dialog, "propertyGrid1").SelectedObject);

            MainForm.ChatSettings.Formater.TimeFormat = "[{0:HH:mm:ss}]";
            // Applying reformats messages already shown, and their links keep their colour.
            Ui.Field<Button>(dialog, "button1").PerformClick();
            var item = control.cmMessages.Controls.OfType<ChatMessageItem>().Single();
            Assert.Matches(@"^\[\d\d:\d\d:\d\d\]$", Ui.Field<Label>(item, "lTime").Text);
            item.tbMessage.Select(item.tbMessage.Text.IndexOf("example"), 1);
            Assert.Equal(System.Drawing.Color.Blue.ToArgb(), item.tbMessage.SelectionColor.ToArgb());
            MainForm.ChatSettings.Formater.TimeFormat = format;
            MainForm.ChatSettings.Formater.Save();
        }
    }

    [Fact]
    public void AnUpdateFileNamedAsANewerVersionStartsThePatchCommand()
    {
        var folder = Ui.NewFolder();
        // The repository root is three folders above the built assembly.
        var repository = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "..", "..", ".."));
        // The stub cmd folder goes first on PATH, joined with ':', so the patch command runs the
        // stub.
        Environment.SetEnvironmentVariable("PATH", Path.Combine(repository, "stubs", "cmd") + ":" + Environment.GetEnvironmentVariable("PATH"));
        // The version is taken from the update file's name.
        Settings.Default = new Settings { UpdateFile = Path.Combine(folder, "99.0.0.0.zip") };
        // With no file at that path, there is no update.
        Assert.False((bool)Ui.Call(typeof(LanteRex.Program), "update"));
        File.WriteAllText(Settings.Default.UpdateFile, "");
        var log = new NLog.Targets.MemoryTarget { Layout = "${message}" };
        // A memory target records the log so the command line can be checked; the configuration is
        // reset after the call.
        NLog.Config.SimpleConfigurator.ConfigureForTargetLogging(log, NLog.LogLevel.Debug);
        Assert.True((bool)Ui.Call(typeof(LanteRex.Program), "update"));
        NLog.LogManager.Configuration = null;
        // the patch folder is named by the version beside the exe, where the next check looks for it
        Assert.Contains("Check existance of " + Path.Combine(Application.StartupPath, "patch_99.0.0.0", "Main.exe"), log.Logs);
        Assert.Contains("arguments \"99.0.0.0\" /C md \"" + Application.StartupPath + "\\patch_99.0.0.0\" 1> %temp%\\upd_sdgcht.log 2>&1 && \""
            + Settings.Default.UpdateFile + "\" \"99.0.0.0\" \"patch_99.0.0.0\" \"" + Application.StartupPath + "\"", log.Logs);
        // A version older than the client's starts nothing.
        Settings.Default.UpdateFile = Path.Combine(folder, "0.1.zip");
        File.WriteAllText(Settings.Default.UpdateFile, "");
        Assert.False((bool)Ui.Call(typeof(LanteRex.Program), "update"));
    }
}
