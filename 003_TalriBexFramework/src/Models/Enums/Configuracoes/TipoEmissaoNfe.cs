/*
 * NF-e emission kinds valued 1 and 9; zero and 2 to 8 are unnamed.
 */
namespace TalriBex.Framework.Models.Enums.Configuracoes
{
    public enum TipoEmissaoNfe
    {
        Normal = 1,
        Contingencia = 9,
    }
}
