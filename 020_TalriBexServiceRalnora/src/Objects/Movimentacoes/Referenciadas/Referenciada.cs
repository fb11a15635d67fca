/*
 * Empty abstract base shared by referenced-document kinds such as ChaveDeAcessoReferenciada.
 */
namespace TalriBex.ServiceRalnora.Objects.Movimentacoes.Referenciadas
{
    public abstract class Referenciada
    {
    }
}
