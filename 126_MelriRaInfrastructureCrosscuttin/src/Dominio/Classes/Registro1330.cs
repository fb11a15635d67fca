/*
 * Pairs an item code with a decimal value as a record of type 1330. Criar starts it empty,
 * ComCodigoItem and ComValor each set one field and return a Build copy, and ObterLinha writes the
 * type code, the code and the value, then the delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro1330 : IRegistro
    {
        /// <summary>
        /// CodigoItem starts as null and Valor as zero until they are set.
        /// </summary>
        private Registro1330()
        {
                
        }

        private Registro1330(
            string codigoitem,
            decimal valor)
        {
            CodigoItem = codigoitem;
            Valor = valor;
        }

        public string Tipo => "1330";

        public string CodigoItem { get; protected set; }

        public decimal Valor { get; protected set; }

        public static Registro1330 Criar()
        {
            return new Registro1330();
        }

        protected Registro1330 Build()
        {
            return new Registro1330(CodigoItem, Valor);
        }

        /// <summary>
        /// Changes this instance as well as returning the new copy.
        /// </summary>
        public Registro1330 ComCodigoItem(string codigoitem)
        {
            CodigoItem = codigoitem;

            return Build();
        }

        public Registro1330 ComValor(decimal valor)
        {
            Valor = valor;

            return Build();
        }

        public string ObterLinha()
        {
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                   Formatos.FormatarAlfanumerico(CodigoItem, 0) +
                   Formatos.FormatarNumerico(Valor, 2) +
                   Formatos.Delimitador;
        }
    }
}
