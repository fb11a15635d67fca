/*
 * Creates an IConcentrador from the given IConcentradorComunicacao settings.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces
{
    public interface IConcentradorMarcaFactory
    {
        IConcentrador CriarConcentrador(IConcentradorComunicacao comunicacao);
    }
}
