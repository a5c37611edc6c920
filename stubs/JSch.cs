// Zamiennik klasy JSch z SharpSSH (Tamir.SharpSsh), oparty o SSH.NET.
namespace Tamir.SharpSsh.jsch
{
    public class JSch
    {
        public Session getSession(string user, string host, int port)
        {
            return new Session(user, host, port);
        }
    }
}
