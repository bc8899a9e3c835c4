/*
 * Supplies the access token that IikoPosAuthenticator adds to each request.
 */
namespace Clients.IikoCard.Pos.Interfaces
{
    /// <summary>
    /// IAuthClient
    /// </summary>
    public interface IAuthClient
    {
        string GetToken();
    }
}
