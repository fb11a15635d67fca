/*
 * Ranks a product's stock grade entries by quantity sold, turning outgoing stock movements into
 * report rows. A lookup built from the product's stock items maps each grade entry, and each item
 * whose parent reference is that entry, to the grade. Outgoing movements are then summed per
 * grade, sorted and numbered.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using MongoDB.Bson;
using MongoDB.Driver;

using MelriRa.Infrastructure.Crosscutting.Helper;

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
    {
        private static IEnumerable<MovimentacaoProdutoServicoGradeDto> ObterGradesVendidas(Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ProdutoEmpresa produtoEmpresa, 
            IEnumerable<EstoqueQuantidadeMovimentacao> quantidadesMovimentacao)
        {
            // The cast yields null for any other stock type, and such products give no rows.
            var estoque = produtoEmpresa.Estoque as Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoqueBase;
            if (HelperObject.IsNull(estoque))
            {
                return Enumerable.Empty<MovimentacaoProdutoServicoGradeDto>();
            }

            var itensEstoque = estoque.Itens.ToListEmptyWhenNull();
            var gradePorItemEstoque = new Dictionary<ObjectId, Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.IItemEstoqueGrade>();
            foreach (var grade in itensEstoque.OfType<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.IItemEstoqueGrade>())
            {
                // A grade maps to itself and its child items map to it, so movements recorded
                // against either fall into one group.
                gradePorItemEstoque[grade.Id] = grade;
                foreach (var itemGrade in itensEstoque.Where(x => x.EstoqueReferenciaParent.Equals(grade.Id)))
                {
                    gradePorItemEstoque[itemGrade.Id] = grade;
                }
            }
            if (!gradePorItemEstoque.Any())
            {
                return Enumerable.Empty<MovimentacaoProdutoServicoGradeDto>();
            }

            // Movements whose reference is not in the lookup are filtered out first, so the
            // indexer lookup in GroupBy always finds its key.
            var dtos = quantidadesMovimentacao
                .OfType<EstoqueQuantidadeMovimentacaoSaida>()
                .Where(x => gradePorItemEstoque.ContainsKey(x.EstoqueReferencia))
                .GroupBy(x => gradePorItemEstoque[x.EstoqueReferencia].Id)
                .Select(grupo =>
                {
                    // The group key is a grade id, and every grade was mapped to itself above.
                    var grade = gradePorItemEstoque[grupo.Key];

                    // Quantities are summed and negated, so movements of -3 and -2 give 5. Rows
                    // whose result is not above zero are dropped, and ties are ordered by larger
                    // Total.
                    return new MovimentacaoProdutoServicoGradeDto
                    {
                        Linha = HelperObject.IsNull(grade.Linha) ? string.Empty : HelperString.ToStringEmptyWhenNull(grade.Linha.Descricao),
                        Coluna = HelperObject.IsNull(grade.Coluna) ? string.Empty : HelperString.ToStringEmptyWhenNull(grade.Coluna.Descricao),
						CodigoBarras = HelperString.ToStringEmptyWhenNull(grade.CodigoBarras),
                        Quantidade = grupo.Sum(x => x.Quantidade) * -1,
                        Total = grupo.Sum(x => x.TotalLiquido),
                    };
                })
                .Where(x => x.Quantidade > 0)
                .OrderByDescending(x => x.Quantidade)
                .ThenByDescending(x => x.Total)
                .ToList();
                
            // Positions are 1-based in sorted order, and only the first row is flagged
            // MaisVendida.
            for(var i = 0; i < dtos.Count; i++)
            {
                dtos[i].Posicao = i + 1;
                dtos[i].MaisVendida = i == 0;
            }
			
            return dtos;
        }
    }
}
