/*
 * Describes one contract attachment: two file-name fields, content held as a string, raw bytes, an
 * image flag and a creation date.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.GestaoContratos
{
    public class AnexoContratoDto
    {
        public string FileName { get; set; } = string.Empty;
        public string NomeArquivo { get; set; } = string.Empty;
        public string Arquivo { get; set; } = string.Empty;
        /// <summary>
        /// An empty array keeps Image non-null on a new object.
        /// </summary>
        public byte[] Image { get; set; } = new byte[0];
        public bool IsImage { get; set; }
        public DateTime DataCriacao { get; set; } = DateTime.MinValue;
    }
}
