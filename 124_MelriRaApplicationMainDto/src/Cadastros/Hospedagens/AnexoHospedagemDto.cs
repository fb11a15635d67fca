/*
 * Holds one attachment as two file-name strings, a content string, raw image bytes, a creation
 * date and an image flag. Every reference-typed property starts non-null and its setter throws
 * ArgumentNullException when given null.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Hospedagens
{
    using System;

    using NullGuard;

    /// <summary>
    /// The AnexoHospedagemDto.
    /// </summary>
    [NullGuard(ValidationFlags.PropertiesOnly)]
    public class AnexoHospedagemDto
    {
        #region Campos

        private string fileName = string.Empty;
        private string nomeArquivo = string.Empty;
        private string arquivo = string.Empty;
        /// <summary>
        /// Starts as a zero-length array, so a new instance reports Length 0 instead of holding
        /// null.
        /// </summary>
        private byte[] image = new byte[0];

        #endregion

        #region Propriedades e Indexadores

        public string FileName
        {
            get => this.fileName;
            set => this.fileName = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string NomeArquivo
        {
            get => this.nomeArquivo;
            set => this.nomeArquivo = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string Arquivo
        {
            get => this.arquivo;
            set => this.arquivo = value ?? throw new ArgumentNullException(nameof(value));
        }

        public byte[] Image
        {
            get => this.image;
            set => this.image = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// DateTime.MinValue stays until a date is assigned. IsImage is not derived from Image and
        /// must be set separately.
        /// </summary>
        public DateTime DataCriacao { get; set; } = DateTime.MinValue;

        public bool IsImage { get; set; } = false;

        #endregion
    }
}
