/*
 * Models one sale item, deriving cost, tax, break-even and net-profit figures from settable
 * values. Most Total properties multiply a value by Quantidade, while PontoEquilibrio and
 * LucroLiquido add only the components switched on by the flags in FormulaPontoEquilibrio and
 * FormulaLucroLiquido. ImpostoToText turns the twelve tax amounts into a label suffix, and
 * LucroLiquidoCor picks a colour string from the sign of LucroLiquido. Every derived value is
 * recomputed on each read.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class ItemApoioEstrategicoVendaDto : EntityBaseDto
    {
        private string _produtoDescricao = string.Empty;

        public string ProdutoDescricao
        {
            get => _produtoDescricao;
            set => _produtoDescricao = value;
        }
        public decimal Quantidade { get; set; }
        public decimal PrecoUnitario { get; set; }
        public decimal TotalLiquido { get; set; }
        public decimal TotalBruto { get; set; }
        public decimal PercentualCustoFixo { get; set; }
        /// <summary>
        /// Already scaled by Quantidade: PercentualCustoFixo 10, PrecoCustoSelecionado 50,
        /// Quantidade 3 gives 0.1 × 50 × 3 = 15.
        /// </summary>
        public decimal ValorCustoFixo => (PercentualCustoFixo / 100M) * PrecoCustoSelecionado * Quantidade;
        public decimal Desconto { get; set; }
        public decimal PrecoCustoSelecionado { get; set; }
        public decimal TotalPrecoCustoSelecionado => PrecoCustoSelecionado * Quantidade;
        public decimal TotalPrecoCusto => PrecoCusto * Quantidade;
        public decimal PrecoCusto { get; set; }
        public decimal PrecoCustoMedio { get; set; }
        public decimal PrecoCustoUltimaCompra { get; set; }
        public decimal Comissao { get; set; }
        public decimal TotalComissao => Comissao * Quantidade;
        public decimal Frete { get; set; }
        public decimal TotalFrete => Frete * Quantidade;
        public decimal OutrasDespesas { get; set; }
        public decimal TotalOutrasDespesas => OutrasDespesas * Quantidade;
        public decimal Seguro { get; set; }
        public decimal TotalSeguro => Seguro * Quantidade;
        public decimal ValorIcms { get; set; }
        public decimal ValorIcmsSt { get; set; }
        public decimal ValorIcmsStRetido { get; set; }
        public decimal ValorFcp { get; set; }
        public decimal ValorFcpSt { get; set; }
        public decimal ValorIpi { get; set; }
        public decimal ValorPis { get; set; }
        public decimal ValorCofins { get; set; }
        public decimal ValorIss { get; set; }
        public decimal ValorInss { get; set; }
        public decimal ValorIrrf { get; set; }
        public decimal ValorCsll { get; set; }
        /// <summary>
        /// Plain sum of the twelve tax amounts with no quantity factor; TotalImposto multiplies it
        /// by Quantidade.
        /// </summary>
        public decimal Imposto => ValorIcms +
            ValorIcmsSt +
            ValorIcmsStRetido +
            ValorFcp +
            ValorFcpSt +
            ValorIpi +
            ValorPis +
            ValorCofins +
            ValorIss +
            ValorInss +
            ValorIrrf +
            ValorCsll
            ;

        public string ImpostoToText
        {
            get
            {
                // Each nonzero tax adds a labelled entry in the fixed order below; zero taxes are
                // skipped, so the list may stay empty.
                List<string> _composicao = new List<string>();

                if (ValorIcms != decimal.Zero)
                    _composicao.Add($"ICMS: {ValorIcms.FormatarCampoValor(2)}");
                if (ValorIcmsSt != decimal.Zero)
                    _composicao.Add($"ICMS ST: {ValorIcmsSt.FormatarCampoValor(2)}");
                if (ValorIcmsStRetido != decimal.Zero)
                    _composicao.Add($"ICMS ST Retido: {ValorIcmsStRetido.FormatarCampoValor(2)}");

                if (ValorFcp != decimal.Zero)
                    _composicao.Add($"FCP: {ValorFcp.FormatarCampoValor(2)}");
                if (ValorFcpSt != decimal.Zero)
                    _composicao.Add($"FCP ST: {ValorFcpSt.FormatarCampoValor(2)}");

                if (ValorIpi != decimal.Zero)
                    _composicao.Add($"IPI: {ValorIpi.FormatarCampoValor(2)}");

                if (ValorPis != decimal.Zero)
                    _composicao.Add($"PIS: {ValorPis.FormatarCampoValor(2)}");
                if (ValorCofins != decimal.Zero)
                    _composicao.Add($"Cofins: {ValorCofins.FormatarCampoValor(2)}");

                if (ValorIss != decimal.Zero)
                    _composicao.Add($"ISS: {ValorIss.FormatarCampoValor(2)}");
                if (ValorInss != decimal.Zero)
                    _composicao.Add($"INSS: {ValorInss.FormatarCampoValor(2)}");
                if (ValorIrrf != decimal.Zero)
                    _composicao.Add($"IRRF: {ValorIrrf.FormatarCampoValor(2)}");
                if (ValorCsll != decimal.Zero)
                    _composicao.Add($"CSLL: {ValorCsll.FormatarCampoValor(2)}");

                // With only ICMS and PIS nonzero the result is " - (ICMS: x / PIS: y)"; with every
                // tax zero the joined string is empty and string.Empty is returned, leaving no
                // bare separator.
                string _impostos = string.Join(" / ", _composicao);
                return !_impostos.IsNullOrEmpty() ? $" - ({_impostos})" : string.Empty;
            }
        }

        public decimal TotalImposto => Imposto * Quantidade;

        /// <summary>
        /// Both formula objects start as new instances, so the flag reads in PontoEquilibrio and
        /// LucroLiquido do not hit null unless a setter assigns null.
        /// </summary>
        private FormulaLucroLiquidoDto _formulaLucroLiquido = new FormulaLucroLiquidoDto();
        public FormulaLucroLiquidoDto FormulaLucroLiquido
        {
            get => _formulaLucroLiquido;
            set => _formulaLucroLiquido = value;
        }

        private FormulaPontoEquilibrioDto _formulaPontoEquilibrio = new FormulaPontoEquilibrioDto();
        public FormulaPontoEquilibrioDto FormulaPontoEquilibrio
        {
            get => _formulaPontoEquilibrio;
            set => _formulaPontoEquilibrio = value;
        }

        /// <summary>
        /// Only the terms after PrecoCustoSelecionado are divided by Quantidade; the cost is added
        /// whole. With cost, fixed cost and commission on: 50 + (15 + 3) / 3 = 56. The division
        /// always runs, so a Quantidade of zero throws DivideByZeroException.
        /// </summary>
        public decimal PontoEquilibrio =>
            ( FormulaPontoEquilibrio.IncidirPrecoCusto ? PrecoCustoSelecionado : decimal.Zero ) +
            ( ( FormulaPontoEquilibrio.IncidirCustoFixo ? ValorCustoFixo : decimal.Zero ) +
            ( FormulaPontoEquilibrio.IncidirComissao ? Comissao : decimal.Zero ) +
            ( FormulaPontoEquilibrio.IncidirFrete ? Frete : decimal.Zero ) +
            ( FormulaPontoEquilibrio.IncidirSeguro ? Seguro : decimal.Zero ) +
            ( FormulaPontoEquilibrio.IncidirImposto ? Imposto : decimal.Zero ) +
            ( FormulaPontoEquilibrio.IncidirOutrasDespesas ? OutrasDespesas : decimal.Zero ) ) / Quantidade;

        /// <summary>
        /// Multiplies back by Quantidade, so the example above gives 56 × 3 = 168.
        /// </summary>
        public decimal TotalPontoEquilibrio => PontoEquilibrio * Quantidade;

        /// <summary>
        /// Adds the two values without the Quantidade factor used by TotalSeguro and TotalFrete.
        /// </summary>
        public decimal TotalSeguroFrete => Seguro + Frete;

        /// <summary>
        /// Only the cost term uses a quantity total, TotalPrecoCustoSelecionado; the other flagged
        /// terms are taken as stored. TotalLiquido 200, cost 50 × 3 = 150, ValorCustoFixo 15 and
        /// Comissao 3 give 200 − 168 = 32.
        /// </summary>
        public decimal LucroLiquido => TotalLiquido -
            (
            ( FormulaLucroLiquido.IncidirPrecoCusto ? TotalPrecoCustoSelecionado : decimal.Zero ) +
            ( FormulaLucroLiquido.IncidirCustoFixo ? ValorCustoFixo : decimal.Zero ) +
            ( FormulaLucroLiquido.IncidirComissao ? Comissao : decimal.Zero ) +
            ( FormulaLucroLiquido.IncidirFrete ? Frete : decimal.Zero ) +
            ( FormulaLucroLiquido.IncidirSeguro ? Seguro : decimal.Zero ) +
            ( FormulaLucroLiquido.IncidirImposto ? Imposto : decimal.Zero ) +
            ( FormulaLucroLiquido.IncidirOutrasDespesas ? OutrasDespesas : decimal.Zero )
            );

        /// <summary>
        /// Zero counts as non-negative and gets the second colour string; only a negative
        /// LucroLiquido gets the first.
        /// </summary>
        public string LucroLiquidoCor => LucroLiquido < decimal.Zero ? "#DD170A" : "#008000";
    }
}
