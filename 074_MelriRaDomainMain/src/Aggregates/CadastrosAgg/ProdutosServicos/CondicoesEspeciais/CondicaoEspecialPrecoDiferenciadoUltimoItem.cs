/*
 * Special condition in which buying the stated quantity sets a distinct unit price for the last
 * item. It adds only a descriptive text over the base validation.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais
{
    public class CondicaoEspecialPrecoDiferenciadoUltimoItem : CondicaoEspecialBase
    {
        public CondicaoEspecialPrecoDiferenciadoUltimoItem(decimal quantidade, decimal preco, DateTime dataVigenciaInicial, DateTime dataVigenciaFinal) : base(quantidade, preco, dataVigenciaInicial, dataVigenciaFinal)
        {
        }

        public override string ToString()
        {
            // Quantity is printed as is, while price goes through HelperDecimal with two decimal
            // places.
            return string.Format("Na compra de {0}, o preço unitário do último item será {1}", this.Quantidade, HelperDecimal.FormatarCampoValor(this.Preco, 2, 0, false));
        }

        /// <summary>
        /// Leaves every value at its default without running the base checks.
        /// </summary>
        public CondicaoEspecialPrecoDiferenciadoUltimoItem()
        {
        }
    }
}
