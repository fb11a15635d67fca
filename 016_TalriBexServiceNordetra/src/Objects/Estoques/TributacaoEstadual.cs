/*
 * Immutable record of one state tax grouping: an id, a CFOP, the per-state percentage entries and
 * the stock ids they apply to. The CST code passed in only feeds the description text and is not
 * kept as a property.
 */
using System.Collections.Generic;

namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    public class TributacaoEstadual
    {
        public TributacaoEstadual(int id, int codigoCst, int cfop, IEnumerable<PercentualEstadual> percentuais, IEnumerable<int> produtos)
        {
            Id = id;
            // Example: id 3, CST 60, CFOP 5405 gives "Tributação Estadual - 3 (60) - Cfop 5405".
            Descricao = string.Format("Tributação Estadual - {0} ({1}) - Cfop {2}", Id, codigoCst, cfop);
            Cfop = cfop;
            Percentuais = percentuais;
            Produtos = produtos;
        }
        public int Id { get; }
        public string Descricao { get; }

        public int Cfop { get; }
        public IEnumerable<PercentualEstadual> Percentuais { get; }
        public IEnumerable<int> Produtos { get; }
    }
}
