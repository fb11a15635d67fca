/*
 * Holds one price-table item: the price reference found for the product, the item price, and the
 * selected company's Id as text, all set together by SetarItemTabelaPreco.
 */
using TalriBex.Framework.Services.Dados;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.TabelasDePrecos
{
    public class ItemTabelaDePrecoConversao
    {
        public void SetarItemTabelaPreco(int idProdutoServicoEmpresa, decimal preco)
        {
            // PrecoReferencia is null when the id's sequence is empty, and SingleOrDefault throws
            // when it holds more than one element.
            this.PrecoReferencia = InformacaoPropriedade.ProdutosServicosEmpresa[idProdutoServicoEmpresa].SingleOrDefault()?.ObjectIdPreco;
            this.Preco = preco;
            this.EmpresaReferencia = InformacaoPadrao.EmpresaSelecionada.Id.ToString();
        }

        public string PrecoReferencia { get; private set; }
        public decimal Preco { get; private set; }
        public string EmpresaReferencia { get; private set; }
    }
}
