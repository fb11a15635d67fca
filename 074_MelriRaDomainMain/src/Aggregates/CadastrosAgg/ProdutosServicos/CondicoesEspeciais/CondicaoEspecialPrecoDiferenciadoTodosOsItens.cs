/*
 * Models a special price condition that sets one unit price for all items at a given quantity. The
 * base class keeps quantity, price and validity dates, and ToString renders the rule as Portuguese
 * text with Preco formatted through FormatarCampoValor.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais
{
    /// <summary>
    /// "Na compra de '{0}', o preço unitário de todos os itens será '{1}'.",
    /// </summary>
    public class CondicaoEspecialPrecoDiferenciadoTodosOsItens : CondicaoEspecialBase
    {
        public CondicaoEspecialPrecoDiferenciadoTodosOsItens(decimal quantidade, decimal preco, DateTime dataVigenciaInicial, DateTime dataVigenciaFinal)
            : base(quantidade, preco, dataVigenciaInicial, dataVigenciaFinal)
        {

        }

        public CondicaoEspecialPrecoDiferenciadoTodosOsItens()
        {

        }

        public override string ToString()
        {
            return String.Format("Na compra de {0}, o preço unitário de todos os itens será {1}",base.Quantidade,base.Preco.FormatarCampoValor(2,0,false));
        }
    }
}
