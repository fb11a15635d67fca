/*
 * Report model whose only data is a list of item rows; the constructor creates the list empty, so
 * callers can add rows without a null check.
 */
using Otus.Infraestrutura.Reports.Interfaces;
using System.Collections.Generic;

namespace Otus.Infraestrutura.Reports.Models
{
    public class DadosRelatorioCarne : IDadosRelatorioCarne
    {
        public DadosRelatorioCarne()
        {
            CarneItens = new List<IDadosRelatorioCarneItem>();
        }
        public IList<IDadosRelatorioCarneItem> CarneItens { get; set; }
    }
}
