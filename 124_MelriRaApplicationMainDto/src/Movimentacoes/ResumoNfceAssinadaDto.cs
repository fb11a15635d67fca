/*
 * Holds an identifier, number, access key, amount, version and signed XML text for a signed NFCe,
 * starting with empty or zero values.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class ResumoNfceAssinadaDto
    {
        public string Id { get; set; } = string.Empty;
        public long Numero { get; set; } = default(long);
        public string ChaveAcesso { get; set; } = string.Empty;
        public decimal Valor { get; set; } = default(decimal);
        /// <summary>
        /// Versao starts at TimeSpan.MinValue, a negative duration, rather than zero.
        /// </summary>
        public TimeSpan Versao { get; set; } = TimeSpan.MinValue;
        public string ArquivoXmlAssinado { get; set; } = string.Empty;
    }
}
