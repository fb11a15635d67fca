/*
 * Holds one record of type 7631: debit and credit cost-center codes and an apportioned amount,
 * listed under a 7630 record through its Registro7631 collection. It is built by Criar and chained
 * Com calls. Each call updates this object and returns a copy from Build.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro7631 : IRegistro
    {
        private Registro7631() { }

        private Registro7631(string codigocentrocustodebito, string codigocentrocustocredito, decimal valorrateio)
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            CodigoCentroCustoCredito = codigocentrocustocredito;
            ValorRateio = valorrateio;
        }

        public string Tipo { get { return "7631"; } }

        public string CodigoCentroCustoDebito { get; protected set; }

        public string CodigoCentroCustoCredito { get; protected set; }

        public decimal ValorRateio { get; protected set; }

        public static Registro7631 Criar()
        {
            return new Registro7631();
        }

        /// <summary>
        /// Copies all three values into a new object; the receiver keeps the change already made by
        /// the Com method.
        /// </summary>
        protected Registro7631 Build()
        {
            return new Registro7631(CodigoCentroCustoDebito, CodigoCentroCustoCredito, ValorRateio);
        }

        public Registro7631 ComCodigoCentroCustoDebito(string codigocentrocustodebito)
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            return Build();
        }
        public Registro7631 ComCodigoCentroCustoCredito(string codigocentrocustocredito)
        {
            CodigoCentroCustoCredito = codigocentrocustocredito;
            return Build();
        }
        public Registro7631 ComValorRateio(decimal valorrateio)
        {
            ValorRateio = valorrateio;
            return Build();
        }

        /// <summary>
        /// Writes type, debit code, credit code and the amount through FormatarNumerico with 2,
        /// closed by Formatos.Delimitador.
        /// </summary>
        public string ObterLinha()
        {
            return Formatos.FormatarAlfanumerico(Tipo, 0) + Formatos.FormatarAlfanumerico(CodigoCentroCustoDebito, 0) + Formatos.FormatarAlfanumerico(CodigoCentroCustoCredito, 0) + Formatos.FormatarNumerico(ValorRateio, 2) + Formatos.Delimitador;
        }
    }
}
