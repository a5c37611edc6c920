// Zamiennik klasy Session z SharpSSH (Tamir.SharpSsh): sesję SSH i przekierowanie portów prowadzi SSH.NET.
using System;
using System.Linq;

using Renci.SshNet;
using Renci.SshNet.Common;


namespace Tamir.SharpSsh.jsch
{
    public class Session
    {
        string _user;
        string _host;
        int _port;
        string _password;
        UserInfo _user_info;
        SshClient _client;

        internal Session(string user, string host, int port)
        {
            _user = user;
            _host = host;
            _port = port;
        }

        public void setHost(string host)
        {
            _host = host;
        }

        public void setPassword(string password)
        {
            _password = password;
        }

        public void setUserInfo(UserInfo user_info)
        {
            _user_info = user_info;
        }

        /// <summary>
        /// Logowanie hasłem; po odrzuconym haśle pyta UserInfo o kolejne, bez niego "Auth cancel"
        /// </summary>
        public void connect()
        {
            string password = _password;
            while (true)
            {
                if (password == null && (_user_info == null
                    || !_user_info.promptPassword("Password for " + _user + "@" + _host)
                    || (password = _user_info.getPassword()) == null))
                {
                    throw new Exception("Auth cancel");
                }
                SshClient client = new SshClient(_host, _port, _user, password);
                client.HostKeyReceived += (sender, e) => e.CanTrust = _user_info != null
                    && _user_info.promptYesNo("The authenticity of host '" + _host + "' can't be established.\n"
                        + e.HostKeyName + " key fingerprint is " + BitConverter.ToString(e.FingerPrint).Replace('-', ':')
                        + ".\nAre you sure you want to continue connecting?");
                try
                {
                    client.Connect();
                    _client = client;
                    return;
                }
                catch (SshAuthenticationException)
                {
                    client.Dispose();
                    password = null;
                }
                catch
                {
                    client.Dispose();
                    throw;
                }
            }
        }

        public bool isConnected()
        {
            return _client != null && _client.IsConnected;
        }

        /// <summary>
        /// Port rport na serwerze prowadzi do host:lport widzianego z tej maszyny
        /// </summary>
        public void setPortForwardingR(int rport, string host, int lport)
        {
            ForwardedPortRemote forwarded = new ForwardedPortRemote((uint)rport, host, (uint)lport);
            _client.AddForwardedPort(forwarded);
            try
            {
                forwarded.Start();
            }
            catch (Exception ex)
            {
                _client.RemoveForwardedPort(forwarded);
                throw new Exception("remote port forwarding failed for listen port " + rport, ex);
            }
        }

        public void delPortForwardingR(int rport)
        {
            try
            {
                foreach (ForwardedPortRemote forwarded in _client.ForwardedPorts.OfType<ForwardedPortRemote>()
                    .Where(p => p.BoundPort == rport).ToList())
                {
                    _client.RemoveForwardedPort(forwarded);
                }
            }
            catch
            {
                // jak w SharpSSH: brak sesji lub zerwane połączenie nie są błędem
            }
        }

        public void disconnect()
        {
            if (_client != null)
            {
                _client.Dispose();
                _client = null;
            }
        }
    }
}
