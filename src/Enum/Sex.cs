/*
 * Sex codes where Indefined is 0, the default value of this enum.
 */
namespace Clients.IikoCard.Pos.Enum
{
    public enum Sex
    {
        Indefined = 0, Male = 1, Female = 2
    }
}
