/*
 * Holds the SMTP account and sending options used to send email. Each reference-typed property
 * starts at a non-null default and its setter throws ArgumentNullException on null, so readers can
 * use the values without null checks. An unset instance therefore has empty strings, port zero,
 * every flag false and a null-object template.
 */
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Infrastructure.Crosscutting.Extensions;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public class ConfiguracaoEmailDto
    {
        /// <summary>
        /// An empty string is a valid value; only null is refused, so blank credentials pass
        /// through unchanged.
        /// </summary>
        public string UsuarioEmail
        {
            [return: NotNull]
            get
            {
                return _usuarioEmail;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(UsuarioEmail) + "' to null.");
                }

                _usuarioEmail = value;
            }
        }

        public string SenhaEmail
        {
            [return: NotNull]
            get
            {
                return _senhaEmail;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(SenhaEmail) + "' to null.");
                }

                _senhaEmail = value;
            }
        }

        /// <summary>
        /// No range check is made here; an unset port stays 0.
        /// </summary>
        public int PortaEmail { get; set; }

        public string ServidorSmtp
        {
            [return: NotNull]
            get
            {
                return _servidorSmtp;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(ServidorSmtp) + "' to null.");
                }

                _servidorSmtp = value;
            }
        }

        public bool UsaSsl { get; set; }
        public bool EnviarCopiaRemetente { get; set; }
        public bool EnviarEmailAutomaticamente { get; set; }
        public bool IgnorarCertificadoInvalido { get; set; }
        /// <summary>
        /// Defaults to an EmailModeloDtoNull instance rather than null, so template reads work
        /// before one is assigned.
        /// </summary>
        public EmailModeloDto ModeloEmail
        {
            [return: NotNull]
            get
            {
                return _modeloEmail;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(ModeloEmail) + "' to null.");
                }

                _modeloEmail = value;
            }
        }

        /// <summary>
        /// The backing fields start non-null so the getters never return null even if no setter is
        /// ever called.
        /// </summary>
        private string _usuarioEmail = string.Empty;
        private string _senhaEmail = string.Empty;
        private string _servidorSmtp = string.Empty;
        private EmailModeloDto _modeloEmail = new EmailModeloDtoNull();
    }
}
