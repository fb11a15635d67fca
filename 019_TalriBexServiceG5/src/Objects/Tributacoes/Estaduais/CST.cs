/*
 * Cst is a SituacaoTributaria with nothing added or overridden.
 */
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais.Base;

namespace TalriBex.ServiceG5.Objects.Tributacoes.Estaduais
{
    public class Cst : SituacaoTributaria
    {
    }
}
