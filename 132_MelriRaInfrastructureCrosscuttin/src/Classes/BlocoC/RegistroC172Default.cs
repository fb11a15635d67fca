/*
 * Models a mandatory C172 record with the ISSQN base, rate and amount, and writes them as a
 * delimited line. Each of the three getters appends a message to the inherited Erros when its
 * value is negative, so reading them in Layout records the problems while the text is built.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC172Default : Registro, IRegistroC172
    {
        private decimal _vlBcIssqn;
        private decimal _aliqIssqn;
        private decimal _vlIssqn;

        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                // Marked Obrigatorio, unlike the other records here, which are Opcional.
                return TipoDeOcorrencia.Obrigatorio;
            }
        }

        public override string REG
        {
            get
            {
                return "C172";
            }
        }

        public virtual decimal VL_BC_ISSQN
        {
            get
            {
                // Only negative values are flagged; zero is accepted, here and in the other two
                // ISSQN getters.
                if (_vlBcIssqn<0)
                {
                    Erros.Add("Campo Valor da base de cálculo do ISSQN inválido.");
                }

                return _vlBcIssqn;
            }

            set
            {
                _vlBcIssqn = value;
            }
        }

        public virtual decimal ALIQ_ISSQN
        {
            get
            {
                if (_aliqIssqn<0)
                {
                    Erros.Add("Campo Alíquota do ISSQN inválido.");
                }

                return _aliqIssqn;
            }

            set
            {
                _aliqIssqn = value;
            }
        }

        public virtual decimal VL_ISSQN
        {
            get
            {
                if (_vlIssqn < 0)
                {
                    Erros.Add("Campo Valor do ISSQN inválido.");
                }

                return _vlIssqn;
            }

            set
            {
                _vlIssqn = value;
            }
        }

        /// <summary>
        /// Fields appear in the order base, rate, amount; the rate is formatted with arguments 6, 2
        /// and the two values with 0, 2.
        /// </summary>
        public override string Layout()
        {
            var layout = Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true) +
                         Formatos.FormatarNumericoSpedFiscal(VL_BC_ISSQN, 0, 2, true) +
                         Formatos.FormatarNumericoSpedFiscal(ALIQ_ISSQN, 6, 2, true) +
                         Formatos.FormatarNumericoSpedFiscal(VL_ISSQN, 0, 2, true) +
                         Formatos.Delimitador;

            return layout.Trim();
        }
    }
}
