/*
 * Abstract base for the Referenciada types; only subclasses can construct it.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Referenciadas
{
    public abstract class Referenciada
    {
        protected Referenciada()
        {
        }
    }
}
