/*
 * Price modification kinds with implicit values 0 to 4 in declaration order.
 */
namespace Clients.IikoCard.Pos.Enum
{
    public enum PriceModificationType
    {
        FixedPrice,
        PriceIndividualPositionIsFixed,
        DiscountForCheapestDish,
        DiscountForTheMostExpensiveCombo,
        DiscountForAllDishes
    }
}
