/*
 * Read-only fields shared by collaborator records, including a commission value and the base it is
 * calculated on.
 */
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces
{
    public interface IColaboradorBase
    {
        string Acerto { get; }
        string Regiao { get; }
        double Comissao { get; }
        TipoBaseCalculoComissao BaseCalculoComissao { get; }
    }
}
