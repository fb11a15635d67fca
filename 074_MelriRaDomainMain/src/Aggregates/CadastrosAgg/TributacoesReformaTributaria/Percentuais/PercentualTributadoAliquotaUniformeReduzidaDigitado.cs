/*
 * Represents the Digitado percentual for a uniform reduced-rate situation in the IGrupoIbsCbs011
 * group. The parameterised constructor forwards its nine arguments unchanged to
 * PercentualReformaTributaria, and the class adds no calculation of its own beyond the base
 * behaviour.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
    using MongoDB.Bson;

    public class PercentualTributadoAliquotaUniformeReduzidaDigitado: PercentualReformaTributaria, IGrupoIbsCbs011, IPercentualEstornoCredito, IPercentualReformaTributariaDigitado
    {
        /// <summary>
        /// Declared with the product item interface, the same type as the other Digitado classes.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        /// <summary>
        /// Only an ITributadoAliquotaUniformeReduzida situation is accepted, so the compiler
        /// rejects any other situation kind. Every argument reaches the base in the order received.
        /// </summary>
        public PercentualTributadoAliquotaUniformeReduzidaDigitado(ITributadoAliquotaUniformeReduzida situacaoTributaria, ObjectId operacaoFiscalReferencia, string observacao, ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs, bool indicadorDeDoacao, decimal valorIbsASerEstornado, decimal valorCbsASerEstornado, bool gerarGrupoOperacoesAreasIncentivadas, GrupoOperacoesAreasIncentivadas grupoOperacoesAreasIncentivadas) : base(situacaoTributaria, operacaoFiscalReferencia, observacao, classificacaoTributariaIbsCbs, indicadorDeDoacao, valorIbsASerEstornado, valorCbsASerEstornado, gerarGrupoOperacoesAreasIncentivadas, grupoOperacoesAreasIncentivadas)
        {
        }

        /// <summary>
        /// Parameterless constructor that leaves property setup to
        /// SetarAutoPropriedadesParaZenrizo.
        /// </summary>
        public PercentualTributadoAliquotaUniformeReduzidaDigitado()
        { SetarAutoPropriedadesParaZenrizo(); }
    }
}
