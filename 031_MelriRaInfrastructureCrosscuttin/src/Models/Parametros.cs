/*
 * Pairs an arbitrary object with the IParametro list that a Relatorio exposes through its
 * Parametros property.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Report.Models
{
    public class Parametros : IParametros
    {
        public object Objeto { get; set; }

        public IList<IParametro> ListaDeParametros { get; set; }
    }
}
