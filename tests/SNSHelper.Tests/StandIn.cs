using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using Kaixin001Server;
using SNSHelper.Common;
using SNSHelper.Kaixin001;
using SNSHelper.Setting.Entity;
using SNSHelper.Setting.Provider;

namespace SNSHelper.Tests
{
    /// <summary>
    /// Starts the stand-in site in this process on a free port with the sample world (changed by
    /// the test if it likes) and points the library's proxy setting at it.
    /// </summary>
    sealed class StandIn : IDisposable
    {
        public readonly World World;
        public readonly GlobalSetting Setting = new GlobalSetting();
        private readonly StandInServer server;

        public StandIn(Action<World> change = null)
        {
            World = new World(File.ReadAllText(SettingFiles.PathOf("world.xml")));
            change?.Invoke(World);
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new StandInServer(World, port);
            server.Start();

            Setting.NetworkDelay = 0;
            Setting.MaxTry = 1;
            Setting.IsUsingProxy = true;
            Setting.ProxyServer = "127.0.0.1";
            Setting.ProxyPort = port;
            AppSettingProvider.AppSetting = new SNSAppSetting { GlobalSetting = Setting };
            HttpHelper.DicHasF5.Clear();
        }

        public XmlElement Account(string uid)
        {
            return World.AccountByUid(uid);
        }

        public XmlElement Game(string uid, string name)
        {
            return World.Game(Account(uid), name);
        }

        public Utility LoggedIn(string uid)
        {
            XmlElement account = Account(uid);
            Utility utility = GlobalAppHelper.GetUtility(account.GetAttribute("email"), account.GetAttribute("password"));
            if (!utility.Login())
                throw new InvalidOperationException("login failed for " + uid);
            return utility;
        }

        public void Dispose()
        {
            server.Stop();
        }
    }
}
