using System;
using System.Windows;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public static partial class GetElements
    {
        /// <summary>
        /// Tells FindChild to pass the element by: true when the text the element shows (its Text
        /// property, such as a text or button edit's) is not informacao.
        /// </summary>
        private static bool EncontraElemento(FrameworkElement elemento, string informacao)
        {
            var texto = elemento?.GetType().GetProperty("Text")?.GetValue(elemento) as string;
            return !string.Equals(texto, informacao, StringComparison.Ordinal);
        }
    }
}
