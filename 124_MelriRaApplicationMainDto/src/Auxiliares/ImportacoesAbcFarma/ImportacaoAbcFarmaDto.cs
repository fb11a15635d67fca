/*
 * Carries the parameters of an AbcFarma import: CnpjCpf and Senha strings, the price kind,
 * reference company and taxation identifiers, flags for changing sale price and taxation, the
 * NCM/NBS record and the user name. Most string properties start empty, and their setters throw
 * ArgumentNullException on null. NcmNbs and NomeUsuario have no starting value, so reading either
 * before assignment throws InvalidOperationException, and a caller must set both before the object
 * is read.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Auxiliares.ImportacoesAbcFarma
{
    public class ImportacaoAbcFarmaDto
    {
        /// <summary>
        /// Has no initializer, so it stays null until NcmNbs is assigned, which makes that getter
        /// throw on a fresh instance.
        /// </summary>
        private NCMNBSDto ncmnbsField;
        private string nomeUsuarioField;

        public string CnpjCpf
        {
            get => this.cnpjCpfField;
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value"); 
                this.cnpjCpfField = value;
            }
        }

        public string Senha
        {
            get => this.senhaField;
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value"); 
                this.senhaField = value;
            }
        }

        /// <summary>
        /// When the caller does not choose a price kind, PrecoFabrica is used.
        /// </summary>
        public TipoPrecoAbcFarma TipoPrecoAbcFarma { get; set; } = TipoPrecoAbcFarma.PrecoFabrica;

        public string EmpresaReferencia
        {
            get => this.empresaReferenciaField;
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value"); 
                this.empresaReferenciaField = value;
            }
        }

        /// <summary>
        /// The four Tributacao…Referencia strings share one rule: each is empty until assigned and
        /// never null afterwards, because its setter throws ArgumentNullException on null.
        /// </summary>
        public string TributacaoFederalReferencia
        {
            get => this.tributacaoFederalReferenciaField;
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value"); 
                this.tributacaoFederalReferenciaField = value;
            }
        }

        public string TributacaoEstadualReferencia
        {
            get => this.tributacaoEstadualReferenciaField;
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value"); 
                this.tributacaoEstadualReferenciaField = value;
            }
        }

        public string TributacaoIbsCbsReferencia
        {
            get => this.tributacaoIbsCbsReferenciaField;
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value"); 
                this.tributacaoIbsCbsReferenciaField = value;
            }
        }

        public string TributacaoIsReferencia
        {
            get => this.tributacaoIsReferenciaField;
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value"); 
                this.tributacaoIsReferenciaField = value;
            }
        }

        /// <summary>
        /// A plain flag that stays false unless assigned, and no logic in this class reads it.
        /// </summary>
        public bool AlterarPrecoVenda { get; set; }

        public NCMNBSDto NcmNbs
        {
            // The null-coalescing throw turns an unset field into an InvalidOperationException at
            // read time rather than letting a null reach the caller.
            get => this.ncmnbsField ?? throw new InvalidOperationException("Return value of property 'NcmNbs' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value"); 
                this.ncmnbsField = value;
            }
        }

        public bool AlterarTributacao { get; set; }

        public string NomeUsuario
        {
            // Uses the same read guard as NcmNbs, and unlike the other strings it has no
            // empty-string default.
            get => this.nomeUsuarioField ?? throw new InvalidOperationException("Return value of property 'NomeUsuario' is null.");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value"); 
                this.nomeUsuarioField = value;
            }
        }

        private string cnpjCpfField = string.Empty;
        private string senhaField = string.Empty;
        private string empresaReferenciaField = string.Empty;
        private string tributacaoFederalReferenciaField = string.Empty;
        private string tributacaoEstadualReferenciaField = string.Empty;
        private string tributacaoIbsCbsReferenciaField = string.Empty;
        private string tributacaoIsReferenciaField = string.Empty;
    }
}
