/*
 * Describes ICMS relief data: a reason, the relieved value, an ICMS rate, an integer indicator and
 * a TipoBaseCalculoDesonerado.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.CadastrosTabela.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.Model.CadastrosTabela.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.Model.Localizacoes.UFs;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
using MelriRa.Infrastructure.Data.Core.Specifications;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualDesonerado
    {
        MotivoDesoneracaoICMS MotivoDesoneracaoIcms { get; }
        decimal ValorICMSDesonerado { get; }
        decimal PercentualIcms { get; }
        /// <summary>
        /// Exposed as a plain int, not an enum, so valid values are not enforced by the type.
        /// </summary>
        int IndicadorDesoneracao { get; }
        /// <summary>
        /// The TipoBaseCalculoDesonerado enum selects the calculation base to use for the relief.
        /// </summary>
        TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { get; }
    }
}
