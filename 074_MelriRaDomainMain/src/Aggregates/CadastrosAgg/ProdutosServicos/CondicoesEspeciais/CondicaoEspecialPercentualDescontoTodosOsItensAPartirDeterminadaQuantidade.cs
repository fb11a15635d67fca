/*
 * Models a special price condition giving a percentage discount on the unit price of all items
 * above a set quantity. Quantity, value and validity dates go to CondicaoEspecialBase, and this
 * class only renders the rule as Portuguese text.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais
{
    /// <summary>
    /// "Na compra acima de '{0}', o preço unitário de todos os itens terá '{1}' % de desconto.",
    /// </summary>
    public class CondicaoEspecialPercentualDescontoTodosOsItensAPartirDeterminadaQuantidade : CondicaoEspecialBase
    {
        public CondicaoEspecialPercentualDescontoTodosOsItensAPartirDeterminadaQuantidade(decimal quantidade, decimal percentual, DateTime dataVigenciaInicial, DateTime dataVigenciaFinal)
            : base(quantidade, percentual, dataVigenciaInicial, dataVigenciaFinal)
        {

        }

        public CondicaoEspecialPercentualDescontoTodosOsItensAPartirDeterminadaQuantidade()
        {

        }

        /// <summary>
        /// The percentage shown is base.Preco, because the constructor passes percentual to the
        /// base in the same position where the sibling classes pass their price.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Na compra acima de {0}, o preço unitário de todos os itens terá {1} % de desconto", base.Quantidade, base.Preco.FormatarCampoValor(2, 0, false));
        }
    }
}
