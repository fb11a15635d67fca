/*
 * Instalment row of a duplicata: number, order and due date, with no amount.
 */
using System;

namespace Otus.Infraestrutura.Reports.Interfaces
{
    public interface IDadosRelatorioParcelasDuplicata
    {
        string Numero { get; set; }
        int Ordem { get; set; }
        DateTime Vencimento { get; set; }
    }
}
