/*
 * Shipping document types with explicit codes between 1 and 99, each with a Descricao holding its
 * display text. The codes are not contiguous.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public enum TipoConhecimentoEmbarque
    {
        [Descricao("AWB")]
        AWB = 1,
        [Descricao("MAWB")]
        MAWB = 2,
        [Descricao("HAWB")]
        HAWB = 3,
        [Descricao("COMAT")]
        COMAT = 4,
        /// <summary>
        /// Code 5 is skipped, as are 15, 21 to 90 and 94 to 98. Casting any of those integers gives
        /// a value with no named member.
        /// </summary>
        [Descricao("R. EXPRESSAS")]
        REXPRESSAS = 6,
        [Descricao("ETIQ. REXPRESSAS")]
        ETIQREXPRESSAS = 7,
        [Descricao("HR. EXPRESSAS")]
        HREXPRESSAS = 8,
        [Descricao("AV7")]
        AV7 = 9,
        [Descricao("BL")]
        BL = 10,
        [Descricao("MBL")]
        MBL = 11,
        [Descricao("HBL")]
        HBL = 12,
        [Descricao("CRT")]
        CRT = 13,
        [Descricao("DSIC")]
        DSIC = 14,
        [Descricao("COMAT BL")]
        COMATBL = 16,
        [Descricao("RWB")]
        RWB = 17,
        [Descricao("HRWB")]
        HRWB = 18,
        [Descricao("TIF/DTA")]
        TIFDTA = 19,
        [Descricao("CP2")]
        CP2 = 20,
        /// <summary>
        /// The member name contains the character Â, so any reference to it needs that exact
        /// spelling, unlike the two NAO members that follow.
        /// </summary>
        [Descricao("NÂO IATA")]
        NÂOIATA = 91,
        [Descricao("MNAO IATA")]
        MNAOIATA = 92,
        [Descricao("HNAO IATA")]
        HNAOIATA = 93,
        [Descricao("OUTROS")]
        OUTROS = 99
    }
}
