/*
 * Describes a unit of measure by its description, its Sigla and whether it counts hours.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico
{
    public interface IUnidadeMedida
    {
        string Descricao { get; }
        string Sigla { get; }
        Boolean IsHora { get; }
    }
}
