/*
 * Attachment of a payment or receipt: two name strings, a content string, raw bytes, an image flag
 * and a creation date that defaults to DateTime.MinValue.
 */
using System;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
    [NullGuard(ValidationFlags.All)]
    public class AnexoPagamentoRecebimentoDto
    {
        private string _filename = string.Empty;
        private string _nomeArquivo = string.Empty;
        private string _arquivo = string.Empty;
        /// <summary>
        /// An empty array rather than null, so Image.Length is 0 for an attachment with no bytes.
        /// </summary>
        private byte[] _image = new byte[0];
        public string FileName
        {
            get => _filename;
            set => _filename = value;
        }
        public string NomeArquivo
        {
            get => _nomeArquivo;
            set => _nomeArquivo = value;
        }
        public string Arquivo
        {
            get => _arquivo;
            set => _arquivo = value;
        }
        public byte[] Image
        {
            get => _image;
            set => _image = value;
        }
        /// <summary>
        /// Set independently, and nothing here checks it against the contents of Image.
        /// </summary>
        public bool IsImage { get; set; }
        public DateTime DataCriacao { get; set; } = DateTime.MinValue;
    }
}
