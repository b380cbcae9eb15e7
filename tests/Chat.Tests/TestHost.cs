extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using LanteRex;
using Xunit;

/// <summary>
///     The chat server stand-in, hosted in the test process on a free localhost port
/// </summary>
public sealed class ServerHost : IDisposable
{
    /// <summary>
    /// The server assembly comes in under an extern alias, which keeps its contract types apart
    /// from the client's types of the same names.
    /// </summary>
    private readonly server::ChatServer.ChatService _service;
    private ServiceHost _host;

    public ServerHost()
    {
        // server and clients share this process's thread pool, and each blocking WCF call holds a pool thread
        ThreadPool.SetMinThreads(64, 64);
        var folder = Ui.NewFolder();
        // Port 0 lets the system pick a free port. The listener is stopped at once so WCF can bind
        // that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Address = "http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/Chat";
        listener.Stop();
        // One setting per line: the address, a login and password per account, and the rooms in
        // the order clients get them.
        File.WriteAllText(Path.Combine(folder, "server.txt"), "address " + Address + "\naccount alice alice1\naccount bob bob1\nroom Общая\nroom Трейдеры\n");
        // Tab-separated fields: ticker, time, title and full text.
        File.WriteAllText(Path.Combine(folder, "news.txt"), "ABC\t2026-12-09 09:30\tABC raises its dividend\tThe board raised the dividend.\n");
        _service = new server::ChatServer.ChatService(Path.Combine(folder, "server.txt"), Path.Combine(folder, "news.txt"));
        Start();
    }

    public string Address { get; private set; }

    public void Start()
    {
        // A new ServiceHost is made on each start, because a WCF host that has been aborted cannot
        // be opened again.
        _host = new ServiceHost(_service, new Uri(Address));
        _host.AddServiceEndpoint(typeof(server::MIROVIA.Chat.Service.Contracts.IChatService), new BasicHttpBinding(), "");
        _host.Open();
    }

    public void Stop()
    {
        // Abort drops open calls at once instead of waiting, as a lost server would.
        _host.Abort();
    }

    public void Dispose()
    {
        Stop();
    }

    /// <summary>
    ///     Connects the client and gives the rooms it opened, in the server's order
    /// </summary>
    public static List<GTAChatRoom> Connect(GTAChatClient client)
    {
        var rooms = new List<GTAChatRoom>();
        // The handler is attached before Connect so that no room added during the call is missed.
        client.RoomAdded += rooms.Add;
        client.Connect();
        return rooms;
    }

    /// <summary>
    ///     A client whose room events come on the calling thread
    /// </summary>
    public GTAChatClient Client(string login, string password)
    {
        var client = Ui.NewClient();
        client.CurrentAddress = Address;
        client.Login = login;
        client.Password = password;
        return client;
    }
}

public static class Ui
{
    /// <summary>
    ///     A client whose room changes happen on the calling thread
    /// </summary>
    public static GTAChatClient NewClient()
    {
        // The client is built while no SynchronizationContext is current. The finally puts the
        // caller's context back even if the constructor throws.
        var context = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(null);
        try
        {
            return new GTAChatClient();
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(context);
        }
    }

    public static string NewFolder()
    {
        // A new folder per call keeps one test's files apart from another's.
        var folder = Path.Combine(Path.GetTempPath(), "chat-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>
    ///     Pumps the window messages of this thread until the condition holds
    /// </summary>
    public static void Until(Func<bool> condition, int seconds = 15)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!condition())
        {
            // The deadline is checked only while the condition is false, so a condition already
            // met never times out.
            Assert.True(DateTime.Now < end, "timed out");
            // Posted events and window messages run on this thread between checks.
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    /// <summary>
    ///     Clicks the box where the text stands
    /// </summary>
    public static void ClickText(RichTextBox box, string text)
    {
        // One character in, and a pixel or two right and down, lands the click inside the text
        // rather than on its edge. Text that is not found gives index 0.
        var point = box.GetPositionFromCharIndex(box.Text.IndexOf(text) + 1);
        Call(box, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, point.X + 1, point.Y + 2, 0));
    }

    public static T Field<T>(object owner, string name)
    {
        // This finds only non-public instance fields; an unknown name fails with a null reference.
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    public static object Call(object owner, string name, params object[] args)
    {
        // A Type as owner calls a static method with no target; any other owner is the object the
        // method is called on.
        var type = owner as Type ?? owner.GetType();
        return type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(owner is Type ? null : owner, args);
    }
}

/// <summary>
///     What native code (the user32 stand-in) writes on stderr while an action runs
/// </summary>
public static class NativeErrors
{
    [DllImport("libc")]
    private static extern int dup(int fd);

    [DllImport("libc")]
    private static extern int dup2(int fd, int fd2);

    public static string Capture(Action action)
    {
        var file = Path.Combine(Ui.NewFolder(), "stderr");
        using (var stream = File.Create(file))
        {
            // Descriptor 2 is saved first and put back in finally, so stderr is restored even when
            // the action throws.
            var saved = dup(2);
            // Native writes to descriptor 2 then land in the file, which is read only after the
            // stream is closed. This needs libc to be found.
            dup2((int)stream.SafeFileHandle.DangerousGetHandle(), 2);
            try
            {
                action();
            }
            finally
            {
                dup2(saved, 2);
            }
        }
        return File.ReadAllText(file);
    }
}

/// <summary>
///     The main window, started in a working folder of its own with a settings file that points at the server
/// </summary>
public sealed class ChatWindow : IDisposable
{
    public ChatWindow(ServerHost server, Action<GT_ChatSettings> setup = null)
    {
        Folder = Ui.NewFolder();
        // The settings file is saved under a relative name, and the form loads it from the working
        // folder.
        Environment.CurrentDirectory = Folder;
        var settings = new GT_ChatSettings { CurrentAddress = server.Address };
        if (setup != null)
            setup(settings);
        settings.Save("GT_ChatSettings");
        // Unlike Ui.NewClient, the window's client runs with a Windows Forms context.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        // Rooms is static and would still hold the rooms of an earlier window.
        MainForm.Rooms.Clear();
        Form = new MainForm();
        Form.Show();
        // Waits until the form has set its first state.
        Ui.Until(() => Form.CurrentState != null);
    }

    public string Folder { get; private set; }
    public MainForm Form { get; private set; }

    public void LogOn(string login, string password)
    {
        // The login panel may be hidden; tsmiConnect brings it back before the fields are filled.
        if (!Ui.Field<Panel>(Form, "pHeader").Visible)
            Ui.Field<ToolStripMenuItem>(Form, "tsmiConnect").PerformClick();
        Ui.Field<TextBox>(Form, "tbLogin").Text = login;
        Ui.Field<TextBox>(Form, "tbPass").Text = password;
        Ui.Field<Button>(Form, "bConnect").PerformClick();
    }

    public void Dispose()
    {
        Form.Close();
        // Pumping once lets the closing handlers run before the next test starts.
        Application.DoEvents();
    }
}
