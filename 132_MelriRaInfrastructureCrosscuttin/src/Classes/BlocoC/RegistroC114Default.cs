/*
 * Holds the fields of a C114 record and writes them out as one delimited line through Layout. The
 * getters check the model code, ECF_FAB, ECF_CX, the document number and the date. Each failing
 * read appends a message to Erros and still returns the stored value.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC114Default : Registro, IRegistroC114
    {
        private string _codMod;
        private string _ecfFab;
        private int _ecfCx;
        private int _numDoc;
        private DateTime _dtDoc;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "C114"; }
        }

        public virtual string COD_MOD
        {
            get
            {
                // Uses the same StringIn test against "02-2D-2E" as C113; a match is reported, but
                // the code is kept.
                if (_codMod.StringIn("02-2D-2E"))
                    Erros.Add("Campo Código do modelo inválido para o registro.");

                return _codMod;
            }
            set { _codMod = value; }
        }

        public virtual string ECF_FAB
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_ecfFab))
                    Erros.Add("Campo Número de série de fabricação do ECF não foi informado.");

                return _ecfFab;
            }
            set { _ecfFab = value; }
        }

        public virtual int ECF_CX
        {
            get
            {
                // Zero is treated as not informed; any nonzero value passes, negatives included.
                if (_ecfCx.Equals(0))
                    Erros.Add("Campo Código do modelo não foi informado.");

                return _ecfCx;
            }
            set { _ecfCx = value; }
        }

        public virtual int NUM_DOC
        {
            get
            {
                if (_numDoc.Equals(0))
                    Erros.Add("Campo Número do documento não foi informado.");

                return _numDoc;
            }
            set { _numDoc = value; }
        }

        public virtual DateTime DT_DOC
        {
            get
            {
                // Only the date part is compared, so the default DateTime is reported as missing.
                if (_dtDoc.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data do documento não foi informado.");

                return _dtDoc;
            }
            set { _dtDoc = value; }
        }

        public override string Layout()
        {
            // Each getter runs once here, so one Layout call adds at most one message per field,
            // and repeated calls add them again. ECF_CX and NUM_DOC are passed as integers to the
            // same formatter used for text.
            var registro =
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_MOD, 2, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(ECF_FAB, 21, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(ECF_CX, 3) +
                Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC, 6) +
                Formatos.FormatarDataSpedFiscal(DT_DOC);

            return (registro + Formatos.Delimitador).Trim();
        }
    }
}
