/*
 * Models the "5130" record, an item code with a value, held as a child by Registro5110. Each Com…
 * call sets its field on the current instance and returns a copy from Build, and ObterLinha writes
 * the type, item code and value, followed by Delimitador.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5130 : IRegistro
    {
        private Registro5130() { }

        private Registro5130(string codigoitem,
                             decimal valor)
        {
            CodigoItem = codigoitem;
            Valor = valor;
        }

        public string Tipo => "5130";
        public string CodigoItem { get; protected set; }
        public decimal Valor { get; protected set; }

        public static Registro5130 Criar() => new Registro5130();
        /// <summary>
        /// Copies both fields into a new instance; until set, Valor is zero and CodigoItem is null.
        /// </summary>
        protected Registro5130 Build() => new Registro5130(CodigoItem, Valor);
        public Registro5130 ComCodigoItem(string codigoitem)
        {
            CodigoItem = codigoitem;
            return Build();
        }
        public Registro5130 ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        public string ObterLinha() => $"{Formatos.FormatarAlfanumerico(Tipo)}" +
                                      $"{Formatos.FormatarAlfanumerico(CodigoItem)}" +
                                      $"{Formatos.FormatarNumerico(Valor, 2)}" +
                                      $"{Formatos.Delimitador}";
    }
}
