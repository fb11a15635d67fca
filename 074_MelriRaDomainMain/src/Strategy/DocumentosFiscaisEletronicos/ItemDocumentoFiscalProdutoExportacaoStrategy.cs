/*
 * Builds the export details of an NF-e product item. Instanciar returns this strategy only for
 * NF-e documents whose Class is an export sale item. PopularValoresItensExportacao turns each
 * export detail of the item into an object from DetExportFaceFactory and hands the resulting list
 * to ProdFacadeFactory.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class ItemDocumentoFiscalProdutoExportacaoStrategy : ItemDocumentoFiscalProdutoStrategy
    {
        private readonly IConfiguracaoFacade configuracao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<IDetItemFacade> Instanciar()
        {
            // Both checks must pass. In every other case the method returns null rather than
            // throwing.
            if (configuracao.TipoDocumento == TipoDocumento.Nfe && Class.Is<IItemDocumentoFiscalSaidaProdutoExportacao>())
                return this;
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PopularValoresItensExportacao(IItemDocumentoFiscalSaidaProdutoExportacao a)
        {
            // Each entry of DetalhesExportacao yields one export object, in the same order. It
            // carries the drawback number, export registration number, exported quantity and
            // access key.
            ProdFacadeFactory.SetarDetExportacao(
                a.DetalhesExportacao.Select(x => DetExportFaceFactory.Init()
                    .SetarNumeroDrawback(x.NumeroDrawback)
                    .SetarNumeroRegistroExportacao(x.NumeroRegistroExportacao)
                    .SetarQuantidadeExportada(x.QuantidadeExportacao)
                    .SetarChaveAcessoNfeExportacao(x.ChaveAcessoNfeExportacao)
                    .Criar())
                    .ToListEmptyWhenNull());
        }
    }
}
