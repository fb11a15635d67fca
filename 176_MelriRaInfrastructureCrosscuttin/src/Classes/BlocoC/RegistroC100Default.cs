/*
 * Models one C100 fiscal-document record of the EFD Contribuições file. Setters store raw values,
 * and getters check them on read, adding messages to the inherited Erros list and returning null
 * for most fields when the document is cancelled. Layout reads every field in output order to
 * build the text line, so calling it runs all the checks. Child C110, C120, C170 and C175 records
 * are created by the Criar methods, attached only through the Adicionar methods, and included in
 * Contador.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public sealed class RegistroC100Default : Registro, IRegistroC100
    {
        /// <summary>
        /// Starts all four child lists empty so the Adicionar methods can append without a null
        /// check; the public setters can still replace a list with null, which Contador allows for.
        /// </summary>
        public RegistroC100Default()
        {
            RegistroC110 = new List<IRegistroC110>();
            RegistroC120 = new List<IRegistroC120>();
            RegistroC170 = new List<IRegistroC170>();
            RegistroC175 = new List<IRegistroC175>();
        }

        #region Propriedades Complementares

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        #endregion

        #region Implementação de IRegistroC100

        /// <summary>
        /// Backing fields hold values exactly as set. All checks and cancellation blanking happen
        /// in the getters, so a field may hold a value that its getter later flags or hides.
        /// </summary>
        private string _codPart;
        private string _codMod;
        private SituacaoDoDocumentoFiscal _codSit;
        private long _numDoc;
        private string _chvNfe;
        private DateTime? _dtDoc;
        private DateTime? _dtEs;
        private decimal? _vlDoc;
        private EmitenteDoDocumentoFiscal _indEmit;
        private TipoDeOperacao _indOper;
        private decimal? _vlBcImcsSt;
        private decimal? _vlIcmsSt;
        private decimal? _vlIpi;
        private IndicadorFormaPagamento? _indPgto;
        private decimal? _vlDesc;
        private decimal? _vlAbatNt;
        private decimal? _vlMerc;
        private ModalidadeFrete? _indFrt;
        private decimal? _vlFrt;
        private decimal? _vlSeg;
        private decimal? _vlOutDa;
        private decimal? _vlBcIcms;
        private decimal? _vlIcms;
        private decimal? _vlPis;
        private decimal? _vlCofins;
        private decimal? _vlPisSt;
        private decimal? _vlCofinsSt;

        public override string REG
        {
            get { return "C100"; }
        }

        public TipoDeOperacao IND_OPER
        {
            get { return _indOper; }
            set { _indOper = value; }
        }

        /// <summary>
        /// Each read checks the pair again and adds a new message when a third-party-issued
        /// document is marked as an entry operation. The check reads the IND_OPER backing field
        /// directly, so it does not depend on which property is read first.
        /// </summary>
        public EmitenteDoDocumentoFiscal IND_EMIT
        {
            get
            {
                if (_indEmit == EmitenteDoDocumentoFiscal.EmissaoDeTerceiros && _indOper == TipoDeOperacao.Entrada)
                {
                    base.Erros.Add("Campo Indicador do tipo de operação inválido.");
                }
                return _indEmit;
            }
            set { _indEmit = value; }
        }

        /// <summary>
        /// Order matters here. Model 65 returns null before any check, a blank code is reported
        /// next, and only then does a cancelled document return null, so a cancelled document with
        /// no participant still records the error. Reading COD_MOD and COD_SIT here also runs their
        /// own checks each time.
        /// </summary>
        public string COD_PART
        {
            get
            {
                if (HelperBool.In(COD_MOD, "65")) return null;

                if (string.IsNullOrWhiteSpace(_codPart))
                {
                    base.Erros.Add("Campo Código do participante não foi informado.");
                }

                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;

                return _codPart;
            }
            set { _codPart = value; }
        }

        /// <summary>
        /// Checked with HelperString.StringIn against the list "01-1B-04-55". An invalid model is
        /// reported but still returned, so Layout writes it anyway. COD_PART and the three model-65
        /// amount getters read this property, so its check can run several times during one Layout
        /// call.
        /// </summary>
        public string COD_MOD
        {
            get
            {
                if (!HelperString.StringIn(_codMod, "01-1B-04-55"))
                {
                    base.Erros.Add("Campo Código do modelo inválido para o registro.");
                }
                return _codMod;
            }
            set { _codMod = value; }
        }

        /// <summary>
        /// Read by most other getters, so this check runs again on each of those reads and adds its
        /// message each time for a denied or unused-number code outside model 55.
        /// </summary>
        public SituacaoDoDocumentoFiscal COD_SIT
        {
            get
            {
                // Denied documents and unused numbers are allowed only for model 55; for other
                // models the code is reported and still returned.
                if (_codSit == SituacaoDoDocumentoFiscal.Denegado ||
                    _codSit == SituacaoDoDocumentoFiscal.NumeracaoInutilizada)
                {
                    if (!HelperString.StringIn(_codMod, "55"))
                    {
                        base.Erros.Add("Campo Código da situação inválido para o registro.");
                    }
                }
                return _codSit;
            }
            set { _codSit = value; }
        }

        public string SER { get; set; }

        /// <summary>
        /// Zero, the default for long, is treated as not informed and reported; the value is still
        /// returned and written.
        /// </summary>
        public long NUM_DOC
        {
            get
            {
                if (_numDoc == 0)
                {
                    base.Erros.Add("Campo Número do documento não foi informado.");
                }
                return _numDoc;
            }
            set { _numDoc = value; }
        }

        /// <summary>
        /// The access key is required only when the model passes the "55" check. For other models a
        /// blank key is accepted without a message and returned as is.
        /// </summary>
        public string CHV_NFE
        {
            get
            {
                if (HelperString.StringIn(_codMod, "55") && string.IsNullOrWhiteSpace(_chvNfe))
                {
                    base.Erros.Add("Campo Chave da NFe não foi informado.");
                }
                return _chvNfe;
            }
            set { _chvNfe = value; }
        }

        /// <summary>
        /// A cancelled status per COD_SIT returns null, which sends Layout to its empty-field
        /// branch for this date.
        /// </summary>
        public DateTime? DT_DOC
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return _dtDoc;
            }
            set { _dtDoc = value; }
        }

        /// <summary>
        /// The comparison is lifted over nullables, so it is false and reports nothing when either
        /// date is missing. For example, a document date of the 10th and an entry date of the 9th
        /// reports the error. The check comes before the cancellation test, so cancelled documents
        /// are still checked. A null _dtEs converts to an empty string, so the final test returns
        /// null for null and the stored date otherwise.
        /// </summary>
        public DateTime? DT_E_S
        {
            get
            {
                if (_dtEs < _dtDoc)
                {
                    base.Erros.Add("Campo Data de entrada ou saída não pode ser menor que a data do documento.");
                }

                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;

                return !string.IsNullOrWhiteSpace(_dtEs.ToString()) ? _dtEs : null;
            }
            set { _dtEs = value; }
        }

        /// <summary>
        /// A null amount compares false against zero, so only a negative value that has been set is
        /// reported. For example, -1.00 is flagged and, if the document is not cancelled, still
        /// returned and written.
        /// </summary>
        public decimal? VL_DOC
        {
            get
            {
                if (_vlDoc < 0)
                {
                    base.Erros.Add("Campo Valor total do documento fiscal inválido.");
                }

                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;

                return _vlDoc;
            }
            set { _vlDoc = value; }
        }

        /// <summary>
        /// This getter and the amount and indicator getters after it follow one rule: null for a
        /// cancelled document, the stored value otherwise.
        /// </summary>
        public IndicadorFormaPagamento? IND_PGTO
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return _indPgto;
            }
            set { _indPgto = value; }
        }

        public decimal? VL_DESC
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return _vlDesc;
            }
            set { _vlDesc = value; }
        }

        public decimal? VL_ABAT_NT
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return _vlAbatNt;
            }
            set { _vlAbatNt = value; }
        }

        public decimal? VL_MERC
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return _vlMerc;
            }
            set { _vlMerc = value; }
        }

        public ModalidadeFrete? IND_FRT
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return _indFrt;
            }
            set { _indFrt = value; }
        }

        public decimal? VL_FRT
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return _vlFrt;
            }
            set { _vlFrt = value; }
        }

        public decimal? VL_SEG
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return _vlSeg;
            }
            set { _vlSeg = value; }
        }

        public decimal? VL_OUT_DA
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return _vlOutDa;
            }
            set { _vlOutDa = value; }
        }

        public decimal? VL_BC_ICMS
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return _vlBcIcms;
            }
            set { _vlBcIcms = value; }
        }

        public decimal? VL_ICMS
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return _vlIcms;
            }
            set { _vlIcms = value; }
        }

        /// <summary>
        /// Model 65 also hides the ICMS-ST base, ICMS-ST and IPI amounts. This test runs after the
        /// cancellation test, so both cases yield null.
        /// </summary>
        public decimal? VL_BC_ICMS_ST
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return HelperBool.In(COD_MOD, "65") ? (decimal?)null : _vlBcImcsSt;
            }
            set { _vlBcImcsSt = value; }
        }

        public decimal? VL_ICMS_ST
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return HelperBool.In(COD_MOD, "65") ? (decimal?)null : _vlIcmsSt;
            }
            set { _vlIcmsSt = value; }
        }

        public decimal? VL_IPI
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return HelperBool.In(COD_MOD, "65") ? (decimal?)null : _vlIpi;
            }
            set { _vlIpi = value; }
        }

        public decimal? VL_PIS
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return _vlPis;
            }
            set { _vlPis = value; }
        }

        public decimal? VL_COFINS
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return _vlCofins;
            }
            set { _vlCofins = value; }
        }

        public decimal? VL_PIS_ST
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return _vlPisSt;
            }
            set { _vlPisSt = value; }
        }

        public decimal? VL_COFINS_ST
        {
            get
            {
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) return null;
                return _vlCofinsSt;
            }
            set { _vlCofinsSt = value; }
        }

        public List<IRegistroC110> RegistroC110 { get; set; }

        /// <summary>
        /// Only creates a detached child; it is not part of this record or its count until passed
        /// to AdicionarRegistroC110. The same pattern holds for C120, C170 and C175.
        /// </summary>
        public IRegistroC110 CriarRegistroC110()
        {
            return new RegistroC110Default();
        }

        /// <summary>
        /// Appends with no null or duplicate check, so one instance added twice is counted twice in
        /// Contador.
        /// </summary>
        public void AdicionarRegistroC110(IRegistroC110 registroC110)
        {
            RegistroC110.Add(registroC110);
        }

        public List<IRegistroC120> RegistroC120 { get; set; }

        public IRegistroC120 CriarRegistroC120()
        {
            return new RegistroC120Default();
        }

        public void AdicionarRegistroC120(IRegistroC120 registroC120)
        {
            RegistroC120.Add(registroC120);
        }

        public List<IRegistroC170> RegistroC170 { get; set; }

        public IRegistroC170 CriarRegistroC170()
        {
            return new RegistroC170Default();
        }

        public void AdicionarRegistroC170(IRegistroC170 registroC170)
        {
            RegistroC170.Add(registroC170);
        }

        public List<IRegistroC175> RegistroC175 { get; set; }

        public IRegistroC175 CriarRegistroC175()
        {
            return new RegistroC175Default();
        }

        public void AdicionarRegistroC175(IRegistroC175 registroC175)
        {
            RegistroC175.Add(registroC175);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Fields are concatenated in the record's fixed order, and each property is read directly
        /// once here. Erros therefore fills in that order, plus the repeated COD_MOD and COD_SIT
        /// checks triggered from inside other getters. Enum fields are written through their int
        /// values, and the trailing Trim removes surrounding whitespace from the whole line.
        /// </summary>
        public override string Layout()
        {
            // Null dates make the MinValue comparison false, and null indicator enums fail
            // HasValue, so cancelled documents take the empty alphanumeric branch for those
            // fields. Null amounts are passed directly to the numeric formatter.
            return (string.Empty +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                    Formatos.FormatarNumericoEfdContribuicoes((int)IND_OPER, 1) +
                    Formatos.FormatarNumericoEfdContribuicoes((int)IND_EMIT, 1) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(COD_PART, 60) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(COD_MOD, 2) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes((int)COD_SIT, 2, Direcao.Esquerda, '0') +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(SER, 3) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(NUM_DOC, 9) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(CHV_NFE, 44) +
                    (DT_DOC > DateTime.MinValue ? Formatos.FormatarDataEfdContribuicoes(DT_DOC) : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1)) +
                    (DT_E_S > DateTime.MinValue ? Formatos.FormatarDataEfdContribuicoes(DT_E_S) : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1)) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_DOC, 0, 2) +
                    (IND_PGTO.HasValue ? Formatos.FormatarNumericoEfdContribuicoes((int)IND_PGTO.Value, 1) : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1)) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_DESC, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_ABAT_NT, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_MERC, 0, 2) +
                    (IND_FRT.HasValue ? Formatos.FormatarNumericoEfdContribuicoes((int)IND_FRT.Value, 1) : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1)) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_FRT, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_SEG, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_OUT_DA, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_BC_ICMS, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_ICMS, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_BC_ICMS_ST, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_ICMS_ST, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_IPI, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_PIS, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_PIS_ST, 0, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS_ST, 0, 2) +
                    Formatos.Delimitador).Trim();
        }

        /// <summary>
        /// Adds each child's own Contador to the base count. For example, if the base gives 1 and
        /// there are two C170 children counting 1 each, the result is 3. A list replaced with null
        /// through its setter adds 0.
        /// </summary>
        public override int Contador
        {
            get
            {
                return base.Contador
                    + (RegistroC110 == null ? 0 : RegistroC110.Sum(r => r.Contador))
                    + (RegistroC120 == null ? 0 : RegistroC120.Sum(r => r.Contador))
                    + (RegistroC170 == null ? 0 : RegistroC170.Sum(r => r.Contador))
                    + (RegistroC175 == null ? 0 : RegistroC175.Sum(r => r.Contador))
                    ;
            }
        }

        #endregion
    }
}
