/*
 * Builds a fiscal-document service line that copies its quantity from the source
 * ProdutoServicoLocal; outside code can only create it through Criar.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    using Otus.Modulo.PontoDeVendas.Aggregates;

    public class ItemDocumentoFiscalServico : ItemDocumentoFiscal
    {
        private ItemDocumentoFiscalServico(ProdutoServicoLocal produtoServicoLocal) : base(produtoServicoLocal)
        {
            Quantidade = produtoServicoLocal.Quantidade;
        }

        public static ItemDocumentoFiscal Criar(ProdutoServicoLocal produtoServicoLocal)
        {
            return new ItemDocumentoFiscalServico(produtoServicoLocal);
        }
    }
}
