/*
 * Models an exclusion-of-base reform-tax percentual that takes an IExclusaoBaseCalculo situation,
 * passes all nine constructor arguments unchanged to PercentualReformaTributaria, and works out a
 * calculation base from a document item. The item arrives through SetarItem, which gives it to the
 * base and keeps a local reference. ValorBaseCalculo reads that reference each time it is
 * accessed, so it reflects the item set most recently.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Services.MovimentacoesSer;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
    using MongoDB.Bson;

    public class PercentualExclusaoBaseCalculo: PercentualReformaTributaria, IGrupoIbsCbs830, IPercentualEstornoCredito, IPercentualReformaTributariaDigitado
    {
        /// <summary>
        /// Stays null until SetarItem runs, and ValorBaseCalculo reads it on every access.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;

        public PercentualExclusaoBaseCalculo(IExclusaoBaseCalculo situacaoTributaria, ObjectId operacaoFiscalReferencia, string observacao, ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs, bool indicadorDeDoacao, decimal valorIbsASerEstornado, decimal valorCbsASerEstornado, bool gerarGrupoOperacoesAreasIncentivadas, GrupoOperacoesAreasIncentivadas grupoOperacoesAreasIncentivadas) : base(situacaoTributaria, operacaoFiscalReferencia, observacao, classificacaoTributariaIbsCbs, indicadorDeDoacao, valorIbsASerEstornado, valorCbsASerEstornado, gerarGrupoOperacoesAreasIncentivadas, grupoOperacoesAreasIncentivadas)
        {
        }

        /// <summary>
        /// Recomputed on each read. With no item set it passes 0, and with an item value of 250 it
        /// calls CalcularBaseCalculoImposto(250, 100).
        /// </summary>
        public virtual decimal ValorBaseCalculo => CalculoService.CalcularBaseCalculoImposto(Item?.ValorParaCalculoBaseImpostoReformaTributaria ?? 0, this.PercentualBaseCalculo);

        /// <summary>
        /// Virtual, so a subclass can change the percentage that ValorBaseCalculo hands to
        /// CalculoService.
        /// </summary>
        public virtual decimal PercentualBaseCalculo => 100;

        public override string ToString()
        {
            return string.Format("{0}", base.ToString());
        }

        /// <summary>
        /// The base receives the item first, and then the local field is set so ValorBaseCalculo
        /// stops falling back to 0.
        /// </summary>
        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            base.SetarItem(item);
            this.Item = item;
        }

        public PercentualExclusaoBaseCalculo()
        { SetarAutoPropriedadesParaZenrizo(); }
    }
}
