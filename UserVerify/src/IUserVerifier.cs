/*
 * Contract for checking a login and reading the resulting permission level.
 */
namespace UserVerify
{
    public interface IUserVerifier
    {
        bool IsUserValid(string username, string password);
        int GetAuthorLevel();
        bool CanEdit();
    }
}
