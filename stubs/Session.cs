// Zamiennik klasy Session z SharpSSH (Tamir.SharpSsh): sesję SSH i przekierowanie portów prowadzi SSH.NET.
using System;
using System.Linq;

using Renci.SshNet;
using Renci.SshNet.Common;


namespace Tamir.SharpSsh.jsch
{
    public class Session
    {
        JSch _jsch;
        string _user;
        string _host;
        int _port;
        string _password;
        UserInfo _user_info;
        SshClient _client;

        internal Session(JSch jsch, string user, string host, int port)
        {
            _jsch = jsch;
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
                    // Unlike SharpSSH, which reports a cancelled login as JSchException, this stub
                    // throws a plain Exception. It also tries only password login, where SharpSSH
                    // can use other methods as well, such as public keys.
                    throw new Exception("Auth cancel");
                }
                SshClient client = new SshClient(_host, _port, _user, password);
                client.HostKeyReceived += (sender, e) => CheckHostKey(e);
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

        /// <summary>
        /// Znany klucz przechodzi; nieznany lub zmieniony przechodzi tylko po "tak" z UserInfo i jest zapamiętany
        /// </summary>
        void CheckHostKey(HostKeyEventArgs e)
        {
            string host = _host + ":" + _port;
            string fingerprint = e.HostKeyName + " " + BitConverter.ToString(e.FingerPrint).Replace('-', ':');
            string known;
            _jsch._host_keys.TryGetValue(host, out known);
            e.CanTrust = fingerprint == known || _user_info != null && _user_info.promptYesNo(known == null
                ? "The authenticity of host '" + host + "' can't be established.\n" + fingerprint
                    + "\nAre you sure you want to continue connecting?"
                : "WARNING: the host key of '" + host + "' has changed, someone may be eavesdropping.\n" + fingerprint
                    + "\nDo you want to replace the old key with the new one?");
            if (e.CanTrust)
            {
                _jsch._host_keys[host] = fingerprint;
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
                // SharpSSH throws JSchException with this message, while this stub wraps the cause
                // in a plain Exception.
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
