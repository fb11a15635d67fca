/*
 * Flat report row with no collection: each item repeats the emitter and client details next to its
 * own document, order, due date and values, with no separate header object.
 */
using Otus.Infraestrutura.Reports.Interfaces;
using System;

namespace Otus.Infraestrutura.Reports.Models
{
    public class DadosRelatorioCarneItem : IDadosRelatorioCarneItem
    {
        public string NomeEmitente { get; set; }
        public string FantasiaEmitente { get; set; }
        public string EnderecoEmitente { get; set; }
        public string CpfCnpjEmitente { get; set; }
        public string TelefoneEmitente { get; set; }
        public string TelefoneCliente { get; set; }
        public string NomeCliente { get; set; }
        public string EnderecoCliente { get; set; }
        public string CpfCnpjCliente { get; set; }
        public string Documento { get; set; }
        /// <summary>
        /// Ordem is an int and Referencia a long; this class never sets either, so both read 0
        /// until assigned.
        /// </summary>
        public int Ordem { get; set; }
        public DateTime Vencimento { get; set; }
        public decimal TotalDuplicatas { get; set; }
        public decimal ValorParcela { get; set; }
        public long Referencia { get; set; }
        public decimal Juro { get; set; }
        public decimal Multa { get; set; }
        public bool IsImpressaoIndividual { get; set; }
    }
}
