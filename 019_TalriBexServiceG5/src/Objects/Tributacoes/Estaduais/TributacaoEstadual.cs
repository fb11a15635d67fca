/*
 * State taxation with a description and its PercentualEstadual rows. The constructor starts
 * Percentuais as an empty List, so enumerating a new instance yields nothing instead of throwing.
 */
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;
using System.Collections.Generic;

namespace TalriBex.ServiceG5.Objects.Tributacoes.Estaduais
{
    public class TributacaoEstadual
    {
        public TributacaoEstadual() {
            this.Percentuais = new List<PercentualEstadual>();
        }

        public int Id { get; set; }

        public string Descricao { get; set; }

        public IEnumerable<PercentualEstadual> Percentuais { get; set; }
    }
}
