/*
 * Builds the volumes (transport) facade of an electronic fiscal document. AdicionarEstrategias
 * wraps each of the document's volumes in a VolumeStrategy and adds it to the base list.
 * ObterResultado then asks every listed strategy for its item and puts the items into one volume
 * facade.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using System.Linq;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class VolumeProcessor : Processor<IDocumentoFiscalEletronico, IVolFacade, IVolItemFacade>
    {
        public VolumeProcessor(IDocumentoFiscalEletronico documentoFiscalEletronico) : base(documentoFiscalEletronico) { }

        public VolumeProcessor() { }

        protected override void AdicionarEstrategias(IDocumentoFiscalEletronico documentoFiscalEletronico)
        {
            // A document with null Volumes adds no strategies, so the result is built from an
            // empty list.
            if (HelperObject.IsNull(documentoFiscalEletronico.Volumes))
                return;

            // Strategies keep the order of the document's Volumes collection.
            foreach (Volume volume in documentoFiscalEletronico.Volumes)
                base.Adicionar(new VolumeStrategy(volume).Instanciar());
        }

        protected override IVolFacade ObterResultado()
        {
            // Select is deferred, so each strategy's Obter runs when AdicionarVolumes enumerates
            // the sequence.
            return FluentFactory<VolFacadeFactory>.Init().AdicionarVolumes(Lista.Select(x => x.Obter())).Criar();
        }
    }
}
