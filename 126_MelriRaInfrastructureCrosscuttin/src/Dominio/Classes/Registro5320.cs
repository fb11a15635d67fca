/*
 * Models a "5320" record with CodigoCentroCustoDebito, CodigoCentroCustoCredito and ValorRateio.
 * Instances are attached to a Registro5310 through its ComRegistro5320 overloads, filled through
 * Criar and the Com methods, and printed by ObterLinha.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5320 : Dominio.Interfaces.IRegistro
    {
        private Registro5320() { }

        /// <summary>
        /// Reached only from Build, which passes the current values through unchanged.
        /// </summary>
        private Registro5320(string codigocentrocustodebito, string codigocentrocustocredito, decimal valorrateio)
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            CodigoCentroCustoCredito = codigocentrocustocredito;
            ValorRateio = valorrateio;
        }

        public string Tipo
        {
            get { return "5320"; }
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

        public static Registro5320 Criar()
        {
            return new Registro5320();
        }

        protected Registro5320 Build()
        {
            return new Registro5320(CodigoCentroCustoDebito, CodigoCentroCustoCredito, ValorRateio);
        }      

        /// <summary>
        /// Mutates this object and then returns a copy, so
        /// Criar().ComCodigoCentroCustoDebito("D").ComCodigoCentroCustoCredito("C") yields one
        /// object with both codes.
        /// </summary>
        public Registro5320 ComCodigoCentroCustoDebito(string codigocentrocustodebito)
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;

            return Build();
        }

        public Registro5320 ComCodigoCentroCustoCredito(string codigocentrocustocredito)
        {
            CodigoCentroCustoCredito = codigocentrocustocredito;

            return Build();
        }

        public Registro5320 ComValorRateio(decimal valorrateio)
        {
            ValorRateio = valorrateio;

            return Build();
        }

        public string ObterLinha()
        {
            // Output columns: type code, debit code, credit code, ValorRateio via FormatarNumerico
            // with 2, then the delimiter. An unset ValorRateio prints from 0m.
            return Formatos.FormatarAlfanumerico(Tipo, 0) + 
            Formatos.FormatarAlfanumerico(CodigoCentroCustoDebito, 0) + 
            Formatos.FormatarAlfanumerico(CodigoCentroCustoCredito, 0) + 
            Formatos.FormatarNumerico(ValorRateio, 2) + 
            Formatos.Delimitador;
        }        
    }
}
