/*
 * Strategy for the top-level IBS/CBS facade over a reform tax rate record. Instanciar returns this
 * without checking the input. Obter creates a facade from a factory on which this class calls no
 * setter, so nothing from the record is carried into it here.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IbsCbs
{
    public class IBSCBSStrategy<TPercentual> : Strategy<TPercentual, Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.IIBSCBSFacade>
        where TPercentual : IPercentualReformaTributaria
    {
        private readonly IBSCBSFacadeFactory facadeFactory = FluentFactory<IBSCBSFacadeFactory>.Init();

        public IBSCBSStrategy(object @class) : base(@class)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.IIBSCBSFacade Obter()
        {
            return facadeFactory.Criar();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<IIBSCBSFacade> Instanciar()
        {
            // Unlike the other strategies, it never returns null, so a caller always gets this
            // instance back.
            return this;
        }
    }
}
