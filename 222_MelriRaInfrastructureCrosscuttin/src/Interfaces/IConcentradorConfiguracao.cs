/*
 * Configuration contract reduced to its sequence of IBomba entries.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces
{
    public interface IConcentradorConfiguracao
    {
         IEnumerable<IBomba> Bombas { get; }
    }
}
