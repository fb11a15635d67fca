/*
 * Builds the detail facade for a fiscal document item. Subclasses load values into the shared
 * product, tax and referenced-document factories. Obter then optionally attaches a referenced
 * document and assembles the product and tax parts into the item. The factories are per-instance
 * fields, so any configuration must happen before Obter runs.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public abstract class ItemDocumentoFiscalBaseStrategy<TItem> : Strategy<TItem, IDetItemFacade>
        where TItem : IItemDocumentoFiscal
    {
        protected readonly DetItemFacadeFactory DetItemFacadeFactory = new DetItemFacadeFactory();
        protected readonly ProdFacadeFactory ProdFacadeFactory = new ProdFacadeFactory();
        protected readonly ImpostoFacadeFactory ImpostoFacadeFactory = new ImpostoFacadeFactory();
        protected readonly DfeReferenciadoFacadeFactory DfeReferenciadoFacadeFactory = new DfeReferenciadoFacadeFactory();

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual string ObterInformacaoAdicional() => $"{Class.ObservacaoDigitada}";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IDetItemFacade Obter()
        {
            var itemDocFiscal = Class.To<IItemDocumentoFiscalProduto>();
            // If Class is not a product item, the null-conditional yields null, and null == false
            // is false, so the referenced document is skipped; an empty key is skipped too.
            if (itemDocFiscal?.ChaveAcessoDfeReferenciado.IsNullOrEmpty() == false)
            {
                DetItemFacadeFactory.SetarDfeReferenciado(DfeReferenciadoFacadeFactory
                        .SetarChaveAcessoDfeReferenciado(Class.To<IItemDocumentoFiscalProduto>()?.ChaveAcessoDfeReferenciado.ToStringEmptyWhenNull())
                        .SetarNumeroItemDfeReferenciado(Class.To<IItemDocumentoFiscalProduto>()?.NumeroItemDfeReferenciado ?? 0)
                        .Criar());
            }

            // Prod and imposto are created from whatever subclasses configured on their factories.
            return DetItemFacadeFactory
              .SetarProd(ProdFacadeFactory.Criar())
              .SetarImposto(ImpostoFacadeFactory.Criar())
              .Criar();
        }
    }
}
