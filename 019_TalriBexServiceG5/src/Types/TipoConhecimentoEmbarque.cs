/*
 * Bill of lading kinds with numbers fixed at intervals, starting with AWB at 1; members without an
 * explicit value take the previous value plus one.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoConhecimentoEmbarque
    {
        [Description("AWB")]
        AWB = 1,
        [Description("MAWB")]
        MAWB,
        [Description("HAWB")]
        HAWB,
        [Description("COMAT")]
        COMAT,
        /// <summary>
        /// REXPRESSAS jumps to 6 and COMATBL to 16, so 5 and 15 have no member, and DSIC is 14.
        /// </summary>
        [Description("R. EXPRESSAS")]
        REXPRESSAS = 6,
        [Description("ETIQ. REXPRESSAS")]
        ETIQREXPRESSAS,
        [Description("HR. EXPRESSAS")]
        HREXPRESSAS,
        [Description("AV7")]
        AV7,
        [Description("BL")]
        BL,
        [Description("MBL")]
        MBL,
        [Description("HBL")]
        HBL,
        [Description("CRT")]
        CRT,
        [Description("DSIC")]
        DSIC,
        [Description("COMAT BL")]
        COMATBL = 16,
        [Description("RWB")]
        RWB = 17,
        [Description("HRWB")]
        HRWB = 18,
        [Description("TIF/DTA")]
        TIFDTA,
        [Description("CP2")]
        CP2,
        /// <summary>
        /// This block restarts at 91, giving MNAOIATA 92 and HNAOIATA 93, before OUTROS at 99.
        /// </summary>
        [Description("NÂO IATA")]
        NÂOIATA = 91,
        [Description("MNAO IATA")]
        MNAOIATA,
        [Description("HNAO IATA")]
        HNAOIATA,
        [Description("OUTROS")]
        OUTROS = 99
    }
}
