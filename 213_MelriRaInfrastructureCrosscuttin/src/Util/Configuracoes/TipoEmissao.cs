/*
 * Emission modes: 1 is normal and 2 to 10 are contingency variants; there is no zero member, so a
 * default 0 is unnamed.
 */
using System.Security.Cryptography.X509Certificates;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes
{
    public enum TipoEmissao
    {
        Normal = 1,
        ContingenciaFsia = 2,
        ContingenciaScan = 3,
        ContingenciaDpec = 4,
        ContingenciaFsda = 5,
        ContingenciaSvcan = 6,
        ContingenciaSvcrs = 7,
        ContingenciaSvcsp = 8,
        ContingenciaOfflineNfce = 9,
        Contingencia = 10
    }
}
