/*
 * Search scope passed to GetWallets and GetBalance; its only member Default equals 1.
 */
namespace Clients.IikoCard.Pos.Enum
{
    public enum SearchScopeMode
    {
        Default = 1
    }
}
