// Zamiennik interfejsu UserInfo z SharpSSH (Tamir.SharpSsh), oparty o SSH.NET.
namespace Tamir.SharpSsh.jsch
{
    /// <summary>
    /// Pytania sesji do użytkownika: nieznany klucz serwera i kolejne hasło
    /// </summary>
    public interface UserInfo
    {
        bool promptYesNo(string message);
        bool promptPassword(string message);
        string getPassword();
    }
}
