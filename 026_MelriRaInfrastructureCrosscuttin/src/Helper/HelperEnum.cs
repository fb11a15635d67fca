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

        /// <summary>
        /// The text that the attribute TAtributo gives to the value (its first text property, such
        /// as Descricao or Sigla); the value's name when it has none.
        /// </summary>
        public static string RetornarDescricaoPeloValor<TAtributo>(this System.Enum valor) where TAtributo : System.Attribute
        {
            var campo = valor.GetType().GetField(valor.ToString());
            var atributo = campo?.GetCustomAttributes(typeof(TAtributo), false).FirstOrDefault();
            var texto = atributo?.GetType().GetProperties()
                .Where(p => p.PropertyType == typeof(string) && p.DeclaringType != typeof(System.Attribute))
                .Select(p => (string)p.GetValue(atributo))
                .FirstOrDefault();
            return texto ?? valor.ToString();
        }

        public static int ToInt(this System.Enum valor) => System.Convert.ToInt32(valor);
    
        /// <summary>
        /// The short description (DescricaoCurta) given to the value; its name when it has none.
        /// </summary>
        public static string RetornarDescricaoCurta(this System.Enum valor) => valor.RetornarDescricaoPeloValor<DescricaoCurtaAttribute>();
}
}
