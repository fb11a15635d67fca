/*
 * A PercentualReformaTributaria variant that implements IGrupoIbsCbs400 and
 * IPercentualEstornoCredito and adds no properties of its own. Its state lives in the base class.
 * Besides an empty constructor, it has one that passes all nine arguments to the base constructor.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MongoDB.Bson;
using static MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualIsencaoDigitado : PercentualReformaTributaria, IGrupoIbsCbs400, IPercentualEstornoCredito
    {
        protected IItemDocumentoAuxiliarProduto Item;

        #region Constructors

        /// <summary>
        /// Passes every argument to the base in the same order, without checking or changing it.
        /// Any validation or defaulting therefore happens in PercentualReformaTributaria.
        /// </summary>
        public PercentualIsencaoDigitado(IIsencao situacaoTributaria, ObjectId operacaoFiscalReferencia, string observacao,
                          ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs, bool indicadorDeDoacao, decimal valorIbsASerEstornado,
                          decimal valorCbsASerEstornado, bool gerarGrupoOperacoesAreasIncentivadas, GrupoOperacoesAreasIncentivadas grupoOperacoesAreasIncentivadas)
                : base(situacaoTributaria,
                operacaoFiscalReferencia, observacao, classificacaoTributariaIbsCbs, indicadorDeDoacao, valorIbsASerEstornado, valorCbsASerEstornado, gerarGrupoOperacoesAreasIncentivadas, grupoOperacoesAreasIncentivadas)
        {
        }
        /// <summary>
        /// Leaves the base state as the base parameterless constructor sets it.
        /// </summary>
        public PercentualIsencaoDigitado()
        {
        }
        #endregion

    }
}
