/*
 * Models a specific-regime declaration percentual in the IGrupoIbsCbs820 group that takes an
 * ITributacaoRegimeEspecifico situation and forwards all constructor arguments to
 * PercentualReformaTributaria. Like the exclusion-of-base class, it keeps the item given to
 * SetarItem and derives ValorBaseCalculo from it on each read, at a percentage of 100.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Services.MovimentacoesSer;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
    using MongoDB.Bson;

    public class PercentualTributadoDeclaracaoRegimeEspecifico: PercentualReformaTributaria, IGrupoIbsCbs820, IPercentualEstornoCredito, IPercentualReformaTributariaDigitado
    {
        /// <summary>
        /// Null until SetarItem is called, and ValorBaseCalculo reads it lazily.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;

        public PercentualTributadoDeclaracaoRegimeEspecifico(ITributacaoRegimeEspecifico situacaoTributaria, ObjectId operacaoFiscalReferencia, string observacao, ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs, bool indicadorDeDoacao, decimal valorIbsASerEstornado, decimal valorCbsASerEstornado, bool gerarGrupoOperacoesAreasIncentivadas, GrupoOperacoesAreasIncentivadas grupoOperacoesAreasIncentivadas) : base(situacaoTributaria, operacaoFiscalReferencia, observacao, classificacaoTributariaIbsCbs, indicadorDeDoacao, valorIbsASerEstornado, valorCbsASerEstornado, gerarGrupoOperacoesAreasIncentivadas, grupoOperacoesAreasIncentivadas)
        {
        }

        /// <summary>
        /// With no item set the amount passed is 0. Otherwise it is the item's reform-tax base
        /// value, so an item of 80 gives CalcularBaseCalculoImposto(80, 100).
        /// </summary>
        public virtual decimal ValorBaseCalculo => CalculoService.CalcularBaseCalculoImposto(Item?.ValorParaCalculoBaseImpostoReformaTributaria ?? 0, this.PercentualBaseCalculo);

        /// <summary>
        /// Virtual, so a subclass can supply another percentage to the calculation.
        /// </summary>
        public virtual decimal PercentualBaseCalculo => 100;

        public override string ToString()
        {
            return string.Format("{0}", base.ToString());
        }

        /// <summary>
        /// The base is updated before the local field, and both hold the same item afterwards.
        /// </summary>
        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            base.SetarItem(item);
            this.Item = item;
        }

        public PercentualTributadoDeclaracaoRegimeEspecifico()
        { SetarAutoPropriedadesParaZenrizo(); }
    }
}
