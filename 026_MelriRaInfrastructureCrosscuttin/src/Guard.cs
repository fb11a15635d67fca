using System;

namespace MelriRa.Infrastructure.Crosscutting
{
    /// <summary>
    /// Argument checks of the DTOs' setters.
    /// </summary>
    public static class Guard
    {
        /// <summary>
        /// Refuses a null value, naming the parameter it came in.
        /// </summary>
        public static void ArgumentNotNull(object valor, string parametro)
        {
            if (valor == null)
                throw new ArgumentNullException(parametro);
        }
    }
}
