using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Icones
{
    /// <summary>
    /// Information icon as WPF path markup: a ring with the dot and stem of an "i" inside.
    /// </summary>
    public class Informacao : IIcone
    {
        public string Data =>
            "M32,0 C14.3,0 0,14.3 0,32 0,49.7 14.3,64 32,64 49.7,64 64,49.7 64,32 64,14.3 49.7,0 32,0 z " +
            "M32,6 C46.4,6 58,17.6 58,32 58,46.4 46.4,58 32,58 17.6,58 6,46.4 6,32 6,17.6 17.6,6 32,6 z " +
            "M28,14 L36,14 36,22 28,22 z M28,27 L36,27 36,50 28,50 z";
    }
}
