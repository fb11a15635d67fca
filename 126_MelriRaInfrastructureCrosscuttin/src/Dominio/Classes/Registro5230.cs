/*
 * Models a "5230" record pairing CodigoItem with Valor. Criar gives an empty instance,
 * ComCodigoItem and ComValor fill it, and ObterLinha renders it as one delimited line.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5230 : Dominio.Interfaces.IRegistro
    {
        private Registro5230() { }

        private Registro5230(string codigoitem, decimal valor)
        {
            CodigoItem = codigoitem;
            Valor = valor;
        }

        public string Tipo
        {
            get { return "5230"; }
        }

        public string CodigoItem
        {
            get;
            protected set;
        }

        public decimal Valor
        {
            get;
            protected set;
        }

        public static Registro5230 Criar()
        {
            return new Registro5230();
        }

        /// <summary>
        /// Each Com method updates the receiver and then returns this fresh copy holding both
        /// current values.
        /// </summary>
        protected Registro5230 Build()
        {
            return new Registro5230(CodigoItem, Valor);
        }      

        public Registro5230 ComCodigoItem(string codigoitem)
        {
            CodigoItem = codigoitem;

            return Build();
        }

        public Registro5230 ComValor(decimal valor)
        {
            Valor = valor;

            return Build();
        }

        public string ObterLinha()
        {
            // Writes the type code, CodigoItem and Valor in that order. An item code that was
            // never set reaches FormatarAlfanumerico as null.
            return Formatos.FormatarAlfanumerico(Tipo, 0) + 
            Formatos.FormatarAlfanumerico(CodigoItem, 0) + 
            Formatos.FormatarNumerico(Valor, 2) + 
            Formatos.Delimitador;
        }        
    }
}
