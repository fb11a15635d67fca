/*
 * Models one 5420 record holding two cost-centre code strings and a decimal apportionment value,
 * and renders it as a single text line. Criar starts an empty instance. Each Com method sets its
 * property on the receiver and then returns a fresh copy made by Build, so a chain such as
 * Criar().ComValorRateio(10m) ends on a new object while the intermediate objects also hold the
 * value. ObterLinha writes the type code and the fields in a fixed order, closed by
 * Formatos.Delimitador.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5420 : IRegistro
    {
        private Registro5420() { }

        private Registro5420(
            string codigocentrocustodebito,
            string codigocentrocustocredito,
            decimal valorrateio)
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            CodigoCentroCustoCredito = codigocentrocustocredito;
            ValorRateio = valorrateio;
        }

        public string Tipo => "5420";

        public string CodigoCentroCustoDebito { get; protected set; }

        public string CodigoCentroCustoCredito { get; protected set; }

        public decimal ValorRateio { get; protected set; }

        public static Registro5420 Criar()
        {
            return new Registro5420();
        }

        protected Registro5420 Build()
        {
            return new Registro5420(
                CodigoCentroCustoDebito,
                CodigoCentroCustoCredito,
                ValorRateio);
        }

        /// <summary>
        /// Changes the receiver as well as returning a copy, so an instance kept elsewhere also
        /// sees the new code.
        /// </summary>
        public Registro5420 ComCodigoCentroCustoDebito(string codigocentrocustodebito)
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            return Build();
        }

        public Registro5420 ComCodigoCentroCustoCredito(string codigocentrocustocredito)
        {
            CodigoCentroCustoCredito = codigocentrocustocredito;
            return Build();
        }

        public Registro5420 ComValorRateio(decimal valorrateio)
        {
            ValorRateio = valorrateio;
            return Build();
        }

        public string ObterLinha()
        {
            return $"{Formatos.FormatarAlfanumerico(Tipo, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(CodigoCentroCustoDebito, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(CodigoCentroCustoCredito, 0)}" +
                   $"{Formatos.FormatarNumerico(ValorRateio, 2)}" +
                   $"{Formatos.Delimitador}";
        }
    }
}
