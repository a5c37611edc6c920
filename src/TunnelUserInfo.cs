using System;

using Tamir.SharpSsh.jsch;


namespace MTunnel
{
    public class TunnelUserInfo : UserInfo
    {
        private string passwd;

        public string getPassword()
        {
            return passwd;
        }

        public bool promptYesNo(String str)
        {
            return true;
        }

        public string getPassphrase()
        {
            return null;
        }

        public bool promptPassphrase(String message)
        {
            return true;
        }

        public bool promptPassword(String message)
        {
            return true;
        }

        public void showMessage(String message)
        {

        }

    }
}
