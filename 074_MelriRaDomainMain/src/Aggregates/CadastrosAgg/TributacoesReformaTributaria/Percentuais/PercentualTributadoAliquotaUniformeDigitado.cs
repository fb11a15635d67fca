/*
 * Represents the group-010 case, taxed at a typed-in uniform rate, and adds no members beyond a
 * product item field. Its full constructor passes the situation, reference operation, note,
 * classification, donation flag, IBS and CBS reversal amounts, incentivized-areas flag and group
 * unchanged to PercentualReformaTributaria, which receives all of that state.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Data.Core.Repository;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualTributadoAliquotaUniformeDigitado : PercentualReformaTributaria, IGrupoIbsCbs010
    {
        #region Variáveis de Instância

        protected IItemDocumentoAuxiliarProduto Item;

        #endregion

        #region Construtores

        public PercentualTributadoAliquotaUniformeDigitado(ITributadoAliquotaUniforme situacaoTributaria, ObjectId operacaoFiscalReferencia, string observacao, ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs, bool indicadorDeDoacao, decimal valorIbsASerEstornado
            , decimal valorCbsASerEstornado, bool gerarGrupoOperacoesAreasIncentivadas, GrupoOperacoesAreasIncentivadas grupoOperacoesAreasIncentivadas)
            : base(situacaoTributaria, operacaoFiscalReferencia, observacao, classificacaoTributariaIbsCbs, indicadorDeDoacao, valorIbsASerEstornado, valorCbsASerEstornado, gerarGrupoOperacoesAreasIncentivadas, grupoOperacoesAreasIncentivadas)
        {

        }

        /// <summary>
        /// Builds an instance with no arguments, leaving every inherited value at whatever the base
        /// parameterless constructor sets.
        /// </summary>
        public PercentualTributadoAliquotaUniformeDigitado()
        { }

        #endregion
    }
}
