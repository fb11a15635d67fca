/*
 * Models one D500 line with its D501 and D505 children and writes the D500 line through Layout.
 * Most scalar properties have getters that validate the backing field and append a message to the
 * inherited Erros list on each read. Because of this, errors surface when Layout reads them, and
 * repeated calls repeat the messages. Children are created with the Criar methods and attached
 * with the Adicionar methods. Contador then totals the base count with every attached child's
 * count.
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoD {
    using NetFramework.File;
    using File;
    using Enum;
    using Enum.ArquivoTipo;
    using Helper;
    using Crosscutting.Interfaces;
    using Interfaces.BlocoD;
    using Types;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Functions;

    public class RegistroD500Default : Registro, IRegistroD500 {
        private TipoDeOperacao _indOper;
        private String _codPart;
        private String _codMod;
        private SituacaoDoDocumentoFiscal _codSit;
        private Int64 _numDoc;
        private DateTime _dtDoc;
        private DateTime? _dtAP;
        private Decimal _vlDoc;
        private Decimal _vlServ;


        /// <summary>
        /// Starts both child lists empty so Adicionar and Contador can be used at once.
        /// </summary>
        public RegistroD500Default() {
            RegistroD501 = new List<IRegistroD501>();
            RegistroD505 = new List<IRegistroD505>();
        }


        #region Cabeçalho

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;

        public override String REG => "D500";

        #endregion


        #region Propriedades

        /// <summary>
        /// Any operation other than TipoDeOperacao.Entrada is logged. The value is still returned,
        /// so Layout writes it as its Int32 value anyway.
        /// </summary>
        public virtual TipoDeOperacao IND_OPER {
            get {
                if (_indOper != TipoDeOperacao.Entrada) {
                    Erros.Add("Campo Indicador do tipo de operação inválido.");
                }

                return _indOper;
            }
            set { _indOper = value; }
        }

        public virtual EmitenteDoDocumentoFiscal IND_EMIT { get; set; }

        /// <summary>
        /// Null, empty and whitespace-only codes all count as not informed; the stored value is
        /// returned unchanged.
        /// </summary>
        public virtual String COD_PART {
            get {
                if (String.IsNullOrWhiteSpace(_codPart)) {
                    Erros.Add("Campo Código do participante não foi informado.");
                }

                return _codPart;
            }
            set { _codPart = value; }
        }

        public virtual String COD_MOD {
            get {
                // Only the two codes in the dash-separated list pass StringIn; anything else is
                // logged and still written.
                if (!_codMod.StringIn("21-22")) {
                    Erros.Add("Campo Código do modelo inválido para o registro.");
                }

                return _codMod;
            }
            set { _codMod = value; }
        }

        /// <summary>
        /// Rejects the same two situations as D200; all others pass.
        /// </summary>
        public virtual SituacaoDoDocumentoFiscal COD_SIT {
            get {
                if (
                    _codSit == SituacaoDoDocumentoFiscal.Denegado ||
                    _codSit == SituacaoDoDocumentoFiscal.NumeracaoInutilizada
                ) {
                    Erros.Add("Campo Código da situação inválido para o registro.");
                }

                return _codSit;
            }
            set { _codSit = value; }
        }

        public virtual String SER { get; set; }

        public virtual Int32 SUB { get; set; }

        /// <summary>
        /// Zero counts as not informed, and an unset Int64 field reads as 0.
        /// </summary>
        public virtual Int64 NUM_DOC {
            get {
                if (_numDoc.Equals(0)) {
                    Erros.Add("Campo Número do documento não foi informado.");
                }

                return _numDoc;
            }
            set { _numDoc = value; }
        }

        public virtual DateTime DT_DOC {
            get { return _dtDoc; }
            set { _dtDoc = value; }
        }

        /// <summary>
        /// Nullable DateTime.ToString returns an empty string when there is no value, so the
        /// whitespace test stands in for HasValue. A date one day before DT_DOC is logged but still
        /// returned, while no date yields null with no message. The comparison reads _dtDoc
        /// directly, so setting DT_DOC before or after DT_A_P gives the same result.
        /// </summary>
        public virtual DateTime? DT_A_P {
            get {
                if (!String.IsNullOrWhiteSpace(_dtAP.ToString()) && _dtAP < _dtDoc) {
                    Erros.Add("Campo Data de aquisição ou prestação não pode ser menor que a data do documento.");
                }

                return !String.IsNullOrWhiteSpace(_dtAP.ToString()) ? _dtAP : null;
            }
            set { _dtAP = value; }
        }

        /// <summary>
        /// Zero is rejected along with negatives.
        /// </summary>
        public virtual Decimal VL_DOC {
            get {
                if (_vlDoc <= 0) {
                    Erros.Add("Campo Valor total do documento fiscal inválido ou igual a zero.");
                }

                return _vlDoc;
            }
            set { _vlDoc = value; }
        }

        public virtual Decimal? VL_DESC { get; set; }

        /// <summary>
        /// Only negatives are logged here; zero is accepted.
        /// </summary>
        public virtual Decimal VL_SERV {
            get {
                if (_vlServ < 0) {
                    Erros.Add("Campo Valor total da prestação de serviço inválido.");
                }

                return _vlServ;
            }
            set { _vlServ = value; }
        }

        public virtual Decimal? VL_SERV_NT { get; set; }

        public virtual Decimal? VL_TERC { get; set; }

        public virtual Decimal? VL_DA { get; set; }

        public virtual Decimal? VL_BC_ICMS { get; set; }

        public virtual Decimal? VL_ICMS { get; set; }

        public virtual String COD_INF { get; set; }

        public virtual Decimal? VL_PIS { get; set; }

        public virtual Decimal? VL_COFINS { get; set; }

        #endregion


        #region Registro D501

        public virtual List<IRegistroD501> RegistroD501 { get; set; }

        /// <summary>
        /// The new child is not attached; call AdicionarRegistroD501 with it, or it is left out of
        /// RegistroD501 and Contador.
        /// </summary>
        public virtual IRegistroD501 CriarRegistroD501() {
            return new RegistroD501Default();
        }

        public virtual void AdicionarRegistroD501(IRegistroD501 registroD501) {
            RegistroD501.Add(registroD501);
        }

        #endregion


        #region Registro D505

        public virtual List<IRegistroD505> RegistroD505 { get; set; }

        public virtual IRegistroD505 CriarRegistroD505() {
            return new RegistroD505Default();
        }

        public virtual void AdicionarRegistroD505(IRegistroD505 registroD505) {
            RegistroD505.Add(registroD505);
        }

        #endregion


        #region QuebraDeLinha

        /// <summary>
        /// Column order matches the statements below. Reading IND_OPER, COD_PART, COD_MOD, COD_SIT,
        /// NUM_DOC, DT_A_P, VL_DOC and VL_SERV runs their checks. Nullable amounts such as VL_DESC
        /// and DT_A_P are passed to the formatters as they are, null included.
        /// </summary>
        public override String Layout() {
            return (
                String.Empty +
                Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                Formatos.FormatarNumericoEfdContribuicoes((Int32)IND_OPER, 1) +
                Formatos.FormatarNumericoEfdContribuicoes((Int32)IND_EMIT, 1) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(COD_PART, 60) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(COD_MOD, 2) +
                Formatos.FormatarAlfanumericoEfdContribuicoes((Int32)COD_SIT, 2, Direcao.Esquerda, '0') +
                Formatos.FormatarAlfanumericoEfdContribuicoes(SER, 4) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(SUB, 3) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(NUM_DOC, 9) +
                Formatos.FormatarDataEfdContribuicoes(DT_DOC) +
                Formatos.FormatarDataEfdContribuicoes(DT_A_P) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_DOC) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_DESC) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_SERV) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_SERV_NT) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_TERC) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_DA) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_BC_ICMS) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_ICMS) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(COD_INF, 6) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_PIS) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS) +
                Formatos.Delimitador).Trim();
        }

        #endregion


        #region Contador

        /// <summary>
        /// Sums the base count with each child's Contador, and a list replaced by null adds 0. For
        /// example, a base of 1 plus three D501 children counting 1 each and one D505 counting 1
        /// gives 5.
        /// </summary>
        public override Int32 Contador {
            get {
                return (base.Contador) +
                    (RegistroD501 == null ? 0 : RegistroD501.Sum(r => r.Contador)) +
                    (RegistroD505 == null ? 0 : RegistroD505.Sum(r => r.Contador));
            }
        }

        #endregion

    }
}
