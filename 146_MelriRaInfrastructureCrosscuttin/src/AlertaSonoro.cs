using System.Media;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Sounds the interface plays to call the user's attention.
    /// </summary>
    public static class AlertaSonoro
    {
        /// <summary>
        /// The system's exclamation sound, played when a dialog that needs a deliberate answer
        /// opens.
        /// </summary>
        public static void TocarSomAlerta()
        {
            SystemSounds.Exclamation.Play();
        }
    }
}
