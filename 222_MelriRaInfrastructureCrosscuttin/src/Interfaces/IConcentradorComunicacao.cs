/*
 * Exposes a sequence of IConcentradorConfiguracao, each listing its IBomba entries.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces
{
    public interface IConcentradorComunicacao
    {
         IEnumerable<IConcentradorConfiguracao> Configuracoes { get; }
    }
}
