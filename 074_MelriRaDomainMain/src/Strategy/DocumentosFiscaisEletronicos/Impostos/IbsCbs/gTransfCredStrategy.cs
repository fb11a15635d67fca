/*
 * Builds the IBS/CBS credit-transfer subgroup of an item. Instanciar returns null when the item
 * has no reform tax rate record, or when that record is not an IGrupoIbsCbs800. Otherwise it reads
 * the record as an IPercentualTransferenciaCredito and copies the IBS and CBS amounts to be
 * transferred into the factory. Obter creates the facade from those amounts.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IbsCbs
{
    public class gTransfCredStrategy<TItem> : Strategy<TItem, Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.IgTransfCredFacade>
        where TItem : IItemDocumentoAuxiliar
    {
        private readonly gTransfCredFacadeFactory facadeFactory = FluentFactory<gTransfCredFacadeFactory>.Init();

        public gTransfCredStrategy(object @class) : base(@class)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.IgTransfCredFacade> Instanciar()
        {
            var percentualReformaTributaria = Class.PercentualReformaTributaria;

            if (Infrastructure.Crosscutting.Helper.HelperObject.IsNull(percentualReformaTributaria)) return null;

            if (Infrastructure.Crosscutting.Helper.HelperObject.IsNot<Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces.IGrupoIbsCbs800>(percentualReformaTributaria)) return null;

            // The conversion relies on the 800 group check above, and it reads the record again
            // from Class rather than from the local variable.
            var percentual = Infrastructure.Crosscutting.Helper.HelperObject.To<Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces.IPercentualTransferenciaCredito>(Class.PercentualReformaTributaria);

            // The facade that Criar returns here is not kept. The values stay in the factory, and
            // Obter calls Criar again to produce the facade that is returned.
            facadeFactory.
                SetarValorIbsASerTranserido(percentual.ValorIbsASerTransferido).
                SetarValorCbsASerTranserido(percentual.ValorCbsASerTransferido).
                Criar();

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.IgTransfCredFacade Obter()
        {
            return facadeFactory.Criar();
        }
    }
}
