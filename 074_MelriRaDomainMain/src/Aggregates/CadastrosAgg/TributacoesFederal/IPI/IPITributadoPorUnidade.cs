using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    /// <summary>
    /// IPI charged as a fixed amount per unit, multiplied by the item's quantity on every read.
    /// </summary>
    public class IPITributadoPorUnidade : IPI, IIPITributadoPorUnidade, IValor, IGrupoIpiTributadoPoUnidade
    {
        /// <summary>
        /// Quantity captured by the last SetarItem call; zero until then, so Valor reads as zero
        /// before an item is set.
        /// </summary>
        private decimal _quantidade;

        public virtual decimal ValorUnidadeIpi { get; protected set; }      //AliquotaIPI
        // Valor representado em reais (Valor Unidade * Quantidade)
        public virtual decimal Valor { get { return CalculoService.CalcularValorImpostoUnidade(_quantidade, ValorUnidadeIpi); } }

        #region OVERRIDES

        //Método Sobrecarregado que adiciona o IPI tributado aos totais do item passado como parâmetro.
        public override void SetarItem(IItemProduto item)
        {
            //Eh preciso passar os parametros exatos da operacao, para requisitar o servico de calcular a seguir
            _quantidade = item.Quantidade;
            // Valor is read only after the quantity is stored; swapping these lines would add a
            // value from the previous or zero quantity.
            item.AdicionarImposto(this.Valor);
        }

        public override void SetarItemSemAdicionarImposto(IItemProduto item)
        {
            // Keeps Valor in step with the item's quantity without touching the item's totals.
            _quantidade = item.Quantidade;
        }

        #endregion

        #region Construtores
        public IPITributadoPorUnidade() : base() { }

        #endregion
    
    }
}
