/*
 * Describes one ECF entry in a Z-reduction reply: its manufacture number, status, pending count
 * and list of pending items, which the constructor starts empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias
{
    public class RespostaEcf
    {
        #region Constructors

        public RespostaEcf()
        {
            Pendencias = new List<Pendencia>();
        }
        #endregion

        #region Properties

        [Editable(false)]
        [Display(Name = "Número de fabricação")]
        public string NumeroFabricacaoEcf { get; set; }
        /// <summary>
        /// The numeric status is hidden from generated UI; the read-only description below is what
        /// gets displayed.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public int SituacaoPafEcfCodigo { get; set; }
        [Editable(false)]
        [Display(Name = "Situação")]
        public string SituacaoPafEcfDescricao { get; set; }
        /// <summary>
        /// Stored as its own value; nothing here derives it from Pendencias or checks it against
        /// Pendencias.Count.
        /// </summary>
        [Editable(false)]
        [Display(Name = "Quantidade de pendências")]
        public int QuantidadePendencias { get; set; }
        [Display(AutoGenerateField = false)]
        public List<Pendencia> Pendencias { get; set; }
        #endregion
    }
}
