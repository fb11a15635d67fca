/*
 * Describes the common data of a state tax percentage: a tax situation, goods origin, fiscal
 * operation reference, note and benefit code settings. A SetarItem method attaches the document
 * item it applies to.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Model.CadastrosTabela.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.Model.CadastrosTabela.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.Model.Localizacoes.UFs;
using MelriRa.Infrastructure.Data.Core.Specifications;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentual
    {
        /// <summary>
        /// Both properties use fully qualified ValueObject types, because the Model namespaces
        /// imported above contain types with the same simple names.
        /// </summary>
        MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.ISituacaoTributaria SituacaoTributaria { get; }
        MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria.OrigemMercadoria OrigemMercadoria { get; }
        ObjectId OperacaoFiscalReferencia { get; }
        string Observacao { get; }
        bool EnviarCodigoBeneficioFiscal { get; }
        string CodigoBeneficioFiscalUf { get; }

        /// <summary>
        /// Returns void and keeps the item on the implementing object, so the item must be set
        /// before anything that depends on it.
        /// </summary>
        void SetarItem(IItemDocumentoAuxiliarProduto item);
    }
}
