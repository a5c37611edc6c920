/*
 * Answers the SSH library's callbacks while a session connects. A promptYesNo question is shown to
 * the user as a Yes/No message box, and the answer is returned. Password and passphrase prompts
 * return true without asking.
 */
using System;
using System.Windows.Forms;

using Tamir.SharpSsh.jsch;


namespace MTunnel
{
    public class TunnelUserInfo : UserInfo
    {
        /// <summary>
        /// Never assigned in this class, so getPassword returns null.
        /// </summary>
        private string passwd;

        public string getPassword()
        {
            return passwd;
        }

        public bool promptYesNo(String str)
        {
            //klucz serwera nieznany lub zmieniony: decyduje użytkownik
            return MessageBox.Show(str, "Łączenie z draterel.example", MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) == DialogResult.Yes;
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
