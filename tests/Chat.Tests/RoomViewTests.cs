using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LanteRex;
using MIROVIA.Chat.Controls;
using Xunit;

public class RoomViewTests
{
    private static GTAChatRecord Record(long id, string from, string text)
    {
        // Each record is its id in minutes from now, so time order follows id order.
        return new GTAChatRecord { Id = id, UID = Guid.NewGuid(), From = from, Time = DateTime.UtcNow.AddMinutes(id), Text = text };
    }

    private static Form Show(Control control)
    {
        // The form has to be shown and pumped once so the controls get handles and a layout;
        // character positions and selection colours need them.
        var form = new Form { Size = new Size(500, 400) };
        control.Dock = DockStyle.Fill;
        form.Controls.Add(control);
        form.Show();
        Application.DoEvents();
        return form;
    }

    private static ChatMessageItem Item(ChatRoomControl room, string text)
    {
        // Single fails if two items show the same text.
        return room.cmMessages.Controls.OfType<ChatMessageItem>().Single(i => i.Message.Text == text);
    }

    [Fact]
    public void AMessageShowsItsSenderItsOwnTimeItsLinksAndQuotedParts()
    {
        var messages = new ChatMessages();
        using (Show(messages))
        {
            // The text holds a URL, a %-marked part, a ticker link and the quote suffix, each
            // drawn differently.
            var record = Record(1, "alice", "see http://x.y/z and %quoted% ok tiker:ABC (click here to post quote)");
            var item = new ChatMessageItem(record, new ChatFormatter());
            messages.Controls.Add(item);
            var clicked = new List<string>();
            messages.LinkClicked += (s, i, link) => clicked.Add(link);

            Assert.Equal("alice", Ui.Field<Label>(item, "lSender").Text);
            // The shown time is the record time shifted by ChatFormatter.TimeLag and written with
            // TimeFormat, hours and minutes by default.
            Assert.Equal(string.Format(ChatFormatter.TimeFormat, record.Time + ChatFormatter.TimeLag), Ui.Field<Label>(item, "lTime").Text);
            Assert.Matches(@"\d\d:\d\d", Ui.Field<Label>(item, "lTime").Text);
            // The % markers are shown as spaces, so the text keeps its length and the offsets of
            // what follows.
            Assert.Equal("see http://x.y/z and  quoted  ok tiker:ABC (click here to post quote)", item.tbMessage.Text);

            // One character inside the link and one in plain text tell a coloured link from
            // ordinary text.
            item.tbMessage.Select(item.tbMessage.Text.IndexOf("x.y"), 1);
            Assert.Equal(Color.Blue.ToArgb(), item.tbMessage.SelectionColor.ToArgb());
            item.tbMessage.Select(item.tbMessage.Text.IndexOf("and"), 1);
            Assert.NotEqual(Color.Blue.ToArgb(), item.tbMessage.SelectionColor.ToArgb());

            Ui.ClickText(item.tbMessage, "http://x.y/z");
            Ui.ClickText(item.tbMessage, "tiker:ABC");
            Ui.ClickText(item.tbMessage, "quoted");
            // A link click reports the text and its target. The %-marked part is not a link and
            // reports nothing.
            Assert.Equal(new[] { "http://x.y/z (http://x.y/z)", "tiker:ABC (tiker:ABC)" }, clicked);

            // text put in front of a link moves the link with it
            item.tbMessage.Select(0, 0);
            item.tbMessage.SelectedText = "> an earlier line\n";
            Ui.ClickText(item.tbMessage, "http://x.y/z");
            Assert.Equal("http://x.y/z (http://x.y/z)", clicked.Last());
            // Three clicks in all shows that the click after the insert was counted once.
            Assert.Equal(3, clicked.Count);
        }
    }

    [Fact]
    public void FindSelectsRegexMatchesAndStepsThroughThemBothWays()
    {
        var room = new GTAChatRoom(Ui.NewClient(), "room");
        room.Add(new[] { Record(1, "a", "one bob"), Record(2, "b", "no match"), Record(3, "c", "bib and bub") });
        var control = new ChatRoomControl();
        using (Show(control))
        {
            control.Room = room;
            var search = Ui.Field<Panel>(control, "pSearch");
            // The handlers are private, so keys and clicks go through reflection.
            Ui.Call(control, "TB_Message_PreviewKeyDown", control.tbMessage, new PreviewKeyDownEventArgs(Keys.Control | Keys.F));
            Assert.True(search.Visible);

            // The regex matches bob, bib and bub in message order and skips the record with no
            // match. The selected item is the one whose selection is shown.
            Ui.Field<TextBox>(control, "tbFind").Text = "b.b";
            Func<string> selected = () => control.cmMessages.Controls.OfType<ChatMessageItem>()
                .Single(i => !i.tbMessage.HideSelection).tbMessage.SelectedText;
            Assert.Equal("bob", selected());
            Ui.Field<Button>(control, "bNext").PerformClick();
            Assert.Equal("bib", selected());
            Ui.Field<Button>(control, "bNext").PerformClick();
            Assert.Equal("bub", selected());
            // Next wraps from the last match to the first, and Prev wraps from the first to the
            // last.
            Ui.Field<Button>(control, "bNext").PerformClick();
            Assert.Equal("bob", selected());
            Ui.Field<Button>(control, "bPrev").PerformClick();
            Assert.Equal("bub", selected());
            // Searching stops autoscrolling; reset hides the panel and turns autoscrolling back
            // on.
            Assert.False(control.cmMessages.AutoScrolling);

            Ui.Field<Button>(control, "bReset").PerformClick();
            Assert.False(search.Visible);
            Assert.True(control.cmMessages.AutoScrolling);
        }
    }

