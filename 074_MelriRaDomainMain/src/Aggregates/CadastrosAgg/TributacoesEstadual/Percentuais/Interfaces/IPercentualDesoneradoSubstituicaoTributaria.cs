/*
 * Describes ICMS relief data for substitution: a reason, the relieved value and an ICMS rate.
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
    public interface IPercentualDesoneradoSubstituicaoTributaria
    {
        MotivoDesoneracaoICMS MotivoDesoneracaoIcmsSt { get; }
        decimal ValorICMSDesoneradoSt { get; }
        /// <summary>
        /// Has the same name and type as PercentualIcms in IPercentualDesonerado. A class
        /// implementing both interfaces satisfies both with one property unless it uses explicit
        /// interface implementation.
        /// </summary>
        decimal PercentualIcms { get; }
    }
}
