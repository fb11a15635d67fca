using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Sacado
{
    /// <summary>
    /// Classe que representa as informações das instruções do sacado. Essas informações aparecem de forma destacada junto ao Dados do Sacado.
    /// </summary>
    public class InformacoesSacado : List<InfoSacado>
    {
        /// <summary>
        /// Gera uma string para formatação da saída HTML do boleto bancário.
        /// </summary>
        /// <param name="novaLinha">utiliza o separador de quebra de linha entre as informações</param>
        /// <returns>a a string de informações formatada</returns>
        public string GeraHTML(bool novaLinha)
        {
            var retorno = "";
            // Count is never negative. The early return keeps Substring(6) below from running on
            // an empty string.
            if (Count <= 0)
                return retorno;

            // Each item's Html starts with "<br />". For example, items "A" and ("B","C") give
            // "<br />A<br />B<br />C".
            retorno = this.Aggregate(retorno, (current, I) => current + I.Html);
            // Six is the length of "<br />", so this drops only the leading break, giving "A<br
            // />B<br />C". It throws if the joined text is shorter than six characters.
            if (!novaLinha) retorno = retorno.Substring(6);

            return retorno;
        }

    }

    public class InfoSacado
    {
        private readonly string[] _data;

        public InfoSacado(string info) { _data = new string[] { info }; }
        public InfoSacado(string linha1, string linha2) { _data = new[] { linha1, linha2 }; }
        public InfoSacado(string[] linhas) { _data = linhas; }


        /// <summary>
        /// Gera o HTML das instruções para o boleto bancário
        /// </summary>
        /// <returns></returns>
        public string Html
        {
            // Each line, null included, is prefixed with "<br />". A null array throws
            // ArgumentNullException.
            get { return _data.Aggregate("", (current, s) => current + "<br />" + s); }
        }

        /// <summary>
        /// gera o rendering das instruções para o boleto bancário.
        /// </summary>
        /// <param name="linha1"></param>
        /// <param name="linha2"></param>
        /// <param name="novaLinha"></param>
        /// <returns></returns>
        public static string Render(string linha1, string linha2, bool novaLinha)
        {
            var linhas = new[] { linha1, linha2 };
            return Render(linhas, novaLinha);
        }

        /// <summary>
        /// gera o rendering das instruções para o boleto bancário.
        /// </summary>
        /// <param name="linhas"></param>
        /// <param name="novaLinha"></param>
        /// <returns></returns>
        public static string Render(string[] linhas, bool novaLinha)
        {
            // Joins the lines the same way Html does. With novaLinha false, an empty array gives
            // "", and Substring(6) throws ArgumentOutOfRangeException.
            string retorno = linhas.Aggregate("", (current, s) => current + "<br />" + s);
            if (!novaLinha)
                retorno = retorno.Substring(6);
            return retorno;
        }
    }
}
