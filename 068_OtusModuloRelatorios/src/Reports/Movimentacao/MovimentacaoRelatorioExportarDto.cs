/*
 * A flat data object that carries the values of one exported movement record. It holds
 * movement-wide totals and identifying text alongside per-line figures such as quantity, unit
 * price and cost. Nearly every member is a plain settable property. Three read-only properties are
 * computed from other members each time they are read: the emission date without the time of day,
 * a seller label with a fallback, and the total cost. String properties start empty and date
 * properties start at DateTime.MinValue, so an unset value reads as a blank or minimum value
 * rather than null.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao
{
    public class MovimentacaoRelatorioExportarDto
    {
        public long Numero { get; set; }
        /// <summary>
        /// Returns only the date part of DataHoraEmissao, so a value at 14:30 yields the same day
        /// at 00:00. If DataHoraEmissao was never set, this returns DateTime.MinValue.
        /// </summary>
        public DateTime DataEmissao
        {
            get
            {
                return DataHoraEmissao.Date;
            }
        }
        public decimal Total { get; set; }
        public decimal TotalProdutos { get; set; }
        public decimal TotalServicos { get; set; }
        public decimal TotalDescontoMovimentacao { get; set; }
        public decimal TotalOutrasDespesasMovimentacao { get; set; }
        public decimal TotalFrete { get; set; }
        public decimal TotalSeguro { get; set; }
        public decimal TotalImpostoImportacao { get; set; }
        public decimal TotalIcmsUfDestinatario { get; set; }
        public decimal TotalFundoCombatePobrezaUfDestinatario { get; set; }
        public decimal TotalAproximadoDosImpostos { get; set; }
        public decimal TotalPis { get; set; }
        public decimal TotalCofins { get; set; }
        public decimal TotalIss { get; set; }
        public decimal TotalBaseCalculoIss { get; set; }
        public decimal TotalIcms { get; set; }
        public decimal TotalBaseCalculoIcms { get; set; }
        public decimal TotalIpi { get; set; }
        public decimal TotalSubstituicaoTributaria { get; set; }
        public decimal TotalBaseCalculoSubstituicaoTributaria { get; set; }
        public decimal DescontoConvenio { get; set; }
        /// <summary>
        /// Nothing in this class relates this enum to the DescontoConvenio amount above; both are
        /// set independently.
        /// </summary>
        public TipoDescontoConvenio TipoDescontoConvenio { get; set; }
        public decimal TotalBrutoMovimentacao { get; set; }
        public decimal PercentualComissaoMovimentacao { get; set; }
        public decimal TotalAVista { get; set; }
        public decimal TotalAPrazo { get; set; }
        /// <summary>
        /// The empty default means these strings read as blank rather than null unless null is
        /// assigned explicitly.
        /// </summary>
        public string Empresa { get; set; } = string.Empty;
        public string CnpjEmpresa { get; set; } = string.Empty;
        public string Modelo { get; set; } = string.Empty;
        public string SerieMovimentacao { get; set; } = string.Empty;
        public string NomePessoa { get; set; } = string.Empty;
        public string CpfCnpjPessoa { get; set; } = string.Empty;
        public string UfPessoa { get; set; } = string.Empty;
        public string ChaveAcesso { get; set; } = string.Empty;
        /// <summary>
        /// DateTime.MinValue is the default for all date properties here, and DataEmissao passes it
        /// through unchanged.
        /// </summary>
        public DateTime DataHoraEmissao { get; set; } = DateTime.MinValue;
        public DateTime DataHoraPrevisao { get; set; } = DateTime.MinValue;
        public DateTime DataHoraEntradaSaida { get; set; } = DateTime.MinValue;
        public string Situacao { get; set; } = string.Empty;
        public string TipoMovimentacao { get; set; } = string.Empty;
        public string Finalidade { get; set; } = string.Empty;
        public string NaturezaOperacao { get; set; } = string.Empty;
        public string TipoMovimento { get; set; } = string.Empty;
        public string Convenio { get; set; } = string.Empty;
        public string VendedorMovimentacao { get; set; } = string.Empty;
        public string FormaPagamento { get; set; } = string.Empty;
        public string NumeroFabricacao { get; set; } = string.Empty;
        public string EspeciesPagamentoToText { get; set; } = string.Empty;
        /// <summary>
        /// Reads Vendedor, not VendedorMovimentacao. It returns the fixed text "Não informado"
        /// whenever HelperString.IsNullOrEmpty reports Vendedor as null or empty, and returns
        /// Vendedor itself otherwise.
        /// </summary>
        public string VendedorToText
        {
            get
            {
                if (!HelperString.IsNullOrEmpty(Vendedor))
                    return Vendedor;
                return "Não informado";
            }
        }

        public string ObservacaoMovimentacao { get; set; } = string.Empty;
        public int CodigoPis { get; set; }
        public string DescricaoPis { get; set; } = string.Empty;
        public int CodigoCofins { get; set; }
        public string DescricaoCofins { get; set; } = string.Empty;
        public bool Cancelado { get; set; }
        public string CodigoInterno { get; set; } = string.Empty;
        public string Descricao { get; set; } = string.Empty;
        public string UnidadeMedida { get; set; } = string.Empty;
        public decimal Quantidade { get; set; }
        public decimal PrecoUnitario { get; set; }
        public decimal PrecoCusto { get; set; }
        public decimal PrecoVendaVigente { get; set; }
        public decimal TotalDesconto { get; set; }
        public decimal TotalOutrasDespesas { get; set; }
        public decimal PercentualIcms { get; set; }
        public decimal TotalLiquido { get; set; }
        public decimal TotalBruto { get; set; }
        public decimal ValorPis { get; set; }
        public decimal ValorCofins { get; set; }
        public decimal PercentualComissao { get; set; }
        /// <summary>
        /// VendedorToText uses this seller value. VendedorMovimentacao is a separate property that
        /// nothing in this class reads.
        /// </summary>
        public string Vendedor { get; set; } = string.Empty;
        public string Origem { get; set; } = string.Empty;
        public int Cfop { get; set; }
        public string Serie { get; set; } = string.Empty;
        public long NumeroMovimentacao { get; set; }
        public string InformacaoEstoque { get; set; } = string.Empty;
        /// <summary>
        /// Recomputed on every read as Quantidade times PrecoCusto, with no rounding. For example,
        /// 3 × 2.50 gives 7.50, and a zero quantity gives 0. Decimal multiplication throws
        /// OverflowException if the product goes beyond the decimal range.
        /// </summary>
        public decimal PrecoCustoTotal
        {
            get
            {
                return (this.Quantidade * this.PrecoCusto);
            }
        }
        /// <summary>
        /// DataMovimentacao is independent of DataHoraEmissao and DataEmissao, and nothing here
        /// keeps them in step.
        /// </summary>
        public DateTime DataMovimentacao { get; set; } = DateTime.MinValue;
        public decimal PercentualCofins { get; set; }
        public decimal BaseCofins { get; set; }
        public decimal PercentualPis { get; set; }
        public decimal BasePis { get; set; }

        /// <summary>
        /// Observacao and ObservacaoMovimentacao are stored separately, and setting one does not
        /// change the other.
        /// </summary>
        public string Observacao { get; set; } = string.Empty;
    }
}
