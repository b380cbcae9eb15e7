using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using LanteRex;
using LanteRex.States;
using MIROVIA.Chat.Service.Contracts;
using Xunit;

public class ClientTests
{
    /// <summary>
    /// Single throws unless exactly one room has the name, so a duplicated or missing room fails
    /// the test here.
    /// </summary>
    private static GTAChatRoom Room(List<GTAChatRoom> rooms, string name)
    {
        return rooms.Single(r => r.RoomName == name);
    }

    [Fact]
    public void ConnectOpensTheServerRoomsAndDisconnectClosesThem()
    {
        using (var server = new ServerHost())
        {
            var client = server.Client("alice", "alice1");
            var states = new List<bool>();
            var removed = new List<GTAChatRoom>();
            client.ConnectionStateChanged += states.Add;
            client.RoomRemoved += removed.Add;

            // The names and their order come from the room lines that ServerHost writes into the
            // server file.
            var rooms = ServerHost.Connect(client);
            Assert.True(client.Connected);
            Assert.Equal(new[] { "Общая", "Трейдеры" }, rooms.Select(r => r.RoomName));

            client.SafeDisconnect();
            Assert.False(client.Connected);
            Assert.Equal(rooms, removed);
            Assert.Equal(new[] { true, false }, states);
            // A second disconnect on a client that is already closed must not throw.
            client.SafeDisconnect();
        }
    }

    [Fact]
    public void AWrongPasswordIsRefusedWithTheServersReason()
    {
        using (var server = new ServerHost())
        {
            // The server's refusal arrives as a typed fault whose detail carries the server's own
            // message, and the Disconnected state shows that message as its tooltip.
            var error = Assert.Throws<FaultException<LogonFault>>(() => server.Client("alice", "wrong").Connect());
            Assert.Equal("Неверный пароль", error.Detail.Message);
            Assert.Equal("Неверный пароль", new Disconnected(error).ToolTipText);
            // For an unknown login, the message names the login.
            Assert.Contains("nobody", Assert.Throws<FaultException<LogonFault>>(() => server.Client("nobody", "x").Connect()).Detail.Message);
        }
    }

    [Fact]
    public void MessagesReachEveryClientAndARemovalLeavesThemAll()
    {
        using (var server = new ServerHost())
        {
            var alice = server.Client("alice", "alice1");
            var bob = server.Client("bob", "bob1");
            var aliceRoom = Room(ServerHost.Connect(alice), "Общая");
            var bobRoom = Room(ServerHost.Connect(bob), "Общая");
            var removed = new List<GTAChatRecord>();
            bobRoom.RecordRemoved += (room, record) => removed.Add(record);

            var before = DateTime.UtcNow;
            aliceRoom.SendFormatedMsg("hello bob");
            // The sender's room also gets the record back from the server, so both counts reach
            // one.
            Ui.Until(() => bobRoom.Records.Count == 1 && aliceRoom.Records.Count == 1);
            var received = bobRoom.SortedRecords.Single();
            Assert.Equal("alice", received.From);
            Assert.Equal("hello bob", received.Text);
            // The time is the server's UTC stamp; a second either way covers clock steps and the
            // round trip.
            Assert.Equal(DateTimeKind.Utc, received.Time.Kind);
            Assert.InRange(received.Time, before.AddSeconds(-1), DateTime.UtcNow.AddSeconds(1));

            // A removal is asked for by UID and reaches every connected client, the sender
            // included.
            aliceRoom.RequestRemoveMsg(received.UID);
            Ui.Until(() => bobRoom.Records.Count == 0 && aliceRoom.Records.Count == 0);
            Assert.Equal(received.Id, removed.Single().Id);
            alice.SafeDisconnect();
            bob.SafeDisconnect();
        }
    }

    [Fact]
    public void ConnectShowsRecentRecordsAndHistoryBringsTheOlderOnesOnce()
    {
        using (var server = new ServerHost())
        {
            var writer = server.Client("alice", "alice1");
            var room = Room(ServerHost.Connect(writer), "Трейдеры");
            // 25 records are written. A new connection brings only the latest 20 (m5 to m24),
            // which leaves 5 older ones for history.
            for (var i = 0; i < 25; i++)
                room.SendFormatedMsg("m" + i);
            writer.SafeDisconnect();

            var reader = server.Client("bob", "bob1");
            var readerRoom = Room(ServerHost.Connect(reader), "Трейдеры");
            Assert.Equal(Enumerable.Range(5, 20).Select(i => "m" + i), readerRoom.SortedRecords.Select(r => r.Text));

            var added = new List<GTAChatRecord>();
            readerRoom.RecordsAdded += (r, records) => added.AddRange(records);
            var oldest = readerRoom.SortedRecords.Min;
            // Asking from the day before the oldest shown record up to its time brings m0 to m4.
            // The oldest record is not added again, so the count ends at 25.
            readerRoom.Synchronize(oldest.Time.Date.AddDays(-1), oldest.Time, 1000);
            Assert.Equal(Enumerable.Range(0, 5).Select(i => "m" + i), added.Select(r => r.Text));
            Assert.Equal(25, readerRoom.SortedRecords.Count);
            reader.SafeDisconnect();
        }
    }

