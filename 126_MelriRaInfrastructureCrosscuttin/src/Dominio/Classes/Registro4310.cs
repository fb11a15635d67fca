/*
 * Represents record "4310": a debit cost-centre code, a credit cost-centre code and a decimal
 * amount, rendered as one line. Instances come from Criar plus chained Com calls; each call
 * updates the receiver and returns a full copy made by Build. Registro4300 keeps a collection of
 * these objects but does not print them in its own line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes {
    public class Registro4310 : IRegistro {
        private Registro4310() { }

        /// <summary>
        /// Build must pass the two codes in this order; they are both strings, so a swap would
        /// compile and invert debit and credit.
        /// </summary>
        private Registro4310(string codigocentrocustodebito, string codigocentrocustocredito, decimal valorrateio) {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            CodigoCentroCustoCredito = codigocentrocustocredito;
            ValorRateio = valorrateio;
        }

        public string Tipo { get { return "4310"; } }

        public string CodigoCentroCustoDebito { get; protected set; }
        public string CodigoCentroCustoCredito { get; protected set; }
        public decimal ValorRateio { get; protected set; }

        public static Registro4310 Criar() {
            return new Registro4310();
        }

        protected Registro4310 Build() {
            return new Registro4310(CodigoCentroCustoDebito, CodigoCentroCustoCredito, ValorRateio);
        }

        public Registro4310 ComCodigoCentroCustoDebito(string codigocentrocustodebito) {
            CodigoCentroCustoDebito = codigocentrocustodebito;
            return Build();
        }

        public Registro4310 ComCodigoCentroCustoCredito(string codigocentrocustocredito) {
            CodigoCentroCustoCredito = codigocentrocustocredito;
            return Build();
        }

        public Registro4310 ComValorRateio(decimal valorrateio) {
            ValorRateio = valorrateio;
            return Build();
        }

        /// <summary>
        /// Writes the type, the debit code, the credit code, then ValorRateio with 2 passed to
        /// FormatarNumerico, then the delimiter.
        /// </summary>
        public string ObterLinha() {
            return Formatos.FormatarAlfanumerico(Tipo, 0) + Formatos.FormatarAlfanumerico(CodigoCentroCustoDebito, 0) + 
                Formatos.FormatarAlfanumerico(CodigoCentroCustoCredito, 0) + Formatos.FormatarNumerico(ValorRateio, 2) + Formatos.Delimitador;
        }
    }
}
