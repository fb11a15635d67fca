/*
 * Lists the SPED Fiscal layout versions. Members have no explicit numbers, so Versao001 is 0 and
 * each next member is one higher. The three-digit code lives only in the Descricao text.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Layout version of the SPED Fiscal file; the description is the COD_VER of record 0000.
    /// </summary>
    public enum VersaoSpedFiscal
    {
        /// <summary>
        /// The integer value is one below the code in the Descricao: Versao001 is 0 with "001", and
        /// Versao019 is 18 with "019".
        /// </summary>
        [Descricao("001")] Versao001,
        [Descricao("002")] Versao002,
        [Descricao("003")] Versao003,
        [Descricao("004")] Versao004,
        [Descricao("005")] Versao005,
        [Descricao("006")] Versao006,
        [Descricao("007")] Versao007,
        [Descricao("008")] Versao008,
        [Descricao("009")] Versao009,
        [Descricao("010")] Versao010,
        [Descricao("011")] Versao011,
        [Descricao("012")] Versao012,
        [Descricao("013")] Versao013,
        [Descricao("014")] Versao014,
        [Descricao("015")] Versao015,
        [Descricao("016")] Versao016,
        [Descricao("017")] Versao017,
        [Descricao("018")] Versao018,
        [Descricao("019")] Versao019
    }
}
