/*
 * Installment entry used in DadosRelatorioDuplicata.ParcelasDuplicata: a number string, its order
 * and a due date.
 */
using Otus.Infraestrutura.Reports.Interfaces;
using System;

namespace Otus.Infraestrutura.Reports.Models
{
    public class DadosRelatorioParcelasDuplicata : IDadosRelatorioParcelasDuplicata
    {
        public string Numero { get; set; }
        public int Ordem { get; set; }
        public DateTime Vencimento { get; set; }
    }
}
