/*
 * Models a 5530 record holding an item code and a decimal value, the same layout as Registro5430,
 * and Registro5510 holds a sequence of these. Com methods update the receiver and return a Build
 * copy, and ObterLinha writes the type, the code, the value and the delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5530 : IRegistro
    {
        private Registro5530() { }

        private Registro5530(string codigoitem, decimal valor)
        {
            CodigoItem = codigoitem;
            Valor = valor;
        }

        public string Tipo => "5530";

        public string CodigoItem { get; protected set; }

        public decimal Valor { get; protected set; }

        public static Registro5530 Criar()
        {
            return new Registro5530();
        }

        /// <summary>
        /// Both fields are copied, so later Com calls on the returned object leave this one
        /// unchanged.
        /// </summary>
        protected Registro5530 Build()
        {
            return new Registro5530(CodigoItem, Valor);
        }

        public Registro5530 ComCodigoItem(string codigoitem)
        {
            CodigoItem = codigoitem;
            return Build();
        }

        public Registro5530 ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        public string ObterLinha()
        {
            return $"{Formatos.FormatarAlfanumerico(Tipo, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(CodigoItem, 0)}" +
                   $"{Formatos.FormatarNumerico(Valor, 2)}" +
                   $"{Formatos.Delimitador}";
        }
    }
}
