/*
 * Represents a record of type 1310 holding a debit cost-centre code, a credit cost-centre code and
 * an amount. It is built by chaining Criar and Com* setters, each of which returns a Build copy.
 * ObterLinha writes it as the type code, the two codes and the amount, followed by the delimiter.
 * Registro1300 holds a collection of these records in its Registro1310 property.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro1310 : IRegistro
    {
        /// <summary>
        /// Both codes start as null and the amount starts as zero.
        /// </summary>
        private Registro1310()
        {
                
        }

        private Registro1310(
            string codigocentrocustodebito,
            string codigocentrocustocredito,
            decimal valorrateio)
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            CodigoCentroCustoCredito = codigocentrocustocredito;
            ValorRateio = valorrateio;
        }

        public string Tipo => "1310";

        public string CodigoCentroCustoDebito { get; protected set; }

        public string CodigoCentroCustoCredito { get; protected set; }

        public decimal ValorRateio { get; protected set; }

        public static Registro1310 Criar()
        {
            return new Registro1310();
        }

        /// <summary>
        /// Copies the three current values into a separate instance. The instance that was changed
        /// keeps the same values.
        /// </summary>
        protected Registro1310 Build()
        {
            return new Registro1310(CodigoCentroCustoDebito, CodigoCentroCustoCredito, ValorRateio);
        }

        public Registro1310 ComCodigoCentroCustoDebito(string codigocentrocustodebito)
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;

            return Build();
        }

        public Registro1310 ComCodigoCentroCustoCredito(string codigocentrocustocredito)
        {
            CodigoCentroCustoCredito = codigocentrocustocredito;

            return Build();
        }

        public Registro1310 ComValorRateio(decimal valorrateio)
        {
            ValorRateio = valorrateio;

            return Build();
        }

        public string ObterLinha()
        {
            // The column order is type, debit code, credit code, then amount; changing the order
            // of the terms changes the line layout.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                   Formatos.FormatarAlfanumerico(CodigoCentroCustoDebito, 0) +
                   Formatos.FormatarAlfanumerico(CodigoCentroCustoCredito, 0) +
                   Formatos.FormatarNumerico(ValorRateio, 2) +
                   Formatos.Delimitador;
        }
    }
}
