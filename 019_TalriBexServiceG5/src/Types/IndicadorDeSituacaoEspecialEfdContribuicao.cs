/*
 * Codes a special event for EFD-Contribuições, from opening (0) to closure (4). Nenhum is -1, so a
 * default field reads Abertura, not Nenhum.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeSituacaoEspecialEfdContribuicao
    {
        [Description("Abertura")]
        Abertura = 0,
        [Description("Cisão")]
        Cisao = 1,
        [Description("Fusão")]
        Fusao = 2,
        [Description("Incorporação")]
        Incorporacao = 3,
        [Description("Encerramento")]
        Encerramento = 4,
        [Description("Nenhuma")]
        Nenhum = -1
    }
}
