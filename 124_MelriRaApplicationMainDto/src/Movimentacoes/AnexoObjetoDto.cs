/*
 * Describes an attachment tied to a referenced object: two file-name fields, an Arquivo string,
 * the raw Image bytes and a flag saying whether it is an image.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class AnexoObjetoDto
    {
        private string fileName = string.Empty;
        private string nomeArquivo = string.Empty;
        private string arquivo = string.Empty;
        /// <summary>
        /// An empty array instead of null lets callers read Length without a null check, until a
        /// setter assigns null.
        /// </summary>
        private byte[] image = new byte[0];
        private string objetoReferencia = string.Empty;
        /// <summary>
        /// DateTime.MinValue stands for a creation date not yet set.
        /// </summary>
        public DateTime DataCriacao { get; set; } = DateTime.MinValue;

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public string NomeArquivo
        {
            get { return nomeArquivo; }
            set { nomeArquivo = value; }
        }

        public string Arquivo
        {
            get { return arquivo; }
            set { arquivo = value; }
        }

        public byte[] Image
        {
            get { return image; }
            set { image = value; }
        }

        public bool IsImage { get; set; }

        public string ObjetoReferencia
        {
            get { return objetoReferencia; }
            set { objetoReferencia = value; }
        }
    }
}
