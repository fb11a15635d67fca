/*
 * Chooses the basic rate only (1) or specific rates (2) for the contribution calculation, with
 * explanatory Description texts. The value 0 has no member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDoTipoDeContribuicaoEfdContribuicao
    {
        [Description("Apuração da contribuição exclusivamente a alíquota básica")]
        ExclusivamenteAliquotaBasica = 1,
        [Description("Apuração da contribuição a alíquotas específicas (Diferenciadas e/ou por Unidade de Medida)")]
        AliquotasEspecificas = 2
    }
}
