/*
 * Holds the fields of a C113 record, checks several of them as they are read, and writes them out
 * as one delimited line through Layout. The checks never throw: they append a message to Erros and
 * return the stored value, except CHV_DOCe, which may clear its key. Because the checks sit in
 * getters, the order in which Layout reads the fields is the order in which messages are appended.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC113Default : Registro, IRegistroC113
    {
        private string _codPart;
        private string _codMod;
        private long _numDoc;
        private DateTime _dtDoc;
        private string _chvNfe;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "C113"; }
        }

        public TipoDeOperacao IND_OPER { get; set; }

        public EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        public virtual string COD_PART
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_codPart))
                    Erros.Add("Campo Código do participante não foi informado.");

                return _codPart;
            }
            set { _codPart = value; }
        }

        public virtual string COD_MOD
        {
            get
            {
                // StringIn is given the single string "02-2D-2E"; on a match the model code is
                // reported as not allowed here but is still returned.
                if (_codMod.StringIn("02-2D-2E"))
                    Erros.Add("Campo Código do modelo inválido para o registro.");

                return _codMod;
            }
            set { _codMod = value; }
        }

        public string SER { get; set; }
        public string SUB { get; set; }

        public virtual long NUM_DOC
        {
            get
            {
                // Only zero counts as missing; a negative number passes.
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
                // Only the date part is compared, so an unset (default) DateTime is caught.
                if (_dtDoc.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data do documento não foi informado.");

                return _dtDoc;
            }
            set { _dtDoc = value; }
        }

        public string CHV_DOCe
        {
            get
            {
                // Models 55 and 65 require a key, so a blank key logs a message.
                if (_codMod.Equals("55") || _codMod.Equals("65"))
                {
                    if (string.IsNullOrWhiteSpace(_chvNfe))
                        Erros.Add("Campo Chave da NFe não foi informado.");
                }

                // This reads COD_MOD through its getter, so that check runs again here. For any
                // model other than 55, 57 or 65, the stored key is overwritten with an empty
                // string; for example, a key set for model 01 is discarded for good and written as
                // empty. Model 57 keeps its key, but a blank key for model 57 is not reported.
                if (!HelperBool.In(COD_MOD, "55", "57", "65"))
                    _chvNfe = string.Empty;

                return _chvNfe;
            }
            set { _chvNfe = value; }
        }

        public override string Layout()
        {
            // The two enum fields are written as their integer values.
            var registro =
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal((int)IND_OPER, 1) +
                Formatos.FormatarAlfanumericoSpedFiscal((int)IND_EMIT, 1) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_PART, 60, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_MOD, 2, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(SER, 4, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(SUB, 3, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC, 6) +
                Formatos.FormatarDataSpedFiscal(DT_DOC) +
                Formatos.FormatarAlfanumericoSpedFiscal(CHV_DOCe, 44, true, true);

            return (registro + Formatos.Delimitador).Trim();
        }
    }
}
