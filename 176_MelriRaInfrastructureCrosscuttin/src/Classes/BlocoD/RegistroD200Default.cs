/*
 * Models one D200 line plus its D201 and D205 children, and produces the D200 text line through
 * Layout. Several getters check their backing field and append messages to the inherited Erros
 * list on every read, so the checks fire when Layout reads them. Children are built with the Criar
 * methods and must then be passed to the matching Adicionar method to become part of the record.
 * Contador adds the children's counts to the base count so totals cover the whole subtree.
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoD {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using NetFramework.File;
    using File;
    using Enum;
    using Enum.ArquivoTipo;
    using Helper;
    using Interfaces.BlocoD;
    using Crosscutting.Interfaces;
    using Types;
    using Functions;

    public class RegistroD200Default : Registro, IRegistroD200 {
        private String _codMod;
        private SituacaoDoDocumentoFiscal _codSit;
        private Int64 _numDocInicial;
        private Int64 _numDocFinal;
        private Decimal _vlDoc;


        /// <summary>
        /// Both child lists start empty rather than null, so Adicionar and Contador work on a
        /// freshly built record.
        /// </summary>
        public RegistroD200Default() {
            RegistroD201 = new List<IRegistroD201>();
            RegistroD205 = new List<IRegistroD205>();
        }


        #region Cabeçalho

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;

        public override String REG => "D200";

        #endregion


        #region Propriedades        

        /// <summary>
        /// The value is stored unchanged. A code that StringIn does not find in the dash-separated
        /// model list is only logged, and logged again on each read.
        /// </summary>
        public virtual String COD_MOD {
            get {
                if (!_codMod.StringIn("07-08-8B-09-10-11-26-27-57-63-67")) {
                    Erros.Add("Campo Código do modelo inválido para o registro.");
                }
    
                return _codMod;
            }
            set {
                _codMod = value;
            }
        }

        /// <summary>
        /// Only Denegado and NumeracaoInutilizada are rejected; every other situation passes
        /// without a message.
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
            set {
                _codSit = value;
            }
        }

        public virtual String SER { get; set; }

        public virtual Int32 SUB { get; set; }

        /// <summary>
        /// Zero is treated as not informed. Since the field is Int64 and has no null, an unset
        /// field reads as 0 and adds a message.
        /// </summary>
        public virtual Int64 NUM_DOC_INI {
            get {
                if (_numDocInicial.Equals(0)) {
                    Erros.Add("Campo Número do documento não foi informado.");
                }
    
                return _numDocInicial;
            }
            set {
                _numDocInicial = value;
            }
        }

        /// <summary>
        /// Same zero rule as NUM_DOC_INI, checked on its own. A record with both left unset
        /// therefore logs two identical messages.
        /// </summary>
        public virtual Int64 NUM_DOC_FIN {
            get {
                if (_numDocFinal.Equals(0)) {
                    Erros.Add("Campo Número do documento não foi informado.");
                }
    
                return _numDocFinal;
            }
            set {
                _numDocFinal = value;
            }
        }

        public Int32 CFOP { get; set; }

        public virtual DateTime DT_REF { get; set; }

        /// <summary>
        /// Unlike the item amounts, zero is rejected too: 0 and -5 each add a message, while 0.01
        /// passes.
        /// </summary>
        public virtual Decimal VL_DOC {
            get {
                if (_vlDoc <= 0) {
                    Erros.Add("Campo Valor total do documento fiscal inválido ou igual a zero.");
                }
    
                return _vlDoc;
            }
            set {
                _vlDoc = value;
            }
        }

        public virtual Decimal VL_DESC { get; set; }

        #endregion


        #region Registro D201

        public virtual List<IRegistroD201> RegistroD201 { get; set; }

        /// <summary>
        /// Returns a new child without attaching it; the caller must pass it to
        /// AdicionarRegistroD201, or it is neither counted nor part of RegistroD201.
        /// </summary>
        public virtual IRegistroD201 CriarRegistroD201() {
            return new RegistroD201Default();
        }

        public virtual void AdicionarRegistroD201(IRegistroD201 registroD201) {
            RegistroD201.Add(registroD201);
        }

        #endregion


        #region Registro D205

        public virtual List<IRegistroD205> RegistroD205 { get; set; }

        public virtual IRegistroD205 CriarRegistroD205() {
            return new RegistroD205Default();
        }

        public virtual void AdicionarRegistroD205(IRegistroD205 registroD205) {
            RegistroD205.Add(registroD205);
        }

        #endregion


        #region Quebra de linha

        /// <summary>
        /// Column order follows the statements below. Reading COD_MOD, COD_SIT, NUM_DOC_INI,
        /// NUM_DOC_FIN and VL_DOC here triggers their checks, so each Layout call can add new
        /// messages to Erros.
        /// </summary>
        public override String Layout() {
            return (
                String.Empty +
                Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(COD_MOD, 2) +
                Formatos.FormatarAlfanumericoEfdContribuicoes((Int32)COD_SIT, 2, Direcao.Esquerda, '0') +
                Formatos.FormatarAlfanumericoEfdContribuicoes(SER, 4) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(SUB, 3) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(NUM_DOC_INI, 9) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(NUM_DOC_FIN, 9) +
                Formatos.FormatarNumericoEfdContribuicoes(CFOP, 4) +
                Formatos.FormatarDataEfdContribuicoes(DT_REF) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_DOC) +
                Formatos.FormatarNumericoEfdContribuicoes(VL_DESC) +
                Formatos.Delimitador).Trim();
        }

        #endregion


        #region Contador

        /// <summary>
        /// Adds each child's own Contador, so nested children are counted recursively. A list set
        /// to null from outside counts as 0 instead of throwing. For example, a base of 1 with two
        /// D201 children counting 1 each and no D205 children gives 3.
        /// </summary>
        public override Int32 Contador {
            get {
                return (base.Contador) +
                    (RegistroD201 == null ? 0 : RegistroD201.Sum(r => r.Contador)) +
                    (RegistroD205 == null ? 0 : RegistroD205.Sum(r => r.Contador));
            }
        }

        #endregion

    }
}
