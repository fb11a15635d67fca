/*
 * Carries three decimal values for a record of type 1200. Criar gives an instance with all three
 * at zero. Each Com* setter stores its value on the current instance and returns a new copy from
 * Build. ObterLinha writes the type code and the three values in order, followed by the delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro1200 : IRegistro
    {
        /// <summary>
        /// All three values start at zero; only Criar calls this.
        /// </summary>
        private Registro1200()
        {
                
        }

        private Registro1200(
            decimal basecalculoicmssimplesnacional, 
            decimal aliquotaicmssimplesnacional, 
            decimal valoricmssimplesnacional)
        {
            BaseCalculoIcmsSimplesNacional = basecalculoicmssimplesnacional;
            AliquotaIcmsSimplesNacional = aliquotaicmssimplesnacional;
            ValorIcmsSimplesNacional = valoricmssimplesnacional;
        }

        public string Tipo => "1200";

        public decimal BaseCalculoIcmsSimplesNacional { get; protected set; }

        public decimal AliquotaIcmsSimplesNacional { get; protected set; }

        public decimal ValorIcmsSimplesNacional { get; protected set; }

        public static Registro1200 Criar()
        {
            return new Registro1200();
        }

        /// <summary>
        /// Copies the three values into a new instance. The constructor's parameters must follow
        /// the order of these arguments.
        /// </summary>
        protected Registro1200 Build()
        {
            return new Registro1200(BaseCalculoIcmsSimplesNacional, AliquotaIcmsSimplesNacional, ValorIcmsSimplesNacional);
        }

        public Registro1200 ComBaseCalculoIcmsSimplesNacional(decimal basecalculoicmssimplesnacional)
        {
            BaseCalculoIcmsSimplesNacional = basecalculoicmssimplesnacional;

            return Build();
        }

        public Registro1200 ComAliquotaIcmsSimplesNacional(decimal aliquotaicmssimplesnacional)
        {
            AliquotaIcmsSimplesNacional = aliquotaicmssimplesnacional;

            return Build();
        }

        public Registro1200 ComValorIcmsSimplesNacional(decimal valoricmssimplesnacional)
        {
            ValorIcmsSimplesNacional = valoricmssimplesnacional;

            return Build();
        }

        public string ObterLinha()
        {
            // The order here fixes the column order: base, rate, then amount. The rate goes
            // through the same FormatarNumerico call with 2 as the other two values.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                   Formatos.FormatarNumerico(BaseCalculoIcmsSimplesNacional, 2) +
                   Formatos.FormatarNumerico(AliquotaIcmsSimplesNacional, 2) +
                   Formatos.FormatarNumerico(ValorIcmsSimplesNacional, 2) +
                   Formatos.Delimitador;
        }
    }
}
