using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    public static class HelperEnum
    {
        /// <summary>
        /// The Descricao given to the value; its name when it has none.
        /// </summary>
        public static string RetornarDescricao(this System.Enum valor)
        {
            var campo = valor.GetType().GetField(valor.ToString());
            var descricao = campo?.GetCustomAttributes(typeof(DescricaoAttribute), false).OfType<DescricaoAttribute>().FirstOrDefault();
            return descricao?.Descricao ?? valor.ToString();
        }
    }
}
