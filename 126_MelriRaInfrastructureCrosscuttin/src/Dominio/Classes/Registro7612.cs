/*
 * Holds one record of type 7612, an item code with an amount, listed under a 7610 record. Values
 * are set by chained Com calls, each changing this object and returning a copy from Build.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro7612 : IRegistro
    {
        private Registro7612() { }
        private Registro7612(string codigoitem, decimal valor)
        {
            CodigoItem = codigoitem;
            Valor = valor;
        }

        public string Tipo { get { return "7612"; } }

        public string CodigoItem { get; protected set; }

        public decimal Valor { get; protected set; }

        public static Registro7612 Criar()
        {
            return new Registro7612();
        }

        /// <summary>
        /// Only two values are copied, so after a Com call the copy and the receiver hold the same
        /// data.
        /// </summary>
        protected Registro7612 Build()
        {
            return new Registro7612(CodigoItem, Valor);
        }

        public Registro7612 ComCodigoItem(string codigoitem)
        {
            CodigoItem = codigoitem;
            return Build();
        }

        public Registro7612 ComValor(decimal valor)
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
