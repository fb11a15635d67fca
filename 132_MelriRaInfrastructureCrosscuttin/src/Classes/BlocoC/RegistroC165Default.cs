/*
 * Models one C165 record with a participant, vehicle, authorization code, pass number, time,
 * temperature, volumes, weights, driver name, CPF and state, written as a single line by Layout.
 * The vehicle id, weights and CPF have getters that check the stored value and append to Erros on
 * each read; the other fields are plain auto properties. CPF is checked through ValidadorCPFCNPJ,
 * and a blank CPF is treated as absent rather than as an error.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC165Default : Registro, IRegistroC165
    {
        /// <summary>
        /// These fields are read only through the checking getters, so a stored value is validated
        /// only when something reads the property, not when it is set.
        /// </summary>
        private string _veicId;
        private string _cpf;
        private decimal _pesoLiq;
        private decimal _pesoBrt;

        #region IRegistroC165 Members

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "C165"; }
        }

        public virtual string COD_PART { get; set; }

        public virtual string VEIC_ID
        {
            get
            {
                // Unlike C160, where VEIC_ID is unchecked, this record requires it; null, empty or
                // whitespace logs a message, but the value is still returned.
                if (string.IsNullOrWhiteSpace(_veicId))
                    Erros.Add("Campo Placa de identificação do veículo não foi informado.");

                return _veicId;
            }
            set
            {
                _veicId = value;
            }
        }

        public virtual string COD_AUT { get; set; }
        public virtual string NR_PASSE { get; set; }
        /// <summary>
        /// HORA and TEMPER have no checks; TEMPER is nullable so it can be left unset.
        /// </summary>
        public virtual DateTime HORA { get; set; }
        public virtual decimal? TEMPER { get; set; }
        public virtual int QTD_VOL { get; set; }

        public virtual decimal PESO_BRT
        {
            get
            {
                // Only a negative weight logs; zero is accepted here and in PESO_LIQ.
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

        public virtual string NOM_MOT { get; set; }
        public virtual string CPF
        {
            get
            {
                // A blank CPF returns string.Empty, so a stored null never reaches Layout and the
                // validator is not called.
                if (string.IsNullOrWhiteSpace(_cpf))
                    return string.Empty;

                // When the validator rejects the value, a message is logged, and the rejected
                // value is still returned and written into the line.
                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cpf))
                    Erros.Add("Campo CPF inválido.");

                return _cpf;
            }
            set
            {
                _cpf = value;
            }
        }        
        public virtual string UF_ID { get; set; }

        #endregion

        #region IRegistro Members

        /// <summary>
        /// Field order matches the record layout; HORA uses the time formatter, and TEMPER has one
        /// decimal and keeps its formatting, so a minus sign stays. Reading VEIC_ID, the weights and
        /// CPF here may add messages to Erros on each call.
        /// </summary>
        public override string Layout()
        {
            return ("" 
                + REG.FormatarAlfanumericoSpedFiscal(4)
                + COD_PART.FormatarAlfanumericoSpedFiscal(60)
                + VEIC_ID.FormatarAlfanumericoSpedFiscal(7)
                + COD_AUT.FormatarAlfanumericoSpedFiscal(255)
                + NR_PASSE.FormatarAlfanumericoSpedFiscal(255)
                + HORA.FormatarHoraSpedFiscal()
                + TEMPER.FormatarNumericoSpedFiscal(0, 1, removerFormatacao: false)
                + QTD_VOL.FormatarAlfanumericoSpedFiscal(0)
                + PESO_BRT.FormatarNumericoSpedFiscal(0, 2)
                + PESO_LIQ.FormatarNumericoSpedFiscal(0, 2)
                + NOM_MOT.FormatarAlfanumericoSpedFiscal(60)
                + CPF.FormatarAlfanumericoSpedFiscal(11)
                + UF_ID.FormatarAlfanumericoSpedFiscal(2)
                + Formatos.Delimitador).Trim();
        }

        #endregion
    }
}
