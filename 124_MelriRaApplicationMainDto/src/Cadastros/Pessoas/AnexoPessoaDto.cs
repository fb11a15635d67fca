/*
 * Holds one attachment for a person record: names, a string body, raw image bytes with an image
 * flag, and a creation time. The NullGuard attribute asks for null checks, so every reference
 * field starts non-null.
 */
using System;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [NullGuard(ValidationFlags.All)]
    public class AnexoPessoaDto
    {
        private string fileName = string.Empty;

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        private string nomeArquivo = string.Empty;

        public string NomeArquivo
        {
            get { return nomeArquivo; }
            set { nomeArquivo = value; }
        }

        private string arquivo = string.Empty;

        public string Arquivo
        {
            get { return arquivo; }
            set { arquivo = value; }
        }

        /// <summary>
        /// Starts as a zero-length array, so callers can read Length before any image is assigned.
        /// </summary>
        private byte[] image = new byte[0];

        public byte[] Image
        {
            get { return image; }
            set { image = value; }
        }

        public bool IsImage { get; set; }

        public DateTime DataCriacao { get; set; } = DateTime.MinValue;
    }
}
