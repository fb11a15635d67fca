/*
 * Holds chart data as three monthly series (quantities, prices and totals), each a sequence of
 * month labels paired with decimal values.
 */
using System.Collections.Generic;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.InventarioDetalhesViewModel
{
    public class GraficoItem
    {
        public IEnumerable<GraficoItemMes> Quantidades { get; set; }
        public IEnumerable<GraficoItemMes> Precos { get; set; }
        public IEnumerable<GraficoItemMes> Totais { get; set; }
    }

    public class GraficoItemMes
    {
        public string Mes { get; set; }
        public decimal Valor { get; set; }
    }
}
