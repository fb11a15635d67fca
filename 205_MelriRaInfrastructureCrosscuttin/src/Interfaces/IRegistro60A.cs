/*
 * Declares a subrecord of 60M that holds one partial totalizer amount per tax situation or rate.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro60A : IRegistro
    {
        /// <summary>
        /// Get-only, so the subtype is fixed by the implementing class.
        /// </summary>
        string Subtipo { get; }
        DateTime DataDeEmissao { get; set; }
        string NumeroDeSerieDeFabricacao { get; set; }
        string SituacaoTributariaAliquota { get; set; }
        decimal ValorAcumuladoNoTotalizadorParcial { get; set; }
    }
}
