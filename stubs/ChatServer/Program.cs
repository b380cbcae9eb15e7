// Stand-in for the chat server, which is another product and not part of this source: a small working
// replacement that the client reaches over WCF (BasicHttpBinding, contract IChatService). It checks passwords,
// keeps records in memory, stamps them with its own UTC time and a new UID, and answers news from news.txt.
// Its address, accounts and rooms are read from ChatServer.txt beside it, or from the file named on the command line.
using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using MIROVIA.Chat.Service.Contracts;

namespace ChatServer
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var service = new ChatService(args.Length > 0 ? args[0] : Path.Combine(folder, "ChatServer.txt"),
                                          Path.Combine(folder, "news.txt"));
            using (var host = new ServiceHost(service, new Uri(service.Address)))
            {
                host.AddServiceEndpoint(typeof(IChatService), new BasicHttpBinding(), "");
                host.Open();
                Console.WriteLine("Chat server listens on {0}", service.Address);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
