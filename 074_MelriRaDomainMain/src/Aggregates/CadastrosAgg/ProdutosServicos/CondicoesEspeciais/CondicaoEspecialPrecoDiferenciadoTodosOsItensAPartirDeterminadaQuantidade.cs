/*
 * Models a special price condition that sets one unit price for all items above a given quantity,
 * unlike the sibling whose text reads 'Na compra de'. The base class keeps quantity, price and
 * validity dates, and ToString renders the rule as text.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais
{
    /// <summary>
    /// "Na compra acima de '{0}', o preço unitário de todos os itens será '{1}'.",
    /// </summary>
    public class CondicaoEspecialPrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade : CondicaoEspecialBase
    {
        public CondicaoEspecialPrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade(decimal quantidade, decimal preco, DateTime dataVigenciaInicial, DateTime dataVigenciaFinal)
            : base(quantidade, preco, dataVigenciaInicial, dataVigenciaFinal)
        {

        }

        public CondicaoEspecialPrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade()
        {

        }

        public override string ToString()
        {
            return String.Format("Na compra acima de {0}, o preço unitário de todos os itens será {1}", base.Quantidade, base.Preco.FormatarCampoValor(2, 0, false));
        }
    }
}
