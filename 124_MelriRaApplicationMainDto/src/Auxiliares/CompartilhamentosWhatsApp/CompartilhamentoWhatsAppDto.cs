/*
 * Carries one WhatsApp sharing request: reference person, phone, message text, issuer CPF/CNPJ,
 * file name and Base64 content, plus enums for message, media and file type. Six string fields
 * have no initial value, and their getters throw InvalidOperationException until a value is set.
 * Every property used by a reader must therefore be assigned first. All setters reject null, so
 * once a field is set it stays non-null.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Auxiliares.CompartilhamentosWhatsApp
{
    public class CompartilhamentoWhatsAppDto
    {
        private string pessoaReferencia;
        public string PessoaReferencia
        {
            // Reading before any assignment throws InvalidOperationException naming the property.
            // The same guard applies to the five string properties below.
            get => pessoaReferencia ?? throw new System.InvalidOperationException(nameof(PessoaReferencia) + " is null.");
            set => pessoaReferencia = value ?? throw new System.ArgumentNullException(nameof(value));
        }

        public TipoMensagemWhatsApp TipoMensagem { get; set; }

        private string telefone;
        public string Telefone
        {
            get => telefone ?? throw new System.InvalidOperationException(nameof(Telefone) + " is null.");
            set => telefone = value ?? throw new System.ArgumentNullException(nameof(value));
        }

        private string mensagem;
        public string Mensagem
        {
            get => mensagem ?? throw new System.InvalidOperationException(nameof(Mensagem) + " is null.");
            set => mensagem = value ?? throw new System.ArgumentNullException(nameof(value));
        }

        private string cpfCnpjEmitente;
        public string CpfCnpjEmitente
        {
            get => cpfCnpjEmitente ?? throw new System.InvalidOperationException(nameof(CpfCnpjEmitente) + " is null.");
            set => cpfCnpjEmitente = value ?? throw new System.ArgumentNullException(nameof(value));
        }

        private string nomeArquivo;
        public string NomeArquivo
        {
            get => nomeArquivo ?? throw new System.InvalidOperationException(nameof(NomeArquivo) + " is null.");
            set => nomeArquivo = value ?? throw new System.ArgumentNullException(nameof(value));
        }

        private string base64Arquivo;
        public string Base64Arquivo
        {
            get => base64Arquivo ?? throw new System.InvalidOperationException(nameof(Base64Arquivo) + " is null.");
            set => base64Arquivo = value ?? throw new System.ArgumentNullException(nameof(value));
        }
        public TipoMidiaWhatsApp TipoMidia { get; set; }
        public TipoArquivoWhatsApp TipoArquivoWhatsApp { get; set; }

        /// <summary>
        /// Unlike the other strings, this starts empty, so it can be read without being set.
        /// </summary>
        private string chaveEvento = string.Empty;
        public string ChaveEvento
        {
            get => chaveEvento;
            set => chaveEvento = value ?? throw new System.ArgumentNullException(nameof(value));
        }
    }
}
