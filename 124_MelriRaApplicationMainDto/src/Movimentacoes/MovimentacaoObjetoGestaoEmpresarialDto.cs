/*
 * Holds descriptive data for an object handled in a business-management movement: plate, serial,
 * make, model, registration numbers, warranty, defect and diagnosis. Every string defaults to
 * empty. AnoFabricacao defaults to 0 and DataGarantia to today's date, so an unfilled instance
 * never holds null text.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class MovimentacaoObjetoGestaoEmpresarialDto
    {
        #region Propriedades

        public virtual string Descricao { get; set; } = string.Empty;

        public virtual string Serial { get; set; } = string.Empty;

        public virtual string Placa { get; set; } = string.Empty;

        /// <summary>
        /// Joins Placa and Serial with no separator and is recomputed on each read. Placa "ABC1234"
        /// with Serial "" gives "ABC1234".
        /// </summary>
        public virtual string ToTextPlacaSerial
        {
            get { return $"{Placa}{Serial}"; }
        }

        public virtual string Modelo { get; set; } = string.Empty;

        public virtual string Marca { get; set; } = string.Empty;

        public virtual string Cor { get; set; } = string.Empty;

        public virtual string Renavam { get; set; } = string.Empty;

        public virtual string Chassi { get; set; } = string.Empty;

        public virtual int AnoFabricacao { get; set; }

        /// <summary>
        /// DateTime.Today is midnight of the day the object is built, so an unset warranty date
        /// cannot be told apart from a real one.
        /// </summary>
        public virtual DateTime DataGarantia { get; set; } = DateTime.Today;

        public virtual string CombustivelDescricao { get; set; } = string.Empty;

        public virtual string Defeito { get; set; } = string.Empty;

        public virtual string Diagnostico { get; set; } = string.Empty;

        public virtual string Cilindrada { get; set; } = string.Empty;

        public virtual string Potencia { get; set; } = string.Empty;

        public virtual string Motor { get; set; } = string.Empty;

        public virtual string Segmento { get; set; } = string.Empty;

        #endregion
    }
}
