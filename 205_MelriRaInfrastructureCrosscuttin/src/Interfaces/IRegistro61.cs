/*
 * Declares a summary over a range of documents of one model, series and subseries. The range is
 * bounded by long initial and final order numbers and carries totals, ICMS base, ICMS, exempt,
 * other and rate.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro61 : IRegistro
    {
        DateTime DataDeEmissao { get; set; }
        string Modelo { get; set; }
        string Serie { get; set; }
        string Subserie { get; set; }
        long NumeroInicialDeOrdem { get; set; }
        long NumeroFinalDeOrdem { get; set; }
        decimal ValorTotal { get; set; }
        decimal BaseDeCalculoIcms { get; set; }
        decimal ValorDoIcms { get; set; }
        decimal IsentaOuNaoTributadas { get; set; }
        decimal Outras { get; set; }
        decimal Aliquota { get; set; }
    }
}
