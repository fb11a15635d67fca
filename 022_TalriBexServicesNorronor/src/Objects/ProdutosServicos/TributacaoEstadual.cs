/*
 * Holds one state tax group: an id, a CFOP, its rate entries and the stock controles it covers.
 * ProdutoServico searches those controles to pick a product's group.
 */
using System.Collections.Generic;
using TalriBex.Framework.Models.Enums.TributacoesEstaduais;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.ServicesNorronor.Objects.ProdutosServicos {
    public class TributacaoEstadual {
        public TributacaoEstadual(int id, int codigoCst, int cfop, IEnumerable<PercentualEstadual> percentuais, IEnumerable<int> produtos) {
            Id = id;
            // The CST appears only in this label. For example, id 2, CST 102 and CFOP 5102 give
            // "Tributação Estadual - 2 (102) - CFOP 5102".
            Descricao = $"Tributação Estadual - {Id} ({codigoCst}) - CFOP {cfop}";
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
