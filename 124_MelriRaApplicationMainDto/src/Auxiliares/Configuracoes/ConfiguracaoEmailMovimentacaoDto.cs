/*
 * Bundles what is needed to email one movement: the sender settings, the XML text with its file
 * name, raw bytes, the movement itself and two email templates. Every property is non-null from
 * construction because each backing field starts with an empty or null-object default, and each
 * setter throws ArgumentNullException on null. Callers fill in the parts they have and can read
 * the rest without checks; an unset part shows up as an empty string, a zero-length array or a
 * Null variant object.
 */
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Infrastructure.Crosscutting.Extensions;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public class ConfiguracaoEmailMovimentacaoDto
    {
        /// <summary>
        /// Defaults to a fresh ConfiguracaoEmailDto, whose own fields start empty, so nested reads
        /// such as ConfiguracaoEmailDto.ServidorSmtp also never hit null.
        /// </summary>
        public ConfiguracaoEmailDto ConfiguracaoEmailDto
        {
            [return: NotNull]
            get
            {
                return _configuracaoEmailDto;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(ConfiguracaoEmailDto) + "' to null.");
                }

                _configuracaoEmailDto = value;
            }
        }

        public string Xml
        {
            [return: NotNull] get
            {
                return _xml;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(Xml) + "' to null.");
                }

                _xml = value;
            }
        }

        /// <summary>
        /// The name is kept apart from the XML content; an empty name is accepted.
        /// </summary>
        public string NomeArquivoXml
        {
            [return: NotNull] get
            {
                return _nomeArquivoXml;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(NomeArquivoXml) + "' to null.");
                }

                _nomeArquivoXml = value;
            }
        }

        /// <summary>
        /// The setter keeps the caller's array reference and the getter returns that same array, so
        /// later writes to the array by either side are seen by both.
        /// </summary>
        public byte[] Bytes
        {
            [return: NotNull] get
            {
                return _bytes;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(Bytes) + "' to null.");
                }

                _bytes = value;
            }
        }

        /// <summary>
        /// Starts as a MovimentacaoDtoNull, so an unset movement reads as its null-object form
        /// instead of null.
        /// </summary>
        public Movimentacoes.MovimentacaoDto MovimentacaoDto
        {
            [return: NotNull] get { return _movimentacaoDto; }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(MovimentacaoDto) + "' to null.");
                }

                _movimentacaoDto = value;
            }
        }

        /// <summary>
        /// The boleto and carrier templates are separate fields, each with its own
        /// EmailModeloDtoNull default, so setting one leaves the other untouched.
        /// </summary>
        public EmailModeloDto ModeloEmailBoleto
        {
            [return: NotNull]
            get
            {
                return _modeloEmailBoleto;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(ModeloEmailBoleto) + "' to null.");
                }

                _modeloEmailBoleto = value;
            }
        }

        public EmailModeloDto ModeloEmailTransportadora
        {
            [return: NotNull]
            get
            {
                return _modeloEmailTransportadora;
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value), "Cannot set the value of property '" + nameof(ModeloEmailTransportadora) + "' to null.");
                }

                _modeloEmailTransportadora = value;
            }
        }

        private ConfiguracaoEmailDto _configuracaoEmailDto = new ConfiguracaoEmailDto();
        private string _xml = string.Empty;
        private string _nomeArquivoXml = string.Empty;
        /// <summary>
        /// A zero-length array rather than null, so code reading Length or looping over the bytes
        /// works when none were set.
        /// </summary>
        private byte[] _bytes = new byte[0];
        private Movimentacoes.MovimentacaoDto _movimentacaoDto = new Movimentacoes.MovimentacaoDtoNull();
        private EmailModeloDto _modeloEmailBoleto = new EmailModeloDtoNull();
        private EmailModeloDto _modeloEmailTransportadora = new EmailModeloDtoNull();
    }
}
