/*
 * Carries a product's price and commission percentage within a price table, along with that
 * table's reference and description as text that starts empty. The KnownType attribute lets
 * DataContractSerializer accept ItemTabelaPrecoProdutoServicoDtoNull where this type is declared.
 */
using NullGuard;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof(ItemTabelaPrecoProdutoServicoDtoNull))]
    public class ItemTabelaPrecoProdutoServicoDto
    {
        public virtual decimal Preco { get; set; }
        public virtual decimal PercentualComissao { get; set; }
        private string tabelaPrecoReferencia = string.Empty;
        public virtual string TabelaPrecoReferencia
        {
            get { return tabelaPrecoReferencia; }
            set { tabelaPrecoReferencia = value; }
        }
        private string tabelaPrecoDescricao = string.Empty;
        public virtual string TabelaPrecoDescricao
        {
            get { return tabelaPrecoDescricao; }
            set { tabelaPrecoDescricao = value; }
        }
    }
}
