/*
 * Minimal 40-column instalment row: document, order, due date, value, reference and
 * individual-print flag. Shared data lives on IDadosRelatorioCarne40Colunas.
 */
using System;

namespace Otus.Infraestrutura.Reports.Interfaces
{
    public interface IDadosRelatorioCarneItem40Colunas
    {
        string Documento { get; set; }
        int Ordem { get; set; }
        DateTime Vencimento { get; set; }
        decimal ValorParcela { get; set; }
        long Referencia { get; set; }
        bool IsImpressaoIndividual { get; set; }
    }
}
