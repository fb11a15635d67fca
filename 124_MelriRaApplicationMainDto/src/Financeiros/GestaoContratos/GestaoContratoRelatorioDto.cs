/*
 * Flattens a contract into plain fields for reporting: the company with its CNPJ, contract number
 * and status, the counterpart's contact details, the validity period, service text, billing type,
 * value and due day.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.GestaoContratos
{
    public class GestaoContratoRelatorioDto
    {
        public string Empresa { get; set; } = string.Empty;
        public string EmpresaCnpj { get; set; } = string.Empty;
        public long NumeroContrato { get; set; }
        public string Status { get; set; } = string.Empty;
        public string PessoaNome { get; set; } = string.Empty;
        public string PessoaDocumento { get; set; } = string.Empty;
        public string PessoaTelefone { get; set; } = string.Empty;
        public string PessoaEmail { get; set; } = string.Empty;
        public string PessoaEndereco { get; set; } = string.Empty;
        /// <summary>
        /// Unset dates stay at DateTime.MinValue rather than null, so report code sees MinValue for
        /// a missing date.
        /// </summary>
        public DateTime DataInicial { get; set; } = DateTime.MinValue;
        public DateTime DataFinal { get; set; } = DateTime.MinValue;
        public string Servico { get; set; } = string.Empty;
        public string Servicos { get; set; } = string.Empty;
        public string TipoFaturamento { get; set; } = string.Empty;
        public decimal Valor { get; set; }
        /// <summary>
        /// A plain int with no range check; it stays 0 when not filled.
        /// </summary>
        public int DiaVencimentoFinanceiro { get; set; }
    }
}
