/*
 * Keeps a per-unit IPI whose unit value and amount are stored values instead of being calculated
 * from the item quantity. SetarItem adds the stored Valor to the item's taxes, and
 * SetarItemSemAdicionarImposto does nothing.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    public class IPITributadoPorUnidadeDigitado : IPI, IIPITributadoPorUnidade, IValor, IIPIDigitado, IIPI, IGrupoIpiTributadoPoUnidade
    {
        public virtual decimal ValorUnidadeIpi { get; protected set; }
        /// <summary>
        /// Valor is not computed as ValorUnidadeIpi times quantity, so a quantity of 3 and a unit
        /// value of 2 still add only the stored amount.
        /// </summary>
        public virtual decimal Valor { get; protected set; }

        //Método Sobrecarregado que adiciona o IPI tributado aos totais do item passado como parâmetro.
        public override void SetarItem(IItemProduto item)
        {
            item.AdicionarImposto(this.Valor);
        }

        /// <summary>
        /// Left empty because no value here depends on the item.
        /// </summary>
        public override void SetarItemSemAdicionarImposto(IItemProduto item)
        { }

        public IPITributadoPorUnidadeDigitado() : base() { }
    }
}
