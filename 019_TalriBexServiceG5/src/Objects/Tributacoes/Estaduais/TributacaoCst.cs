/*
 * Taxation rule that adds a Cst situation, typed as the base SituacaoTributaria, held as an object
 * and an id.
 */
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;
namespace TalriBex.ServiceG5.Objects.Tributacoes.Estaduais
{
    public class TributacaoCst : Base.TributacaoSituacaoTributaria
    {
        public Base.SituacaoTributaria Cst { get; set; }

        public int CstId { get; set; }
    }
}
