using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces
{
    /// <summary>
    /// Galvolio controller setup; its flags are set through the Definir methods.
    /// </summary>
    public interface IConcentradorConfiguracaoGalvolio
    {
         byte Numero { get; }

         bool ModeloGilbarco { get; }

         bool Configurado { get; }
         
         bool ComFalha { get; }

         IEnumerable<IBomba> Bombas { get; }

         void DefinirComoModeloGilbarco();

         void DefinirConfigurado();

         void DefinirComFalha();
    }
}
