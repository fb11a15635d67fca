/*
 * Holds the Digitado counterpart of PercentualTributadoDeclaracaoRegimeEspecifico in the
 * IGrupoIbsCbs820 group. It accepts the same ITributacaoRegimeEspecifico situation and nine
 * arguments and forwards them unchanged to PercentualReformaTributaria. It defines no calculation
 * base or SetarItem override.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
    using MongoDB.Bson;

    public class PercentualTributadoDeclaracaoRegimeEspecificoDigitado: PercentualReformaTributaria, IGrupoIbsCbs820, IPercentualEstornoCredito, IPercentualReformaTributariaDigitado
    {
        /// <summary>
        /// Uses the product item interface, while the non-Digitado class stores an
        /// IItemDocumentoAuxiliar.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        public PercentualTributadoDeclaracaoRegimeEspecificoDigitado(ITributacaoRegimeEspecifico situacaoTributaria, ObjectId operacaoFiscalReferencia, string observacao, ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs, bool indicadorDeDoacao, decimal valorIbsASerEstornado, decimal valorCbsASerEstornado, bool gerarGrupoOperacoesAreasIncentivadas, GrupoOperacoesAreasIncentivadas grupoOperacoesAreasIncentivadas) : base(situacaoTributaria, operacaoFiscalReferencia, observacao, classificacaoTributariaIbsCbs, indicadorDeDoacao, valorIbsASerEstornado, valorCbsASerEstornado, gerarGrupoOperacoesAreasIncentivadas, grupoOperacoesAreasIncentivadas)
        {
        }

        /// <summary>
        /// Property values come from SetarAutoPropriedadesParaZenrizo instead of the base
        /// constructor arguments.
        /// </summary>
        public PercentualTributadoDeclaracaoRegimeEspecificoDigitado()
        { SetarAutoPropriedadesParaZenrizo(); }
    }
}
