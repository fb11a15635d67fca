/*
 * Two environment kinds starting at 1, so the default zero is unnamed.
 */
namespace TalriBex.Framework.Models.Enums.Configuracoes
{
    public enum TipoAmbiente
    {
        Producao = 1,
        Homologacao = 2,
    }
}
