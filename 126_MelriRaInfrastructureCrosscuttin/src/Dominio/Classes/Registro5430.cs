/*
 * Models a 5430 record holding an item code and a decimal value, built the same way. Criar gives
 * an empty instance, each Com method sets its field on the receiver and returns a new copy from
 * Build, and ObterLinha emits the type, the code and the value in that order, followed by the
 * delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5430 : IRegistro
    {
        private Registro5430() { }

        private Registro5430(string codigoitem, decimal valor)
        {
            CodigoItem = codigoitem;
            Valor = valor;
        }

        public string Tipo => "5430";

        public string CodigoItem { get; protected set; }

        public decimal Valor { get; protected set; }

        public static Registro5430 Criar()
        {
            return new Registro5430();
        }

        protected Registro5430 Build()
        {
            return new Registro5430(CodigoItem, Valor);
        }

        public Registro5430 ComCodigoItem(string codigoitem)
        {
            CodigoItem = codigoitem;
            return Build();
        }

        public Registro5430 ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        /// <summary>
        /// Valor is passed with precision argument 2 and stays zero until ComValor is called.
        /// </summary>
        public string ObterLinha()
        {
            return $"{Formatos.FormatarAlfanumerico(Tipo, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(CodigoItem, 0)}" +
                   $"{Formatos.FormatarNumerico(Valor, 2)}" +
                   $"{Formatos.Delimitador}";
        }
    }
}
