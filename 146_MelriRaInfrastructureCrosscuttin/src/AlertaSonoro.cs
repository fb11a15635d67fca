using System.Media;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Sounds the interface plays to call the user's attention.
    /// </summary>
    public static class AlertaSonoro
    {
        /// <summary>
        /// The alert sound, played when a dialog that needs a deliberate answer opens.
        /// </summary>
        public static void TocarSomAlerta()
        {
            using (var som = new SoundPlayer(Properties.Resources.alerta))
                som.Play();
        }
    }
}
