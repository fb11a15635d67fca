/*
 * Keeps an IPI whose base percentage, rate, base and amount are all stored values rather than
 * figures computed from the item. SetarItem adds the stored Valor to the item's taxes, and
 * SetarItemSemAdicionarImposto leaves the item unchanged.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    public class IPITributadoDigitado : IPI, IIPITributado, IValor, IIPIDigitado, IIPI, IGrupoIpiTributado
    {
        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal PercentualIpi { get; protected set; }
        public virtual decimal ValorBaseCalculo { get; protected set; }
        /// <summary>
        /// Nothing here derives Valor from ValorBaseCalculo and PercentualIpi or from the item
        /// total, so the amount added is exactly what was stored.
        /// </summary>
        public virtual decimal Valor { get; protected set; }
        
        public override void SetarItem(IItemProduto item)
        {
            item.AdicionarImposto(this.Valor);
        }

        /// <summary>
        /// The body is empty because no value of this class depends on the item.
        /// </summary>
        public override void SetarItemSemAdicionarImposto(IItemProduto item)
        { }

        public IPITributadoDigitado() : base() { }
    }
}
