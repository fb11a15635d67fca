/*
 * Models a 5520 record holding debit and credit cost-centre codes and an apportionment value, the
 * same shape as Registro5420 under a different type code. Registro5510 collects these through its
 * ComRegistro5520 overloads. Each Com method writes the receiver's property and returns a fresh
 * copy from Build, so a chain always ends on a new object. ObterLinha outputs the type, both codes
 * and the value, then Formatos.Delimitador.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5520 : IRegistro
    {
        private Registro5520() { }

        private Registro5520(
            string codigocentrocustodebito,
            string codigocentrocustocredito,
            decimal valorrateio)
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            CodigoCentroCustoCredito = codigocentrocustocredito;
            ValorRateio = valorrateio;
        }

        public string Tipo => "5520";

        public string CodigoCentroCustoDebito { get; protected set; }

        public string CodigoCentroCustoCredito { get; protected set; }

        public decimal ValorRateio { get; protected set; }

        public static Registro5520 Criar()
        {
            return new Registro5520();
        }

        /// <summary>
        /// Copies the three fields into a new instance through the private full constructor.
        /// </summary>
        protected Registro5520 Build()
        {
            return new Registro5520(
                CodigoCentroCustoDebito,
                CodigoCentroCustoCredito,
                ValorRateio);
        }

        public Registro5520 ComCodigoCentroCustoDebito(string codigocentrocustodebito)
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            return Build();
        }

        public Registro5520 ComCodigoCentroCustoCredito(string codigocentrocustocredito)
        {
            CodigoCentroCustoCredito = codigocentrocustocredito;
            return Build();
        }

        public Registro5520 ComValorRateio(decimal valorrateio)
        {
            ValorRateio = valorrateio;
            return Build();
        }

        /// <summary>
        /// ValorRateio uses precision argument 2. Codes that were never set remain null and reach
        /// FormatarAlfanumerico as null.
        /// </summary>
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
