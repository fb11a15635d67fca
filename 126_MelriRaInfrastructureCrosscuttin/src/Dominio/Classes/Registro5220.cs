/*
 * Models one "5220" record made of CodigoCentroCustoDebito, CodigoCentroCustoCredito and
 * ValorRateio, and renders it as a single delimited text line. A caller starts from Criar, fills
 * the fields through the Com methods in any order, and reads the finished line from ObterLinha.
 * The private constructors keep creation inside these entry points.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5220 : Dominio.Interfaces.IRegistro
    {
        private Registro5220() { }

        private Registro5220(string codigocentrocustodebito, string codigocentrocustocredito, decimal valorrateio)
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            CodigoCentroCustoCredito = codigocentrocustocredito;
            ValorRateio = valorrateio;
        }

        public string Tipo
        {
            get { return "5220"; }
        }

        public string CodigoCentroCustoDebito
        {
            get;
            protected set;
        }

        public string CodigoCentroCustoCredito
        {
            get;
            protected set;
        }

        public decimal ValorRateio
        {
            get;
            protected set;
        }

        public static Registro5220 Criar()
        {
            return new Registro5220();
        }

        /// <summary>
        /// Snapshots the three current values into a new instance. A chain such as
        /// Criar().ComCodigoCentroCustoDebito("A").ComValorRateio(10m) therefore ends on an object
        /// holding both "A" and 10m.
        /// </summary>
        protected Registro5220 Build()
        {
            return new Registro5220(CodigoCentroCustoDebito, CodigoCentroCustoCredito, ValorRateio);
        }      

        /// <summary>
        /// Changes this instance before copying it, so the receiver and the returned object both
        /// carry the new value.
        /// </summary>
        public Registro5220 ComCodigoCentroCustoDebito(string codigocentrocustodebito)
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;

            return Build();
        }

        public Registro5220 ComCodigoCentroCustoCredito(string codigocentrocustocredito)
        {
            CodigoCentroCustoCredito = codigocentrocustocredito;

            return Build();
        }

        public Registro5220 ComValorRateio(decimal valorrateio)
        {
            ValorRateio = valorrateio;

            return Build();
        }

        public string ObterLinha()
        {
            // Term order fixes the column order: type code, debit code, credit code, then
            // ValorRateio through FormatarNumerico with 2, closed by Formatos.Delimitador.
            return Formatos.FormatarAlfanumerico(Tipo, 0) + 
            Formatos.FormatarAlfanumerico(CodigoCentroCustoDebito, 0) + 
            Formatos.FormatarAlfanumerico(CodigoCentroCustoCredito, 0) + 
            Formatos.FormatarNumerico(ValorRateio, 2) + 
            Formatos.Delimitador;
        }        
    }
}
