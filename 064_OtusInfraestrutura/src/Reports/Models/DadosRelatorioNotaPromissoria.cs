/*
 * Flat report model with no collections: due date, print date, value, their spelled-out strings,
 * emitter and client data, and a note.
 */
using Otus.Infraestrutura.Reports.Interfaces;
using System;

namespace Otus.Infraestrutura.Reports.Models
{
    public class DadosRelatorioNotaPromissoria : IDadosRelatorioNotaPromissoria
    {
        public DateTime Vencimento { get; set; }
        public DateTime DataImpressao { get; set; }
        /// <summary>
        /// VencimentoExtenso and ValorExtenso are plain strings set by the caller; unlike
        /// DadosRelatorioRecibo, nothing here derives them from Vencimento or Valor.
        /// </summary>
        public string VencimentoExtenso { get; set; }
        public decimal Valor { get; set; }
        public string ValorExtenso { get; set; }
        public string NomeEmitente { get; set; }
        public string CnpjEmitente { get; set; }
        public string CidadeEmitente { get; set; }
        public string UfEmitente { get; set; }
        public string NomeCliente { get; set; }
        public string CnpjCpfClienteFormatado { get; set; }
        public string EnderecoCliente { get; set; }
        public string Observacao { get; set; }
    }
}
