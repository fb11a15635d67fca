/*
 * Carries a set of configuration values (text fields, a background image, a date and flags),
 * paired with a null-object subclass. Each reference-type property is backed by a field that
 * starts as an empty string or empty array, so a new instance reads as empty rather than null. All
 * properties are virtual so RevendaServidorDtoNull can fix every getter to that empty or false
 * value.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    /// <summary>
    /// KnownType lets a data-contract serializer accept a RevendaServidorDtoNull wherever this type
    /// is declared.
    /// </summary>
    [KnownType(typeof(RevendaServidorDtoNull))]
    public class RevendaServidorDto
    {
        public virtual string RazaoSocial
        {
            get { return this.razaoSocial; }
            set
            {
                this.razaoSocial = value;
            }
        }

        public virtual string Contato
        {
            get { return this.contato; }
            set
            {
                this.contato = value;
            }
        }

        public virtual string Email
        {
            get { return this.email; }
            set
            {
                this.email = value;
            }
        }

        public virtual string Site
        {
            get { return this.site; }
            set
            {
                this.site = value;
            }
        }

        public virtual string WhatsApp
        {
            get { return this.whatsApp; }
            set
            {
                this.whatsApp = value;
            }
        }

        public virtual bool ReceberEmailDeSuporte { get; set; }

        /// <summary>
        /// The getter returns the stored array itself, so editing its contents changes this DTO.
        /// </summary>
        public virtual byte[] ImagemFundo
        {
            get { return this.imagemFundo; }
            set { this.imagemFundo = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue, the same value RevendaServidorDtoNull returns, so a new
        /// instance and the null object read alike here.
        /// </summary>
        public virtual DateTime DataInicioEnvioArquivosBlocoX { get; set; } = DateTime.MinValue;

        public virtual string Cnpj
        {
            get { return this.cnpj; }
            set
            {
                this.cnpj = value;
            }
        }

        public virtual string MensagemRetornoSucessoEnvioSolicitacao
        {
            get { return this.mensagemRetornoSucessoEnvioSolicitacao; }
            set
            {
                this.mensagemRetornoSucessoEnvioSolicitacao = value;
            }
        }

        public virtual bool BloquearAlteracaoCodigoInterno { get; set; }

        public virtual bool UtilizarMasterRemote { get; set; }

        /// <summary>
        /// These defaults keep getters from returning null on a new instance; they return null only
        /// after an explicit null assignment.
        /// </summary>
        private string razaoSocial = String.Empty;
        private string contato = String.Empty;
        private string email = String.Empty;
        private string site = String.Empty;
        private string whatsApp = String.Empty;
        private byte[] imagemFundo = new byte[0];
        private string cnpj = String.Empty;
        private string mensagemRetornoSucessoEnvioSolicitacao = String.Empty;
    }

    /// <summary>
    /// Only getters are overridden, so assignments still run the base setters and fill the base
    /// fields, but every read ignores them and returns the empty or false value.
    /// </summary>
    public class RevendaServidorDtoNull : RevendaServidorDto
    {
        public override string RazaoSocial
        {
            get { return string.Empty; }
        }

        public override string Contato
        {
            get { return string.Empty; }
        }

        public override string Email
        {
            get { return string.Empty; }
        }

        public override string Site
        {
            get { return string.Empty; }
        }

        public override string WhatsApp
        {
            get { return string.Empty; }
        }

        public override bool ReceberEmailDeSuporte
        {
            get { return false; }
        }

        public override byte[] ImagemFundo
        {
            // Returns a new empty array on each read, so a caller that keeps or edits the result
            // cannot affect later reads.
            get { return new byte[0]; }
        }

        public override DateTime DataInicioEnvioArquivosBlocoX
        {
            get { return DateTime.MinValue; }
        }

        public override string Cnpj
        {
            get { return string.Empty; }
        }

        public override string MensagemRetornoSucessoEnvioSolicitacao
        {
            get { return string.Empty; }
        }

        public override bool BloquearAlteracaoCodigoInterno
        {
            get { return false; }
        }

        public override bool UtilizarMasterRemote
        {
            get { return false; }
        }
    }
}
