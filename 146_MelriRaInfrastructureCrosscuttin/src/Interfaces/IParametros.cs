/*
 * Groups an object with a settable list of IParametro entries.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    using System.Collections.Generic;

    public interface IParametros
    {
        object Objeto { get; }
        IList<IParametro> ListaDeParametros { get; set; }
    }
}
