/*
 * Holds an import-document type, its number, PIS and COFINS amounts and NUM_ACDRAW, and writes
 * them as one delimited line through Layout. Only the document number is checked: a blank number
 * adds a message to Erros.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC120Default : Registro, IRegistroC120
    {
        private string _numDocImp;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "C120"; }
        }

        public virtual DocumentoImportacao COD_DOC_IMP { get; set; }

        public virtual string NUM_DOC_IMP
        {
            get
            {
                // After the message is logged, the blank number is still returned and formatted.
                if (string.IsNullOrWhiteSpace(_numDocImp))
                    Erros.Add("Campo Número do documento de importação não foi informado.");

                return _numDocImp;
            }
            set { _numDocImp = value; }
        }

        public virtual decimal? PIS_IMP { get; set; }

        public virtual decimal? COFINS_IMP { get; set; }

        public virtual string NUM_ACDRAW { get; set; }

        public override string Layout()
        {
            // COD_DOC_IMP is written as its integer. The PIS and COFINS amounts are nullable and
            // are passed with an extra true argument, as the nullable C130 amounts are.
            var registro =
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal((int)COD_DOC_IMP, 1) +
                Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC_IMP, 12, true, true) +
                Formatos.FormatarNumericoSpedFiscal(PIS_IMP, 0, 2, true, true) +
                Formatos.FormatarNumericoSpedFiscal(COFINS_IMP, 0, 2, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(NUM_ACDRAW, 20, true, true);

            return (registro + Formatos.Delimitador).Trim();
        }
    }
}