    [Fact]
    public void ARecordInAnUnselectedRoomMarksItsTabUntilTheTabIsSelected()
    {
        var tabs = new TabControl();
        new TabController(new System.ComponentModel.Container()).Tabs = tabs;
        var rooms = new Dictionary<string, ChatRoomControl>();
        foreach (var name in new[] { "A", "B" })
        {
            tabs.TabPages.Add(name, name);
            rooms[name] = new ChatRoomControl { Parent = tabs.TabPages[name], Room = new GTAChatRoom(Ui.NewClient(), name) };
        }
        using (Show(tabs))
        {
            rooms["B"].Room.Add(new[] { Record(1, "a", "hi") });
            // The mark is set after the record passes through the message loop, hence the wait.
            Ui.Until(() => tabs.TabPages["B"].Text == "[*]B");
            rooms["A"].Room.Add(new[] { Record(2, "a", "hi") });
            Application.DoEvents();
            // The first tab is the selected one, so a record there adds no mark.
            Assert.Equal("A", tabs.TabPages["A"].Text);

            tabs.SelectedTab = tabs.TabPages["B"];
            // Selecting a tab clears its mark and moves the active room to it.
            Assert.Equal("B", tabs.TabPages["B"].Text);
            Assert.True(rooms["B"].Active);
            Assert.False(rooms["A"].Active);
        }
    }

    [Fact]
    public void SendKeysSendTheMessageBoxAndTheTickerBoxAndCanBeChosenInTheSendMenu()
    {
        using (var server = new ServerHost())
        {
            // A fresh settings object gives the default send keys, which the menu below changes.
            MainForm.ChatSettings = new GT_ChatSettings();
            var client = server.Client("alice", "alice1");
            var room = ServerHost.Connect(client)[0];
            var control = new ChatRoomControl();
            using (Show(control))
            {
                control.Room = room;
                Action<Control, Keys> press = (box, keys) => Ui.Call(control, "messageBox_KeyDown", box, new KeyEventArgs(keys));

                control.tbMessage.Text = "first";
                // Under the defaults, Enter alone does not send. Ctrl+Enter sends and empties the
                // box, so only one record arrives.
                press(control.tbMessage, Keys.Enter);
                press(control.tbMessage, Keys.Control | Keys.Enter);
                Ui.Until(() => room.Records.Count == 1);
                Assert.Equal("", control.tbMessage.Text);

                // The menu item makes Enter alone the send key.
                Ui.Field<ToolStripMenuItem>(control, "enterToolStripMenuItem").PerformClick();
                Assert.Equal(Keys.Enter, MainForm.ChatSettings.SendKeys);
                control.tbMessage.Text = "second";
                press(control.tbMessage, Keys.Enter);
                Ui.Until(() => room.Records.Count == 2);

                // Typing a ticker link in the message box puts its ticker in the ticker panel.
                // Enter there posts the ticker link with the quote suffix.
                control.tbMessage.Text = "tiker:ABC";
                var tiker = Ui.Field<TikerLinkPanel>(control, "tikerLinkPanel1");
                Assert.Equal("ABC", tiker.Tiker);
                press(tiker.TikerEdit, Keys.Enter);
                Ui.Until(() => room.Records.Count == 3);
                Assert.Equal(new[] { "first", "second", "tiker:ABC (click here to post quote)" }, room.SortedRecords.Select(r => r.Text));
            }
            client.SafeDisconnect();
        }
    }

    [Fact]
    public void QuotingCopyingAndClickingASenderTakeTheMessageWithoutItsLinks()
    {
        var room = new GTAChatRoom(Ui.NewClient(), "room");
        // The second message starts with a character reference written out as text.
        room.Add(new[] { Record(1, "bob", "read http://example.com/a now"), Record(2, "carol", "&#x1F600; hi") });
        var control = new ChatRoomControl();
        using (Show(control))
        {
            control.Room = room;
            var item = Item(control, "read http://example.com/a now");
            Ui.Call(item, "LSender_Click", item, EventArgs.Empty);
            // Clicking a sender starts a quote of that sender's name in the message box.
            Assert.Equal(">bob\n", control.tbMessage.Text);

            control.tbMessage.Text = "";
            Ui.Call(item, "TBMessage_KeyDown", item.tbMessage, new KeyEventArgs(Keys.Control | Keys.Q));
            // Ctrl+Q quotes the message with each link replaced by [...].
            Assert.Equal(">read [...] now\n", control.tbMessage.Text);

            // The clipboard is emptied first so the wait cannot pass on text left by an earlier
            // run. The copy may land late, so it is polled for up to 5 seconds.
            Clipboard.Clear();
            Ui.Call(item, "TBMessage_KeyDown", item.tbMessage, new KeyEventArgs(Keys.Control | Keys.C));
            Ui.Until(() => Clipboard.GetText() == "read [...] now", 5);

            // a right click on the other message's sender makes the menu act on that message
            var other = Item(control, "&#x1F600; hi");
            Ui.Call(Ui.Field<Label>(other, "lSender"), "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
            Assert.Same(other, control.cmMessages.CMS_Operating.Tag);
            Ui.Call(other, "TBMessage_KeyDown", other.tbMessage, new KeyEventArgs(Keys.Control | Keys.C));
            // The leading character reference is cut out as [...][...], like a link.
            Ui.Until(() => Clipboard.GetText() == "[...][...] hi", 5);
        }
    }
}
