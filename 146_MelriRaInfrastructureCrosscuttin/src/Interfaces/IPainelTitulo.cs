/*
 * Title panel that sets, clears or force-clears a title, or shows it for a time that defaults to 5
 * seconds.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    public interface IPainelTitulo : IPainelSeletorDireito
    {
        void AlterarTitulo(string titulo);

        void LimparTitulo();

        void ForcarLimparTitulo();

        void AlterarTituloTimer(string titulo, double segundos = 5);
    }
}
