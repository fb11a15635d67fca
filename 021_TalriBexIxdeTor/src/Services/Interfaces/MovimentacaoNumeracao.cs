/*
 * Declares an empty class with no members, so its instances carry no data or behaviour.
 */
namespace TalriBex.IxdeTor.Services.Interfaces
{
    public class MovimentacaoNumeracao
    {

    }
}
