/*
 * Two contribution-type indicators numbered from 1, each with a Descricao text; the enum's default
 * value 0 matches neither member.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types
{
    public enum IndicadorDoTipoDeContribuicao
    {
        [Descricao("Apuração da contribuição exclusivamente a alíquota básica")]
        ExclusivamenteAliquotaBasica = 1,

        [Descricao("Apuração da contribuição a alíquotas específicas (Diferenciadas e/ou por Unidade de Medida)")]
        AliquotasEspecificas = 2,
    }
}
