/*
 * Handles import product items. It accepts only items of the import type, and on construction
 * fills the tax factory's II section from the item's base, customs expenses, value and IOF, which
 * the inherited Obter then includes.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class ItemDocumentoFiscalImportacaoProdutoStrategy : ItemDocumentoFiscalProdutoStrategy
    {
        protected readonly DiItemFacadeFactory DiItemFacadeFactory = new DiItemFacadeFactory();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<IDetItemFacade> Instanciar() => Class.Is<IItemDocumentoFiscalProdutoImportacao>() ? this : null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemDocumentoFiscalImportacaoProdutoStrategy() => ImpostoFacadeFactory.SetarII(IIFacadeFactory.SetarValorBaseCalculo(((IItemDocumentoFiscalProdutoImportacao)Class).ValorBaseCalculo)
            .SetarValorDespesaAduaneira(((IItemDocumentoFiscalProdutoImportacao)Class).ValorDespesaAduaneira).SetarValor(((IItemDocumentoFiscalProdutoImportacao)Class).Valor)
            .SetarValorIof(((IItemDocumentoFiscalProdutoImportacao)Class).ValorIOF).Criar());
    }
}
