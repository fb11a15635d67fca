/*
 * Slim item row for the 40-column model, with only per-installment fields; emitter, client,
 * interest and fine are held on DadosRelatorioCarne40Colunas, which owns the list.
 */
using Otus.Infraestrutura.Reports.Interfaces;
using System;

namespace Otus.Infraestrutura.Reports.Models
{
    public class DadosRelatorioCarneItem40Colunas : IDadosRelatorioCarneItem40Colunas
    {
        public string Documento { get; set; }
        public int Ordem { get; set; }
        public DateTime Vencimento { get; set; }
        public decimal ValorParcela { get; set; }
        public long Referencia { get; set; }
        public bool IsImpressaoIndividual { get; set; }
    }
}