    [Fact]
    public void SortedRecordsKeepsRecordsOfTheSameTimeAndIsACopy()
    {
        var room = new GTAChatRoom(Ui.NewClient(), "room");
        var time = DateTime.UtcNow;
        var later = new GTAChatRecord { Id = 3, UID = Guid.NewGuid(), Time = time.AddSeconds(1) };
        // Ids 2 and 1 share a time. Both are kept and come out ordered by Id within that time.
        room.Add(new[] { later, new GTAChatRecord { Id = 2, UID = Guid.NewGuid(), Time = time }, new GTAChatRecord { Id = 1, UID = Guid.NewGuid(), Time = time } });
        // Adding a record that is already held changes nothing.
        room.Add(new[] { later });

        var sorted = room.SortedRecords;
        Assert.Equal(new long[] { 1, 2, 3 }, sorted.Select(r => r.Id));
        // Removing while iterating works because SortedRecords gives a copy; iterating a live set
        // would throw once the collection changed.
        foreach (var record in sorted)
            room.Remove(record.UID);
        Assert.Empty(room.SortedRecords);
        Assert.Empty(room.Records);
    }

    [Fact]
    public void BackupServersAreTriedInTurnAndAllFailuresAreReported()
    {
        using (var server = new ServerHost())
        {
            var client = server.Client("alice", "alice1");
            // The test relies on nothing listening on ports 1 and 2 of localhost, so these
            // addresses fail to connect.
            var dead = "http://localhost:1/Chat";
            client.CurrentAddress = dead;
            client.BackupServers = new[] { "http://localhost:2/Chat", server.Address };
            // The current address is tried first, then each backup in order. The first one that
            // connects becomes the current address.
            client.ConnectAllAvaliable();
            Assert.True(client.Connected);
            Assert.Equal(server.Address, client.CurrentAddress);
            client.SafeDisconnect();

            client.CurrentAddress = dead;
            client.BackupServers = new[] { "http://localhost:2/Chat" };
            // Every address that failed adds one inner exception, here the current address and its
            // backup. The current address is left as it was.
            var error = Assert.Throws<AggregateException>(() => client.ConnectAllAvaliable());
            Assert.Equal(2, error.InnerExceptions.Count);
            Assert.Equal(dead, client.CurrentAddress);
            Assert.False(client.Connected);
        }
    }

    [Fact]
    public void PingFailsOnceTheServerIsGone()
    {
        using (var server = new ServerHost())
        {
            var client = server.Client("alice", "alice1");
            client.Connect();
            client.CurrentCommunicator.Ping();
            server.Stop();
            // Stop aborts the host, so the next call fails with some CommunicationException
            // subtype, which ThrowsAny accepts.
            Assert.ThrowsAny<CommunicationException>(() => client.CurrentCommunicator.Ping());
            client.SafeDisconnect();
        }
    }

    [Fact]
    public void NewsOfATickerComeFromTheServerAndAnUnknownTickerHasNone()
    {
        using (var server = new ServerHost())
        {
            var client = server.Client("alice", "alice1");
            client.Connect();
            var news = client.GetNews("ABC");
            Assert.Equal("ABC", news.Tiker);
            var headline = news.Headlines.Single();
            Assert.Equal("ABC raises its dividend", headline.Title);
            Assert.Equal("The board raised the dividend.", headline.FullText);
            // The news file gives the time without a zone, and the test expects it as UTC. The
            // headline may carry it in another kind, so it is compared after conversion.
            Assert.Equal(new DateTime(2026, 12, 9, 9, 30, 0, DateTimeKind.Utc), headline.Time.ToUniversalTime());
            // An unknown ticker gives an empty list, not null.
            Assert.Empty(client.GetNews("QQQ").Headlines);
            client.SafeDisconnect();
        }
    }
}
