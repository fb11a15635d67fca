/*
 * Represents one D100 transport document line, storing its fields and validating many of them
 * inside their getters. A getter that finds a missing or invalid value appends a message to Erros
 * but still returns the value, so validation happens as a side effect of reading, most often
 * during Layout. Several getters depend on COD_SIT or on the model code, and blank fields for
 * cancelled documents or for models other than 57. Child D190 and D195 records are attached
 * through the Adicionar methods and counted by Contador.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoD
{
    public class RegistroD100Default : Registro, IRegistroD100
    {
        public RegistroD100Default()
        {
            RegistroD190 = new List<IRegistroD190>();
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "D100"; }
        }

        public TipoDeOperacao IND_OPER { get; set; }
        public EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        private string _codPart;
        public string COD_PART
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_codPart))
                    Erros.Add("Campo Código do participante não foi informado.");
                return _codPart;
            }
            set { _codPart = value; }
        }

        private string _codMod;
        public string COD_MOD
        {
            get
            {
                // The stored model is checked with HelperString.StringIn against the listed codes;
                // on a miss an error is recorded and the value is still returned.
                if (!HelperString.StringIn(_codMod,
                    new[]
                    {"07-08-8B-09-10-11-26-27-57-67"}))
                    Erros.Add("Campo Código do modelo inválido para o registro.");
                return _codMod;
            }
            set { _codMod = value; }
        }

        private SituacaoDoDocumentoFiscal _codSit;
        public SituacaoDoDocumentoFiscal COD_SIT
        {
            get
            {
                // Denied documents and unused numbers are rejected for this record,
                // but the value is still returned and written.
                if (_codSit == SituacaoDoDocumentoFiscal.Denegado ||
                    _codSit == SituacaoDoDocumentoFiscal.NumeracaoInutilizada)
                {
                    Erros.Add("Campo Código da situação inválido para o registro.");
                }
                // DT_DOC, VL_DOC, IND_FRT and VL_SERV read COD_SIT rather than _codSit, so with a
                // Denegado or NumeracaoInutilizada status each of those reads appends this message
                // again.
                return _codSit;
            }
            set { _codSit = value; }
        }
        public string SER { get; set; }
        public string SUB { get; set; }

        private long _numDoc;
        public long NUM_DOC
        {
            get
            {
                // A value of 0, which is also the default for an unset long, counts as not
                // informed.
                if (_numDoc.Equals(0))
                    Erros.Add("Campo Número do documento não foi informado.");
                return _numDoc;
            }
            set { _numDoc = value; }
        }

        private string _chvCte;
        public string CHV_CTE
        {
            get
            {
                // The key is required for every status except NumeracaoInutilizada. The field is
                // read directly, so this check adds no COD_SIT message.
                if (_codSit != SituacaoDoDocumentoFiscal.NumeracaoInutilizada && string.IsNullOrWhiteSpace(_chvCte))
                    Erros.Add("Campo Chave da CTe não foi informado.");
                return _chvCte;
            }
            set { _chvCte = value; }
        }

        private DateTime? _dtDoc;

        public DateTime? DT_DOC
        {
            // Cancelled documents leave the date, value, freight and service fields blank; these
            // getters return null in that case.
            get { return (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) ? null : _dtDoc; }
            set { _dtDoc = value; }
        }

        private DateTime? _dtAp;

        public DateTime? DT_A_P
        {
            get
            {
                // Nullable ToString gives an empty string when no value is set, so this branch
                // runs only when a date is present.
                if (!string.IsNullOrWhiteSpace(_dtAp.ToString()))
                {
                    // The lifted comparison is false when _dtDoc is null, so no error is added
                    // then. With an acquisition on day 3 and a document on day 5, the error is
                    // added and day 3 is still returned.
                    if (_dtAp < _dtDoc)
                        Erros.Add("Campo Data de aquisição ou prestação não pode ser menor que a data do documento.");
                    return _dtAp;
                }

                return null;
            }
            set { _dtAp = value; }
        }

        private TipoCte? _tpCTe;
        public TipoCte? TP_CTe
        {
            // Only model 57 keeps the stored type. For other models null is returned, and Layout
            // writes an empty one-character field instead.
            get { return HelperString.StringIn(_codMod, new[] {"57"}) ? _tpCTe : null; }
            set { _tpCTe = value; }
        }

        private string _chvCteRef;
        public string CHV_CTE_REF
        {
            get
            {
                // Uses the stored _tpCTe, not TP_CTe, so complement and annulment types blank the
                // referenced key even when the model is not 57.
                if (_tpCTe == TipoCte.Complemento ||
                    _tpCTe == TipoCte.Anulacao)
                    return string.Empty;
                return _chvCteRef;
            }
            set { _chvCteRef = value; }
        }

        private decimal? _vlDoc;
        public decimal? VL_DOC
        {
            get
            {
                // A cancelled document returns null before the negative check, so no error is
                // recorded for it; any other negative value is reported but still returned and
                // written.
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado)
                    return null;
                if (_vlDoc < 0)
                {
                    Erros.Add("Campo Valor total do documento fiscal inválido.");
                }

                return _vlDoc;
            }
            set { _vlDoc = value; }
        }

        public decimal? VL_DESC { get; set; }

        private ModalidadeFrete? _indFrt;
        public ModalidadeFrete? IND_FRT
        {
            get { return (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado) ? null : _indFrt; }
            set { _indFrt = value; }
        }

        private decimal? _vlServ;

        public decimal? VL_SERV
        {
            get
            {
                // Same order as VL_DOC: a cancelled document yields null, and a negative amount
                // adds an error and is still returned.
                if (COD_SIT == SituacaoDoDocumentoFiscal.DocumentoCancelado)
                    return null;
                if (_vlServ < 0)
                {
                    Erros.Add("Campo Valor total da prestação de serviço inválido.");
                }

                return _vlServ;
            }
            set { _vlServ = value; }
        }

        public decimal? VL_BC_ICMS { get; set; }
        public decimal? VL_ICMS { get; set; }
        public decimal? VL_NT { get; set; }
        public string COD_INF { get; set; }
        public string COD_CTA { get; set; }
        public int? COD_MUN_ORIG { get; set; }
        public int? COD_MUN_DEST { get; set; }
        public IRegistroD101 RegistroD101 { get; set; }
        public List<IRegistroD190> RegistroD190 { get; set; }

        /// <summary>
        /// Creates an unattached child; AdicionarRegistroD190 must be called to include it in the
        /// list and in Contador.
        /// </summary>
        public IRegistroD190 CriarRegistroD190()
        {
            return new RegistroD190Default();
        }

        public void AdicionarRegistroD190(IRegistroD190 registroD190)
        {
            RegistroD190.Add(registroD190);
        }

        public IEnumerable<IRegistroD195> RegistroD195 { get; set; }
        public void AdicionarRegistroD195(IRegistroD195 registroD195)
        {
            // Null entries are ignored. The current sequence is turned into a list with
            // ToListEmptyWhenNull, so a property that was never assigned still works, and the
            // extended list is stored back.
            if (HelperObject.IsNull(registroD195))
                return;
            var listaRegistroD195 = RegistroD195.ToListEmptyWhenNull();
            listaRegistroD195.Add(registroD195);
            RegistroD195 = listaRegistroD195;
        }

        public override string Layout()
        {
            // Fields are concatenated in a fixed order with the given widths, and reading the
            // validating getters here is what fills Erros. COD_SIT is requested two wide, filled
            // with '0' on the Esquerda side. A null VL_DOC, IND_FRT or VL_SERV, as for cancelled
            // documents, goes through the alphanumeric formatter with an empty string instead of
            // the numeric one.
            var layout = string.Empty
                + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4)
                + Formatos.FormatarAlfanumericoSpedFiscal((int) IND_OPER, 1)
                + Formatos.FormatarAlfanumericoSpedFiscal((int) IND_EMIT, 1)
                + Formatos.FormatarAlfanumericoSpedFiscal(COD_PART, 60)
                + Formatos.FormatarAlfanumericoSpedFiscal(COD_MOD, 2)
                + Formatos.FormatarAlfanumericoSpedFiscal((int) COD_SIT, 2, Direcao.Esquerda, '0')
                + Formatos.FormatarAlfanumericoSpedFiscal(SER, 4)
                + Formatos.FormatarAlfanumericoSpedFiscal(SUB, 3)
                + Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC, 9)
                + Formatos.FormatarAlfanumericoSpedFiscal(CHV_CTE, 44)
                + Formatos.FormatarDataSpedFiscal(DT_DOC)
                + Formatos.FormatarDataSpedFiscal(DT_A_P)
                + (TP_CTe != null ? Formatos.FormatarAlfanumericoSpedFiscal((int)TP_CTe, 1) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1))
                + Formatos.FormatarAlfanumericoSpedFiscal(CHV_CTE_REF, 44)
                + (VL_DOC != null ? Formatos.FormatarNumericoSpedFiscal(VL_DOC) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1))
                + Formatos.FormatarNumericoSpedFiscal(VL_DESC)
                + (IND_FRT != null ? Formatos.FormatarAlfanumericoSpedFiscal((int)IND_FRT, 1) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1))
                + (VL_SERV != null ? Formatos.FormatarNumericoSpedFiscal(VL_SERV) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1))
                + Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS)
                + Formatos.FormatarNumericoSpedFiscal(VL_ICMS)
                + Formatos.FormatarNumericoSpedFiscal(VL_NT)
                + Formatos.FormatarAlfanumericoSpedFiscal(COD_INF, 6)
                + Formatos.FormatarAlfanumericoSpedFiscal(COD_CTA, 255)
                + Formatos.Delimitador;

            // Trim removes leading and trailing whitespace from the assembled line. COD_MUN_ORIG
            // and COD_MUN_DEST are not written here.
            return layout.Trim();
        }

        public override int Contador
        {
            get
            {
                // The null-conditional sums give zero for a null list. RegistroD195 is an
                // IEnumerable that stays null until AdicionarRegistroD195 or the setter assigns
                // it.
                return base.Contador
                                 + (RegistroD190?.Sum(r => r.Contador) ?? 0)
                                 + (RegistroD195?.Sum(r => r.Contador) ?? 0);
                
            }
        }
    }
}
