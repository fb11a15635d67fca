/*
 * Turns an authorized e-Pharma product into the fixed-width sale line that VendaEPharma appends
 * after its header, padding each field to its width.
 */
using System.Dynamic;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.ePharma
{
    public class ProdutoVendidoEPharma : IProdutoVendido
    {
        public ProdutoVendidoEPharma(ProdutoAutorizadoEPharma produtoAutorizadoEPharma, TipoConvenioPbm tipoConvenioPbm, string descricao)
        {
            CodigoBarras = produtoAutorizadoEPharma.CodigoBarras;
            Quantidade = produtoAutorizadoEPharma.Quantidade;
            PrecoVenda = produtoAutorizadoEPharma.PrecoUnitario;
            TipoPagamento = tipoConvenioPbm;
            CodigoCategoriaProduto = produtoAutorizadoEPharma.CodigoCategoriaProduto.PadLeft(8, '0');
            // For the Pbm payment type the price table field is seven zeros. Other types reuse the
            // table code from the authorization.
            CodigoTabelaPreco = tipoConvenioPbm == TipoConvenioPbm.Pbm ? "".PadLeft(7, '0') : produtoAutorizadoEPharma.CodigoTabelaPreco;
            // PadRight only widens, so a description longer than 40 characters is kept whole at
            // the end of the line.
            Descricao = descricao.PadRight(40);
        }

        public string CodigoBarras { get; }
        public int Quantidade { get; }
        public decimal PrecoVenda { get; }
        public TipoConvenioPbm TipoPagamento { get; }
        public string CodigoCategoriaProduto { get; }
        public string CodigoTabelaPreco { get; }
        public string Descricao { get; }

        public object Obter()
        {
            dynamic retorno = new ExpandoObject();
            // The line is stored in an ExpandoObject's Conteudo member, which VendaEPharma reads
            // back dynamically. A price of 12.50 formats as "00012.50" and loses its separator,
            // whichever one the culture uses, giving "0001250".
            retorno.Conteudo = CodigoBarras.PadLeft(13, '0') 
                         + Quantidade.ToString("00")
                         + PrecoVenda.ToString("00000.00").Replace(".", "").Replace(",", "")
                         + (int) TipoPagamento
                         + CodigoCategoriaProduto
                         + CodigoTabelaPreco
                         + Descricao;
            return retorno;
        }
    }
}
