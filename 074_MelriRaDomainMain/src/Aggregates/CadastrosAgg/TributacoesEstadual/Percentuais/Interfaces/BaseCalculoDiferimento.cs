/*
 * Single-property interface exposing a TipoBaseCalculoDiferimento value for types that implement
 * it.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface BaseCalculoDiferimento
    {
        TipoBaseCalculoDiferimento TipoBaseCalculoDiferimento { get; }
    }
}
