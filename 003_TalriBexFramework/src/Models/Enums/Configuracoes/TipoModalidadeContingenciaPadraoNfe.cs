/*
 * Two default NF-e contingency modes valued 6 and 7; zero is unnamed.
 */
namespace TalriBex.Framework.Models.Enums.Configuracoes
{
    public enum TipoModalidadeContingenciaPadraoNfe
    {
        ContingenciaSvcan = 6,
        ContingenciaSvcrs = 7,
    }
}
