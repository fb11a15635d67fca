/*
 * NF-e contingency modes with display texts, valued 2 to 7 and then 9.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// There are no members at 0, 1 or 8, so default(ConfiguracaoModalidadeContingenciaNfe) is
    /// unnamed and values from storage must be checked against 2 to 7 and 9 rather than assumed
    /// contiguous.
    /// </summary>
    public enum ConfiguracaoModalidadeContingenciaNfe
    {
        [Description("Contingência FS-IA, com impressão do DANFE em formulário de segurança")]
        ContingenciaFsia = 2,

        [Description("Contingência SCAN (Sistema de Contingência do Ambiente Nacional)")]
        ContingenciaScan = 3,

        [Description("Contingência DPEC (Declaração Prévia da Emissão em Contingência)")]
        ContingenciaDpec = 4,

        [Description("Contingência FS-DA, com impressão do DANFE em formulário de segurança")]
        ContingenciaFsda = 5,

        [Description("Contingência SVC-AN (SEFAZ Virtual de Contingência do AN)")]
        ContingenciaSvcan = 6,

        [Description("Contingência SVC-RS (SEFAZ Virtual de Contingência do RS)")]
        ContingenciaSvcrs = 7,

        [Description("Contingência off-line da NFC-e")]
        ContingenciaOffilineNfce = 9
    }
}
