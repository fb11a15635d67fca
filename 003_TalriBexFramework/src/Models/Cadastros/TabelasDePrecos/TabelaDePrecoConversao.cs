/*
 * Builds a price table with its items. SetarTabelaPreco fills the header, converting the operation
 * text into the TipoOperacao enum. Each AdicionarItemTabelaPreco call creates an
 * ItemTabelaDePrecoConversao, lets it resolve its price reference and company, and appends it to
 * Itens.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.TabelasPreco;
using System.Collections.Generic;

namespace TalriBex.Framework.Models.Cadastros.TabelasDePrecos
{
    public class TabelaDePrecoConversao
    {
        public TabelaDePrecoConversao()
        {
            // Itens has no setter, so every added item goes into this list.
            Itens = new List<ItemTabelaDePrecoConversao>();
        }

        public void SetarTabelaPreco(int id, bool ativo, string descricao, decimal percentual, string tipoOperacao)
        {
            this.Id = id;
            this.Ativo = ativo;
            this.Descricao = descricao;
            this.Percentual = percentual;
            // The operation arrives as text and is converted by the StringToEnum extension from
            // the Helpers namespace.
            this.TipoOperacao = tipoOperacao.StringToEnum<TipoOperacao>();
        }

        public void AdicionarItemTabelaPreco(int idProdutoServicoEmpresa, decimal preco)
        {
            var item = new ItemTabelaDePrecoConversao();
            item.SetarItemTabelaPreco(idProdutoServicoEmpresa, preco);
            this.Itens.Add(item);
        }

        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }
        public decimal Percentual { get; private set; }
        public TipoOperacao TipoOperacao { get; private set; }
        public IList<ItemTabelaDePrecoConversao> Itens { get; }
    }
}
