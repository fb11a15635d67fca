/*
 * Describes one CSV column: the header text, an identifier taken from a name, and a position used
 * to order the header. It can be built from explicit values or from a PropertyInfo; in the latter
 * case a Description attribute, when present, supplies the header text.
 */
using System.Reflection;
using System.ComponentModel;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.ArquivoCsv.Classes
{
    public class PropriedadeCsv
    {
        public PropriedadeCsv(string descricao, string identificador, int posicao)
        {
            Descricao = descricao;
            Identificador = identificador;
            Posicao = posicao;
        }

        public PropriedadeCsv(PropertyInfo propertyInfo, int posicao)
        {
            Descricao = ObterDescricao(propertyInfo);
            Identificador = propertyInfo.Name;
            Posicao = posicao;
        }

        private string ObterDescricao(PropertyInfo propertyInfo)
        {
            // Only attributes declared directly are requested, and the first one found wins. A
            // property without one keeps its own name, as with Origem and Valor.
            var atributosDescricao = (DescriptionAttribute[])propertyInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
            var descricao = propertyInfo.Name;
            if (atributosDescricao.Length > 0)
                descricao = atributosDescricao[0].Description;

            return descricao;
        }

        public string Descricao { get; protected set; }

        public string Identificador { get; protected set; }

        public int Posicao { get; protected set; }

        /// <summary>
        /// Returns a new column and leaves this one unchanged, unlike the Com methods of the record
        /// classes.
        /// </summary>
        public PropriedadeCsv ComPosicao(int posicao)
        {
            return new PropriedadeCsv(Descricao, Identificador, posicao);
        }
    }
}
