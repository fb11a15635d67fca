/*
 * Holds the quantity, price and money totals of a transaction line, plus its fiscal classification
 * and product snapshot. The constructor stores the values, routes discounts and other expenses
 * through setters that round to two decimals, and then resolves the net total. When the given net
 * total is not positive, it is derived from the gross total and the adjustments. Callers can later
 * zero the proportional shares or flip negative discount and expense values to positive. Quantity,
 * price and gross total are fixed at construction.
 */
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects;
using TalriBex.Framework.Models.Movimentacoes.Objects.ProdutosServicos;
using System;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Itens
{
    public abstract class Item : ItemBase
    {
        protected Item(decimal quantidade, int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario, decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, decimal totalLiquido, decimal totalBruto, DateTime dataHora, string observacao, int idProdutoServico, string ncmNbs, bool cancelado, string observacaoDigitada) : base(idProdutoServico)
        {
            Quantidade = quantidade;
            DecimaisQuantidade = decimaisQuantidade;
            PrecoUnitario = precoUnitario;
            DecimaisPrecoUnitario = decimaisPrecoUnitario;
            DataHora = dataHora;
            // These four setters must run before SetarTotalLiquido, because the fallback net total
            // reads DescontoDigitado, DescontoProporcional and both expense fields.
            SetarDescontoDigitado(descontoDigitado);
            SetarDescontoProporcional(descontoProporcional);
            SetarOutrasDespesasDigitado(outrasDespesasDigitado);
            SetarOutrasDespesasProporcional(outrasDespesasProporcional);
            // TotalBruto is assigned before SetarTotalLiquido for the same reason:
            // TotalLiquidoCalculado starts from it.
            TotalBruto = Math.Round(totalBruto, 2);
            // Example: totalLiquido 0, bruto 100, descontos 5 and 2.5, despesas 1 gives 100 - 7.5
            // + 1 = 93.50. A negative net total also falls through to the calculated value.
            SetarTotalLiquido(totalLiquido);
            Observacao = observacao;
            SetarNcmNbs(ncmNbs);
            Cancelado = cancelado;
            ObservacaoDigitada = observacaoDigitada;
        }

        /// <summary>
        /// Math.Round(x, 2) uses banker's rounding by default, so 2.345 becomes 2.34 and 2.355
        /// becomes 2.36.
        /// </summary>
        public void SetarDescontoDigitado(decimal descontoDigitado)
        {
            DescontoDigitado = Math.Round(descontoDigitado, 2);
        }

        public void SetarDescontoProporcional(decimal descontoProporcional)
        {
            DescontoProporcional = Math.Round(descontoProporcional, 2);
        }

        public void SetarOutrasDespesasDigitado(decimal outrasDespesasDigitado)
        {
            OutrasDespesasDigitado = Math.Round(outrasDespesasDigitado, 2);
        }

        public void SetarOutrasDespesasProporcional(decimal outrasDespesasProporcional)
        {
            OutrasDespesasProporcional = Math.Round(outrasDespesasProporcional, 2);
        }

        private void SetarNcmNbs(string ncmNbs)
        {
            NcmNbs = new NcmNbs(ncmNbs);
        }

        public void SetarProdutoServicoHistorico(string tipoProdutoOuServico, int idProdutoServico, int idUnidadeMedida, string codigoInterno, string codigoBarra, string descricao, decimal percentualComissao)
        {
            ProdutoServicoHistorico = new ProdutoServicoHistorico(tipoProdutoOuServico, idProdutoServico, idUnidadeMedida, codigoInterno, codigoBarra, descricao, percentualComissao);
        }

        /// <summary>
        /// TotalLiquido is not recomputed here. It keeps whatever value was set at construction.
        /// </summary>
        public void ZerarTotaisProporcionais()
        {
            SetarOutrasDespesasProporcional(0);
            SetarDescontoProporcional(0);
        }

        /// <summary>
        /// Negative values are flipped rather than rejected, so -3.50 becomes 3.50. Values of zero
        /// or above are left as they are.
        /// </summary>
        public void ValidarOutraDespesaItem()
        {
            if (OutrasDespesasProporcional < 0)
            {
                SetarOutrasDespesasProporcional(OutrasDespesasProporcional * -1);
            }

            if (OutrasDespesasDigitado < 0)
            {
                SetarOutrasDespesasDigitado(OutrasDespesasDigitado * -1);
            }
        }

        public void ValidarDescontoItem()
        {
            if (DescontoProporcional < 0)
            {
                SetarDescontoProporcional(DescontoProporcional * -1);
            }

            if (DescontoDigitado < 0)
            {
                SetarDescontoDigitado(DescontoDigitado * -1);
            }
        }

        private void SetarTotalLiquido(decimal totalLiquido)
        {
            // Any value above zero is kept after rounding, even if it disagrees with the
            // calculated total.
            TotalLiquido = totalLiquido > 0 ? Math.Round(totalLiquido, 2) : TotalLiquidoCalculado;
        }

        public decimal Quantidade { get; }
        public int DecimaisQuantidade { get; }
        public decimal PrecoUnitario { get; }
        public int DecimaisPrecoUnitario { get; }
        public decimal DescontoDigitado { get; private set; }
        public decimal DescontoProporcional { get; private set; }
        public decimal OutrasDespesasDigitado { get; private set; }
        public decimal OutrasDespesasProporcional { get; private set; }
        public decimal TotalLiquido { get; private set; }
        public decimal TotalBruto { get; }
        /// <summary>
        /// Adds proportional and typed expenses and subtracts both discount kinds, then rounds
        /// again to two decimals.
        /// </summary>
        public decimal TotalLiquidoCalculado => Math.Round(TotalBruto - (DescontoProporcional + DescontoDigitado) + OutrasDespesasProporcional + OutrasDespesasDigitado, 2);
        public string Observacao { get; }
        public ProdutoServicoHistorico ProdutoServicoHistorico { get; private set; }
        public NcmNbs NcmNbs { get; private set; }
        public bool Cancelado { get; }
        public string ObservacaoDigitada { get; }
    }
}
