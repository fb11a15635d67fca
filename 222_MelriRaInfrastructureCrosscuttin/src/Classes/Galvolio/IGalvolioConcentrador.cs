/*
 * Contract exposing only a byte Numero, referenced from IGalvolioBico.Concentrador.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Galvolio
{
    public interface IGalvolioConcentrador
    {
         byte Numero { get; }
    }
}
