/*
 * Single-property interface exposing a TipoBaseCalculoFcpSt value for types that implement it.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface BaseCalculoFcpSt
    {
        TipoBaseCalculoFcpSt TipoBaseCalculoFcpSt { get; }
    }
}
