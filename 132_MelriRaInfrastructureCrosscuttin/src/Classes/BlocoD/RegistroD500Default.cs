/*
 * Holds one D500 record's fields, checks them as they are read, and writes them as one delimited
 * line with its D590 children counted in. Each validated getter appends a message to the inherited
 * Erros list on every read, and no setter rejects a value. Layout reads every field once, so it is
 * what gathers the errors for a line of output. Child D590 records are made by CriarRegistroD590
 * and kept in the RegistroD590 list, and Contador adds their counts to this record's own.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoD
{
    public class RegistroD500Default : Registro, IRegistroD500
    {
        private string _codPart;
        private string _codMod;
        private long _numDoc;
        private decimal _vlDoc;
        private decimal _vlServ;
        private SituacaoDoDocumentoFiscal _codSit;
        private System.DateTime _dtDoc;
        private System.DateTime _dtAP;

        /// <summary>
        /// Starts with an empty child list so that AdicionarRegistroD590 and Contador work before
        /// any D590 is added. The public setter can still set it to null, which Contador tolerates
        /// but List.Add in AdicionarRegistroD590 cannot.
        /// </summary>
        public RegistroD500Default()
        {
            RegistroD590 = new List<IRegistroD590>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "D500"; }
        }

        public virtual TipoDeOperacao IND_OPER { get; set; }

        public virtual EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        /// <summary>
        /// A null, empty or whitespace-only code adds an error, but the stored value is still
        /// returned, so the line is still built.
        /// </summary>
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

        /// <summary>
        /// Adds an error whenever StringIn, called with "21-22", returns false; the stored value is
        /// returned either way.
        /// </summary>
        public virtual string COD_MOD
        {
            get
            {
                if (!_codMod.StringIn("21-22"))
                    Erros.Add("Campo Código do modelo inválido para o registro.");

                return _codMod;
            }
            set { _codMod = value; }
        }

        public virtual SituacaoDoDocumentoFiscal COD_SIT
        {
            get
            {
                // These three situations add an error; any other situation passes without a
                // message.
                switch (_codSit)
                {
                    case SituacaoDoDocumentoFiscal.RegimeEspecialOuNormaEspecifica:
                    case SituacaoDoDocumentoFiscal.Denegado:
                    case SituacaoDoDocumentoFiscal.NumeracaoInutilizada:
                        Erros.Add("Campo Código da situação inválido para o registro.");
                        break;
                }

                return _codSit;
            }
            set { _codSit = value; }
        }

        public virtual string SER { get; set; }

        public virtual string SUB { get; set; }

        /// <summary>
        /// Zero, which is also the field's default, counts as not supplied; negative numbers pass
        /// this check.
        /// </summary>
        public virtual long NUM_DOC
        {
            get
            {
                if (_numDoc.Equals(0))
                    Erros.Add("Campo Número do documento não foi informado.");

                return _numDoc;
            }
            set { _numDoc = value; }
        }

        /// <summary>
        /// Only the date part is compared, so an unset field (the default DateTime is MinValue) and
        /// any time on that first day both count as missing.
        /// </summary>
        public virtual System.DateTime DT_DOC
        {
            get
            {
                if (_dtDoc.Date == System.DateTime.MinValue.Date)
                    Erros.Add("Campo Data do documento não foi informado.");

                return _dtDoc;
            }
            set { _dtDoc = value; }
        }

        /// <summary>
        /// Same missing-date rule as DT_DOC, with its own message.
        /// </summary>
        public virtual System.DateTime DT_A_P
        {
            get
            {
                if (_dtAP.Date == System.DateTime.MinValue.Date)
                    Erros.Add("Campo Data da aquisição/prestação não foi informado.");

                return _dtAP;
            }
            set { _dtAP = value; }
        }

        /// <summary>
        /// Only negative totals are rejected, so zero passes, unlike NUM_DOC.
        /// </summary>
        public virtual decimal VL_DOC
        {
            get
            {
                if (_vlDoc < 0M)
                    Erros.Add("Campo Valor total do documento fiscal inválido.");

                return _vlDoc;
            }
            set { _vlDoc = value; }
        }

        public virtual decimal? VL_DESC { get; set; }

        public virtual decimal VL_SERV
        {
            get
            {
                if (_vlServ < 0M)
                    Erros.Add("Campo Valor total da prestação de serviço inválido.");

                return _vlServ;
            }
            set { _vlServ = value; }
        }

        public virtual decimal? VL_SERV_NT { get; set; }

        public virtual decimal? VL_TERC { get; set; }

        public virtual decimal? VL_DA { get; set; }

        public virtual decimal? VL_BC_ICMS { get; set; }

        public virtual decimal? VL_ICMS { get; set; }

        public virtual string COD_INF { get; set; }

        public virtual decimal? VL_PIS { get; set; }

        public virtual decimal? VL_COFINS { get; set; }

        public virtual string COD_CTA { get; set; }

        public virtual TipoDeAssinante TP_ASSINANTE { get; set; }

        public virtual List<IRegistroD590> RegistroD590 { get; set; }

        /// <summary>
        /// Only constructs a child. It is not put into RegistroD590 until the caller passes it to
        /// AdicionarRegistroD590, so a child that is never added is neither counted nor kept.
        /// </summary>
        public virtual IRegistroD590 CriarRegistroD590()
        {
            return new RegistroD590Default();
        }

        public virtual void AdicionarRegistroD590(IRegistroD590 registroD590)
        {
            RegistroD590.Add(registroD590);
        }

        /// <summary>
        /// Concatenates the fields in this fixed order, so reordering the calls changes the output
        /// columns and the order in which validation messages land in Erros. Enum fields are
        /// written as their integer values, and COD_SIT is the only one given width 2 with
        /// Direcao.Esquerda and '0'. The D590 children are not written here.
        /// </summary>
        public override string Layout()
        {
            var registroD500 = string.Empty + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) + Formatos.FormatarAlfanumericoSpedFiscal((int)IND_OPER, 1) +
                           Formatos.FormatarAlfanumericoSpedFiscal((int)IND_EMIT, 1) +
                           Formatos.FormatarAlfanumericoSpedFiscal(COD_PART, 60) +
                           Formatos.FormatarAlfanumericoSpedFiscal(COD_MOD, 2) +
                           Formatos.FormatarAlfanumericoSpedFiscal((int)COD_SIT, 2, Direcao.Esquerda, '0') +
                           Formatos.FormatarAlfanumericoSpedFiscal(SER) +
                           Formatos.FormatarAlfanumericoSpedFiscal(SUB) +
                           Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC, 9) +
                           Formatos.FormatarDataSpedFiscal(DT_DOC) +
                           Formatos.FormatarDataSpedFiscal(DT_A_P) +
                           Formatos.FormatarNumericoSpedFiscal(VL_DOC) +
                           Formatos.FormatarNumericoSpedFiscal(VL_DESC) +
                           Formatos.FormatarNumericoSpedFiscal(VL_SERV) +
                           Formatos.FormatarNumericoSpedFiscal(VL_SERV_NT) +
                           Formatos.FormatarNumericoSpedFiscal(VL_TERC) +
                           Formatos.FormatarNumericoSpedFiscal(VL_DA) +
                           Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS) +
                           Formatos.FormatarNumericoSpedFiscal(VL_ICMS) +
                           Formatos.FormatarAlfanumericoSpedFiscal(COD_INF, 6) +
                           Formatos.FormatarNumericoSpedFiscal(VL_PIS) +
                           Formatos.FormatarNumericoSpedFiscal(VL_COFINS) +
                           Formatos.FormatarAlfanumericoSpedFiscal(COD_CTA, 255) +
                           Formatos.FormatarAlfanumericoSpedFiscal((int)TP_ASSINANTE, 1) + Formatos.Delimitador;
            // Trim strips leading and trailing whitespace from the whole string after
            // Formatos.Delimitador has been appended.
            return registroD500.Trim();
        }

        /// <summary>
        /// Each child's own Contador is summed in: a D500 with three children that each report 1
        /// yields base.Contador + 3. A null list adds nothing.
        /// </summary>
        public override int Contador
        {
            get { return base.Contador + (RegistroD590 == null ? 0 : RegistroD590.Sum(r => r.Contador)); }
        }
    }
}
