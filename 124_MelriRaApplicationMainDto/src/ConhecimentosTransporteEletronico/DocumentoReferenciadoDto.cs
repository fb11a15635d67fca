/*
 * Describes a referenced document by number, series and subseries strings, an issue date and a
 * value. The strings start empty and the value starts at zero.
 */
#region Diretivas

using System;
using NullGuard;

#endregion

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    public class DocumentoReferenciadoDto
    {
        #region Propriedades

        private string numero = string.Empty;

        public string Numero
        {
            get { return numero; }
            set
            {
                numero = value;
            }
        }

        private string serie = string.Empty;

        public string Serie
        {
            get { return serie; }
            set
            {
                serie = value;
            }
        }

        private string subserie = string.Empty;

        public string Subserie
        {
            get { return subserie; }
            set
            {
                subserie = value;
            }
        }

        /// <summary>
        /// Starts at DateTime.MinValue rather than the current date, so a date that was never
        /// assigned keeps that minimum value.
        /// </summary>
        public DateTime DataEmissao { get; set; } = DateTime.MinValue;

        public decimal Valor { get; set; }

        #endregion
    }
}
