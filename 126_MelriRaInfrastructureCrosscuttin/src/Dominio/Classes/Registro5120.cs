/*
 * Models the "5120" record, a split with debit and credit cost-centre codes and an amount, held as
 * a child by Registro5110 through its ComRegistro5120 methods. Criar gives an empty instance, and
 * each Com… method sets its field on the current instance and returns a copy from Build.
 * ObterLinha writes the type, both codes and the amount, followed by Delimitador.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5120 : IRegistro
    {
        private Registro5120() { }

        private Registro5120(string codigocentrocustodebito,
                             string codigocentrocustocredito,
                             decimal valorrateio)
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            CodigoCentroCustoCredito = codigocentrocustocredito;
            ValorRateio = valorrateio;
        }

        public string Tipo => "5120";
        public string CodigoCentroCustoDebito { get; protected set; }
        public string CodigoCentroCustoCredito { get; protected set; }
        public decimal ValorRateio { get; protected set; }

        public static Registro5120 Criar() => new Registro5120();
        /// <summary>
        /// Copies all three fields into a new instance. Until they are set, ValorRateio is zero and
        /// both codes are null, and those values are what ObterLinha formats.
        /// </summary>
        protected Registro5120 Build() => new Registro5120(CodigoCentroCustoDebito, CodigoCentroCustoCredito, ValorRateio);
        public Registro5120 ComCodigoCentroCustoDebito(string codigocentrocustodebito)
        {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            return Build();
        }
        public Registro5120 ComCodigoCentroCustoCredito(string codigocentrocustocredito)
        {
            CodigoCentroCustoCredito = codigocentrocustocredito;
            return Build();
        }
        public Registro5120 ComValorRateio(decimal valorrateio)
        {
            ValorRateio = valorrateio;
            return Build();
        }

        /// <summary>
        /// Column order is type, debit code, credit code, then the amount through FormatarNumerico
        /// with 2.
        /// </summary>
        public string ObterLinha() => $"{Formatos.FormatarAlfanumerico(Tipo)}" +
                                      $"{Formatos.FormatarAlfanumerico(CodigoCentroCustoDebito)}" +
                                      $"{Formatos.FormatarAlfanumerico(CodigoCentroCustoCredito)}" +
                                      $"{Formatos.FormatarNumerico(ValorRateio, 2)}" +
                                      $"{Formatos.Delimitador}";
    }
}
