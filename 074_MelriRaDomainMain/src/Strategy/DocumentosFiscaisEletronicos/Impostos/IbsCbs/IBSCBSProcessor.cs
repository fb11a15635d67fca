/*
 * Assembles an item's IBS/CBS tax group from a set of strategies. AdicionarEstrategias creates
 * eight strategies, some over the whole item and some over its reform tax rate record, and passes
 * each Instanciar result to Adicionar. A strategy that does not apply hands Adicionar null.
 * ObterResultado then builds the group facade from the rate record's tax situation, classification
 * and donation indicator, and fills each subgroup from the matching strategy in Lista.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System.Runtime.CompilerServices;
using System.Linq;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IbsCbs
{
    public class IBSCBSProcessor : Processor<IItemDocumentoAuxiliar, IIBSCBSFacade, IDocumentoFiscalCoreFacade>
    {
        /// <summary>
        /// Set in the constructor after the base constructor has run. ObterResultado uses it both
        /// as the null guard and as the source of the group's own codes.
        /// </summary>
        private readonly IPercentualReformaTributaria percentualReformaTributaria;
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void AdicionarEstrategias(IItemDocumentoAuxiliar item)
        {
            // The type argument sets what each strategy checks its input against: the rate record
            // here, the item on the next line, and the 811 and 810 group interfaces further down.
            Adicionar(new IBSCBSStrategy<IPercentualReformaTributaria>(((IItemDocumentoAuxiliar)item).PercentualReformaTributaria).Instanciar());
            Adicionar(new gIBSCBSStrategy<IItemDocumentoAuxiliar>(item).Instanciar());
            Adicionar(new gIBSCBSMonoStrategy<IItemDocumentoAuxiliar>(item).Instanciar());
            Adicionar(new gTransfCredStrategy<IItemDocumentoAuxiliar>(item).Instanciar());
            Adicionar(new gAjusteCompetStrategy<IGrupoIbsCbs811>(((IItemDocumentoAuxiliar)item).PercentualReformaTributaria).Instanciar());
            Adicionar(new gEstornoCredStrategy<IItemDocumentoAuxiliar>(item).Instanciar());
            Adicionar(new gCredPresOperStrategy<IPercentualReformaTributaria>(((IItemDocumentoAuxiliar)item).PercentualReformaTributaria).Instanciar());
            Adicionar(new gCredPresIBSZFMStrategy<IGrupoIbsCbs810>(((IItemDocumentoAuxiliar)item).PercentualReformaTributaria).Instanciar());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override IIBSCBSFacade ObterResultado()
        {
            // A null item leaves this field null through the null-conditional in the constructor,
            // so the whole group is omitted and no strategy result is read.
            if (Infrastructure.Crosscutting.Helper.HelperObject.IsNull(percentualReformaTributaria))
                return null;

            return Infrastructure.Crosscutting.FluentFactory<IBSCBSFacadeFactory>.Init().
                SetarCodigoSituacaoTributaria(percentualReformaTributaria.SituacaoTributaria.Codigo).
                SetarCodigoClassificacaoTributaria(percentualReformaTributaria.ClassificacaoTributariaIbsCbs.Codigo).
                SetarIndicadorDeDoacao(percentualReformaTributaria.IndicadorDeDoacao).
                SetarIgIBSCBSFacade(Lista.OfType<IStrategy<Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.IgIBSCBSFacade>>().FirstOrDefault()?.Obter()).
                SetarIgIBSCBSMonoFacade(Lista.OfType<IStrategy<Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.IgIBSCBSMonoFacade>>().FirstOrDefault()?.Obter()).
                SetarIgTransfCredFacade(Lista.OfType<IStrategy<Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.IgTransfCredFacade>>().FirstOrDefault()?.Obter()).
                SetarIgAjusteCompetFacade(Lista.OfType<IStrategy<Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.IgAjusteCompetFacade>>().FirstOrDefault()?.Obter()).
                SetarIgEstornoCredFacade(Lista.OfType<IStrategy<Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.IgEstornoCredFacade>>().FirstOrDefault()?.Obter()).
                SetarIgCredPresOperFacade(Lista.OfType<IStrategy<Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.IgCredPresOperFacade>>().FirstOrDefault()?.Obter()).
                SetarIgCredPresIBSZFMFacade(Lista.OfType<IStrategy<Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.IgCredPresIBSZFMFacade>>().FirstOrDefault()?.Obter()).
                Criar();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IBSCBSProcessor(IItemDocumentoAuxiliar item) : base(item)
        {
            // The strategies are added by the base constructor; the item's IBS/CBS rates are kept
            // for the group's own codes.
            percentualReformaTributaria = item?.PercentualReformaTributaria;
        }
    }
}
