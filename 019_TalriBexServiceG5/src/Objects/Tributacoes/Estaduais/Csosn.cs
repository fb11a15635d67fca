/*
 * Subclass of SituacaoTributaria that adds no members, so it carries only Id and Codigo.
 */
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais.Base;

namespace TalriBex.ServiceG5.Objects.Tributacoes.Estaduais
{
    public class Csosn : SituacaoTributaria
    {
    }
}
