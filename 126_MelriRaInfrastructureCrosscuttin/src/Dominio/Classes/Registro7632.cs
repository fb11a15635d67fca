/*
 * Holds one record of type 7632, an item code with an amount, listed under a 7630 record. Values
 * are set by chained Com calls, each changing this object and returning a copy from Build.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro7632 : IRegistro
    {
        private Registro7632() { }
        private Registro7632(string codigoitem, decimal valor)
        {
            CodigoItem = codigoitem;
            Valor = valor;
        }

        public string Tipo { get { return "7632"; } }

        public string CodigoItem { get; protected set; }

        public decimal Valor { get; protected set; }

        public static Registro7632 Criar()
        {
            return new Registro7632();
        }

        /// <summary>
        /// Only two values are copied, so after a Com call the copy and the receiver hold the same
        /// data.
        /// </summary>
        protected Registro7632 Build()
        {
            return new Registro7632(CodigoItem, Valor);
        }

        public Registro7632 ComCodigoItem(string codigoitem)
        {
            CodigoItem = codigoitem;
            return Build();
        }

        public Registro7632 ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        /// <summary>
        /// Writes type, item code and the amount through FormatarNumerico with 2, then
        /// Formatos.Delimitador.
        /// </summary>
        public string ObterLinha()
        {
            return Formatos.FormatarAlfanumerico(Tipo, 0) + Formatos.FormatarAlfanumerico(CodigoItem, 0) + Formatos.FormatarNumerico(Valor, 2) + Formatos.Delimitador;
        }
    }
}
