/*
 * Models one C160 transport record with a participant code, vehicle id, volume count, gross and
 * net weight, and state id, written as one line by Layout. Only the two weights are checked: their
 * getters add a message to Erros when negative, each time they are read, and Layout reads both.
 * The text fields have no checks and go straight to the formatter.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC160Default : Registro, IRegistroC160
    {
        private decimal _pesoBrt;
        private decimal _pesoLiq;

        #region IRegistroC160 Members

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "C160"; }
        }

        public virtual string COD_PART { get; set; }

        public virtual string VEIC_ID { get; set; }

        public virtual int QTD_VOL { get; set; }

        public virtual decimal PESO_BRT
        {
            get
            {
                // Zero weight passes, and no check compares gross weight against net weight.
                if (_pesoBrt < 0)
                    Erros.Add("Campo Peso bruto inválido.");

                return _pesoBrt;
            }
            set
            {
                _pesoBrt = value;
            }
        }

        public virtual decimal PESO_LIQ
        {
            get
            {
                if (_pesoLiq < 0)
                    Erros.Add("Campo Peso líquido inválido.");

                return _pesoLiq;
            }
            set
            {
                _pesoLiq = value;
            }
        }

        public virtual string UF_ID { get; set; }
        #endregion

        #region IRegistro Members

        public override string Layout()
        {
            // QTD_VOL is passed width 0, unlike the fixed widths given to the text fields; both
            // weights use two decimals.
            return ("" 
                + REG.FormatarAlfanumericoSpedFiscal(4)
                + COD_PART.FormatarAlfanumericoSpedFiscal(60)
                + VEIC_ID.FormatarAlfanumericoSpedFiscal(7)
                + QTD_VOL.FormatarAlfanumericoSpedFiscal(0)
                + PESO_BRT.FormatarNumericoSpedFiscal(0, 2)
                + PESO_LIQ.FormatarNumericoSpedFiscal(0, 2)
                + UF_ID.FormatarAlfanumericoSpedFiscal(2)
                + Formatos.Delimitador).Trim();
        }

        #endregion
    }
}
