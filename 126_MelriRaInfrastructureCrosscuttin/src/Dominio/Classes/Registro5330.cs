/*
 * Models a "5330" record of CodigoItem and Valor, the kind Registro5310 keeps in its Registro5330
 * collection. It is built by chaining Criar, ComCodigoItem and ComValor.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5330 : Dominio.Interfaces.IRegistro
    {
        private Registro5330() { }

        private Registro5330(string codigoitem, decimal valor)
        {
            CodigoItem = codigoitem;
            Valor = valor;
        }

        public string Tipo
        {
            get { return "5330"; }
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

        public static Registro5330 Criar()
        {
            return new Registro5330();
        }

        /// <summary>
        /// Returns a new instance with both current values. The Com methods change the receiver
        /// before calling it.
        /// </summary>
        protected Registro5330 Build()
        {
            return new Registro5330(CodigoItem, Valor);
        }      

        public Registro5330 ComCodigoItem(string codigoitem)
        {
            CodigoItem = codigoitem;

            return Build();
        }

        public Registro5330 ComValor(decimal valor)
        {
            Valor = valor;

            return Build();
        }

        public string ObterLinha()
        {
            // Renders type code, CodigoItem and Valor (FormatarNumerico with 2), followed by the
            // delimiter.
            return Formatos.FormatarAlfanumerico(Tipo, 0) + 
            Formatos.FormatarAlfanumerico(CodigoItem, 0) + 
            Formatos.FormatarNumerico(Valor, 2) + 
            Formatos.Delimitador;
        }        
    }
}
