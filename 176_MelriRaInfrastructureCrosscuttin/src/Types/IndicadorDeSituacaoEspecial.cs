/*
 * Special-situation indicators, each carrying a Descricao text.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types
{
    public enum IndicadorDeSituacaoEspecial
    {
        [Descricao("Abertura")]
        Abertura = 0,
        [Descricao("Cisão")]
        Cisao = 1,
        [Descricao("Fusão")]
        Fusao = 2,
        [Descricao("Incorporação")]
        Incorporacao = 3,
        [Descricao("Encerramento")]
        Encerramento = 4,
        /// <summary>
        /// Nenhum is -1, outside 0–4, so the enum's default value is Abertura rather than Nenhum.
        /// </summary>
        [Descricao("Nenhuma")]
        Nenhum = -1
    }
}
