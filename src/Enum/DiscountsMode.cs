/*
 * Discount mode passed to GetPayments; its only member Default equals 1.
 */
namespace Clients.IikoCard.Pos.Enum
{
    public enum DiscountsMode
    {
        Default = 1
    }
}
