// Zamiennik klasy JSch z SharpSSH (Tamir.SharpSsh), oparty o SSH.NET.
using System.Collections.Generic;


namespace Tamir.SharpSsh.jsch
{
    public class JSch
    {
        //klucze serwerów przyjęte przez użytkownika, "host:port" -> odcisk; jak w SharpSSH bez pliku known_hosts
        internal Dictionary<string, string> _host_keys = new Dictionary<string, string>();

        public Session getSession(string user, string host, int port)
        {
            return new Session(this, user, host, port);
        }
    }
}
