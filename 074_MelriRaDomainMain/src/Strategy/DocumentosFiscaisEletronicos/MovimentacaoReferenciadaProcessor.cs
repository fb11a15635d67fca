/*
 * Turns the documents referenced by an electronic fiscal document into one reference facade. For
 * each referenced document, four strategies are created, one per kind of reference. The processor
 * then gathers the `INFrefItemFacade` each one yields into the facade built by
 * `NFrefFacadeFactory`.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class MovimentacaoReferenciadaProcessor :
        Processor<IDocumentoFiscalEletronico, INFrefFacade, INFrefItemFacade>
    {
        public MovimentacaoReferenciadaProcessor(
            IDocumentoFiscalEletronico documentoFiscalEletronico)
            : base(documentoFiscalEletronico)
        {
        }

        protected override void AdicionarEstrategias(IDocumentoFiscalEletronico documentoFiscalEletronico)
        {
            // With no referenced-document collection, nothing is added, so `ObterResultado` works
            // on an empty `Lista`.
            if (documentoFiscalEletronico.DocumentosFiscaisReferenciados.IsNull())
                return;

            foreach (var documentoFiscalReferenciado in documentoFiscalEletronico.DocumentosFiscaisReferenciados)
            {
                // All four strategies are tried for every reference; a strategy's `Instanciar`
                // returns null when the reference is not exactly its type (the produtor rural one
                // checks this).
                Adicionar(new ChaveAcessoReferenciadaStrategy(documentoFiscalReferenciado).Instanciar());
                Adicionar(new CupomFiscalReferenciadaStrategy(documentoFiscalReferenciado).Instanciar());
                Adicionar(new NotaFiscalProdutorRuralReferenciadaStrategy(documentoFiscalReferenciado).Instanciar());
                Adicionar(new NotaFiscalReferenciadaStrategy(documentoFiscalReferenciado).Instanciar());                
            }
        }

        protected override INFrefFacade ObterResultado()
        {
            // The `Select` is lazy, so each strategy's `Obter` runs only when the factory
            // enumerates the sequence.
            return FluentFactory<NFrefFacadeFactory>.Init()
                .SetarDocumentosReferenciados(Lista.Select(x => x.Obter()))
                .Criar();
        }
    }
}
