/*
 * Null-object version of a price-table item. Each overridden getter returns zero or an empty
 * string instead of stored data, so callers can read price, commission and table fields without
 * null checks. Values assigned through the inherited setters are never returned by these getters.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class ItemTabelaPrecoProdutoServicoDtoNull : ItemTabelaPrecoProdutoServicoDto
	{

        public override decimal Preco
        {
            get
            {
                return decimal.Zero;
            }
        }

        public override decimal PercentualComissao
        {
            get
            {
                return decimal.Zero;
            }
        }

        public override string TabelaPrecoReferencia
        {
            get
            {
                return string.Empty;
            }
        }

        public override string TabelaPrecoDescricao
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
