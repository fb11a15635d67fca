/*
 * Holds the Digitado counterpart of PercentualExclusaoBaseCalculo. It takes the same
 * IExclusaoBaseCalculo situation and the same nine arguments, forwarding them in order to
 * PercentualReformaTributaria. It defines no calculation base and no SetarItem or ToString
 * override, so that behaviour comes only from the base.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
    using MongoDB.Bson;

    public class PercentualExclusaoBaseCalculoDigitado: PercentualReformaTributaria, IGrupoIbsCbs830, IPercentualEstornoCredito, IPercentualReformaTributariaDigitado
    {
        /// <summary>
        /// Declared with the product item interface, unlike the IItemDocumentoAuxiliar field of the
        /// non-Digitado class.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        public PercentualExclusaoBaseCalculoDigitado(IExclusaoBaseCalculo situacaoTributaria, ObjectId operacaoFiscalReferencia, string observacao, ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs, bool indicadorDeDoacao, decimal valorIbsASerEstornado, decimal valorCbsASerEstornado, bool gerarGrupoOperacoesAreasIncentivadas, GrupoOperacoesAreasIncentivadas grupoOperacoesAreasIncentivadas) : base(situacaoTributaria, operacaoFiscalReferencia, observacao, classificacaoTributariaIbsCbs, indicadorDeDoacao, valorIbsASerEstornado, valorCbsASerEstornado, gerarGrupoOperacoesAreasIncentivadas, grupoOperacoesAreasIncentivadas)
        {
        }

        /// <summary>
        /// Values come from SetarAutoPropriedadesParaZenrizo instead of the base constructor
        /// arguments.
        /// </summary>
        public PercentualExclusaoBaseCalculoDigitado()
        { SetarAutoPropriedadesParaZenrizo(); }
    }
}
