/*
 * A plain data holder with no logic: a nested RamoAtividadeDto, two flags, several string settings
 * and one integer amount. Every string starts as String.Empty, so a newly built object has no null
 * strings.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Contas;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class EmitenteMobileDto
    {
        /// <summary>
        /// Starts as a new instance so callers can read its members without a null check, even when
        /// nothing assigned it.
        /// </summary>
        public RamoAtividadeDto RamoAtividade { get; set; } = new RamoAtividadeDto();
        public bool IsMatriz { get; set; }
        public bool IsEmitente { get; set; }
        public string ShipayAccessKey { get; set; } = String.Empty;
        public string ShipaySecretKey { get; set; } = String.Empty;
        public string EmailDePagar { get; set; } = String.Empty;
        public string SenhaDePagar { get; set; } = String.Empty;
        public string TokenDePagar { get; set; } = String.Empty;
        /// <summary>
        /// Defaults to zero; nothing here checks its range.
        /// </summary>
        public int QuantidadeMinimaCreditoDePagar { get; set; }
    }
}
