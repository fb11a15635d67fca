/*
 * Models a C176 record describing an item's last entry document: model code, number, series, date,
 * participant and unit values, rendered as one delimited line. Four getters validate on read and
 * append a message to the inherited Erros instead of throwing. Layout reads all of them, so it
 * records every problem it meets while producing the text. SER_ULT_E and the three amounts are
 * plain properties and are never checked.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC176Default : Registro, IRegistroC176
    {
        private string _codModUltE;
        private int _numDocUltE;
        private DateTime _dtUltE;
        private string _codPartUltE;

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
                return "C176";
            }
        }

        public virtual string COD_MOD_ULT_E
        {
            get
            {
                // The code is flagged unless HelperString.StringIn accepts it against the array,
                // whose single entry is the text 01-55.
                if (!HelperString.StringIn(_codModUltE, new[] { "01-55" }))
                {
                    Erros.Add("Campo Código do modelo inválido para o registro.");
                }

                return _codModUltE;
            }

            set
            {
                _codModUltE = value;
            }
        }

        public virtual int NUM_DOC_ULT_E
        {
            get
            {
                // Zero or negative document numbers are flagged as not informed.
                if (_numDocUltE<=0)
                {
                    Erros.Add("Campo Número do documento fiscal relativa a última entrada não foi informado.");
                }

                return _numDocUltE;
            }

            set
            {
                _numDocUltE = value;
            }
        }

        public virtual string SER_ULT_E
        {
            get;set;
        }

        public virtual DateTime DT_ULT_E
        {
            get
            {
                // A DateTime field that was never assigned defaults to DateTime.MinValue, so an
                // unset date is caught here. Because .Date is compared, any time on that same day
                // is caught too.
                if (_dtUltE.Date == DateTime.MinValue.Date)
                {
                    Erros.Add("Campo Data do documento relativa a última entrada não foi informado.");
                }

                return _dtUltE;
            }

            set
            {
                _dtUltE = value;
            }
        }

        public virtual string COD_PART_ULT_E
        {
            get
            {
                // Null, empty or whitespace-only codes are flagged.
                if (string.IsNullOrWhiteSpace(_codPartUltE))
                {
                    Erros.Add("Campo Código do participante relativa a última entrada não foi informado.");
                }

                return _codPartUltE;
            }

            set
            {
                _codPartUltE = value;
            }
        }

        public virtual decimal QUANT_ULT_E
        {
            get;set;
        }

        public virtual decimal VL_UNIT_ULT_E
        {
            get;set;
        }

        public virtual decimal VL_UNIT_BC_ST
        {
            get;set;
        }

        /// <summary>
        /// COD_MOD_ULT_E gets width 2 and COD_PART_ULT_E width 60; the date goes through
        /// FormatarDataSpedFiscal rather than the alphanumeric formatter.
        /// </summary>
        public override string Layout()
        {
            var layout = Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true) +
                         Formatos.FormatarAlfanumericoSpedFiscal(COD_MOD_ULT_E, 2, true, true) +
                         Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC_ULT_E, 9) +
                         Formatos.FormatarAlfanumericoSpedFiscal(SER_ULT_E, 3, true, true) +
                         Formatos.FormatarDataSpedFiscal(DT_ULT_E) +
                         Formatos.FormatarAlfanumericoSpedFiscal(COD_PART_ULT_E, 60, true, true) +
                         Formatos.FormatarNumericoSpedFiscal(QUANT_ULT_E, 0, 3, true) +
                         Formatos.FormatarNumericoSpedFiscal(VL_UNIT_ULT_E, 0, 3, true) +
                         Formatos.FormatarNumericoSpedFiscal(VL_UNIT_BC_ST, 0, 3, true) +
                         Formatos.Delimitador;

            return layout.Trim();
        }
    }
}
