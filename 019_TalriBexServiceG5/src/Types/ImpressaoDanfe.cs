/*
 * Chooses how a DANFE is produced, or whether one is produced at all. The options run from none at
 * 0 through portrait, landscape, simplified and NFC-e to NFC-e sent as an electronic message at 5.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum ImpressaoDanfe
    {
        [Description("Sem geração de DANFE")]
        SemGeracaoDanfe,
        [Description("DANFE Retrato")]
        DanfeNormalRetrato,
        [Description("DANFE Paisagem")]
        DanfeNormalPaisagem,
        [Description("DANFE Simplificado")]
        DanfeSimplificado,
        [Description("DANFE NFC-e")]
        DanfeNfce,
        [Description("DANFE NFC-e em mensagem eletrônica")]
        DanfeNfceEmMensagemEletronica
    }
}
