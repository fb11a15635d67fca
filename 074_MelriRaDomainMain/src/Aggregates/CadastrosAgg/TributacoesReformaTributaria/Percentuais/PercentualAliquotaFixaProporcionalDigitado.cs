/*
 * Keeps a typed-in fixed proportional rate for the IBS/CBS reform and adds no data of its own
 * beyond the item field, leaving storage to PercentualReformaTributaria.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualAliquotaFixaProporcionalDigitado : PercentualReformaTributaria, IGrupoIbsCbs221, IPercentualReformaTributariaDigitado, IPercentualReformaTributaria, IPercentualEstornoCredito
    {
        protected IItemDocumentoAuxiliarProduto Item;
        /// <summary>
        /// Passes every argument to the base constructor unchanged and in the same order, so any
        /// checks on them happen there. The IAliquotaFixaProporcional parameter type narrows which
        /// tax situations can be given.
        /// </summary>
        public PercentualAliquotaFixaProporcionalDigitado(IAliquotaFixaProporcional situacaoTributaria, ObjectId operacaoFiscalReferencia, string observacao, ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs, bool indicadorDeDoacao, decimal valorIbsASerEstornado, decimal valorCbsASerEstornado, bool gerarGrupoOperacoesAreasIncentivadas, GrupoOperacoesAreasIncentivadas grupoOperacoesAreasIncentivadas) 
            : base(situacaoTributaria, operacaoFiscalReferencia, observacao, classificacaoTributariaIbsCbs, indicadorDeDoacao, valorIbsASerEstornado, valorCbsASerEstornado, gerarGrupoOperacoesAreasIncentivadas, grupoOperacoesAreasIncentivadas)
        {
        }

        /// <summary>
        /// Leaves all state to the base parameterless constructor.
        /// </summary>
        public PercentualAliquotaFixaProporcionalDigitado()
        {
            
        }
    }
}
