/*
 * Extends the generic ProdutoServico read repository with one query that returns every Composicao,
 * with no filter argument.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public interface IProdutoServicoRepositoryRead : IRepositoryRead<ProdutoServico>
    {
        IEnumerable<Composicao> ObterComposicoes();
    }
}
