/*
 * Selects which NF-e documents a query returns, from all of them to only those lacking recipient
 * manifestation.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorConsultaNfe
    {
        TodasAsNFe,
        NFeSemManifestacaoDoDestinatario,
        NFeSemManifestacaoDoDestinatarioECienciaDaOperacao
    }
}
