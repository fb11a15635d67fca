/*
 * Models a C171 record holding a fuel tank identifier and the quantity stored there, and renders
 * them as a delimited line after the record code. Both getters validate on read by adding messages
 * to the inherited Erros.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC171Default : Registro, IRegistroC171
    {
        private string _numTanque;
        private decimal _qtde;

        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;
            }
        }

        public override string REG
        {
            get
            {
                return "C171";
            }
        }

        public virtual string NUM_TANQUE
        {
            get
            {
                // Null, empty or whitespace-only tank identifiers are flagged.
                if (string.IsNullOrWhiteSpace(_numTanque))
                {
                    Erros.Add("Campo Tanque onde foi armazenado o combustível não foi informado.");
                }

                return _numTanque;
            }

            set
            {
                _numTanque = value;
            }
        }

        public virtual decimal QTDE
        {
            get
            {
                // Zero or negative quantities are flagged; the value is still returned and
                // written.
                if (_qtde<=0)
                {
                    Erros.Add("Campo Quantidade ou volume inválido ou igual a zero.");
                }

                return _qtde;
            }

            set
            {
                _qtde = value;
            }
        }

        /// <summary>
        /// Reading NUM_TANQUE and QTDE here triggers their checks, so the messages are recorded by
        /// the time the line is built.
        /// </summary>
        public override string Layout()
        {
            var layout = Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true) +
                         Formatos.FormatarAlfanumericoSpedFiscal(NUM_TANQUE, 3, true, true) +
                         Formatos.FormatarNumericoSpedFiscal(QTDE, 0, 3, true) +
                         Formatos.Delimitador;

            return layout.Trim();
        }
    }
}
