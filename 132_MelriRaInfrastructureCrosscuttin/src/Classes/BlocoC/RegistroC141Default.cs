/*
 * Models one C141 installment record with a number, due date and amount, and produces its line
 * through Layout. The DT_VCTO and VL_PARC getters check their values and add messages to Erros on
 * every read, so calling Layout runs these checks.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC141Default : Registro, IRegistroC141
    {
        private decimal _vlParc;
        private DateTime _dtVcto;
        #region IRegistroC141 Members

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "C141"; }
        }

        public virtual int NUM_PARC { get; set; }

        public virtual DateTime DT_VCTO
        {
            get
            {
                // Only the date part is compared, so an unset DateTime (whose default equals
                // MinValue) and any time on that first day both count as missing; the value is
                // still returned.
                if (_dtVcto.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data do vencimento não foi informado.");

                return _dtVcto;
            }
            set
            {
                _dtVcto = value;
            }
        }

        public virtual decimal VL_PARC
        {
            get
            {
                // Zero is accepted; only a negative amount logs a message.
                if (_vlParc < 0)
                    Erros.Add("Campo Valor da parcela a receber/pagar inválido.");

                return _vlParc;
            }
            set
            {
                _vlParc = value;
            }
        }

        #endregion

        #region IRegistro Members

        public override string Layout()
        {
            // NUM_PARC is passed width 2, and the due date goes through the date formatter rather
            // than the alphanumeric one.
            return (""
                    + REG.FormatarAlfanumericoSpedFiscal(4)
                    + NUM_PARC.FormatarAlfanumericoSpedFiscal(2)
                    + DT_VCTO.FormatarDataSpedFiscal()
                    + VL_PARC.FormatarNumericoSpedFiscal(0, 2)
                    + Formatos.Delimitador).Trim();
        }

        #endregion
    }
}
