/*
 * Card brands numbered 1 to 4, with Outros at 99; 0 has no name.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoBandeira
    {
        Visa = 1,
        Mastercard,
        AmericanExpress,
        Sorocred,
        Outros = 99
    }
}
