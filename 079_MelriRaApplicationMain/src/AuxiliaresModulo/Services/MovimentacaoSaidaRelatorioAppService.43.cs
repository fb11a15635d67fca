/*
 * Builds an outbound-movements report for one company with one row per sold item line and no
 * aggregation. The method resolves the company, then loads movements that belong to it and pass
 * the caller's filters. It then loads the products selected by the filter and flattens the
 * movements into their fiscal document items. Each kept item is copied into an ItemMovimentadoDto
 * with customer data, a derived unit price and the caller's display flags.
 */
using System;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection.ParametrosSistemas;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Unidades;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.RelatorioPosicaoEstoque;
using MelriRa.Domain.Core.Attributes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Specifications;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Specifications;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Unidades.Specifications;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Specifications;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MongoDB.Bson;
using MoreLinq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        #region GerarMovimentacaoSaida

        /// <summary>
        /// Runs under the UnitOfWork and Publico attributes; the filter supplies the company, the
        /// movement and product specifications, the customer list used for segments and four
        /// display flags copied onto every row.
        /// </summary>
        [Publico]
        [UnitOfWork]
        public MovimentacaosaidaRelatorioDto GerarMovimentacao(RelatorioMovimentacoesFilter filter)
        {
            var movimentacoesRepository = RepositoryFactory.CreateMovimentacoes();

            // The company found here scopes the movement query through its PessoaReferencia, and
            // its Nome and CpfCnpjFormatado are stamped on every output row.
            var empresa = RetornarEmpresa(filter.EmpresaReferencia);

            // A movement is kept only when it belongs to the company and also satisfies the
            // caller's Specification combined with MovimentacaoDeSaida and
            // ImprimirRelatorioMovimentacoes. The whole predicate is handed to
            // ObterMovimentacoesComDetalhes.
            var movimentacaoEstoque =
                movimentacoesRepository.ObterMovimentacoesComDetalhes(
                    i => i.EmpresaReferencia.Equals(empresa.PessoaReferencia) && filter.Specification
                        .SatisfiedBy()
                        .And(MovimentacaoSpecification.MovimentacaoDeSaida(), MovimentacaoSpecification.ImprimirRelatorioMovimentacoes()).IsSatisfiedBy(i));

            // The Ids of these products form the allow-list that each item's
            // ProdutoServicoReferencia is tested against below, so if no product matches, the
            // report comes back empty.
            var produtosServicos = RepositoryFactory.CreateProdutoServico().MatchAs(ProdutoServicoProjection.ExpandDefaultData(), filter.SpecificationProduto());
            
            // An item survives only if it is not cancelled, its fiscal operation moves both stock
            // and finance, and its product is in the allow-list. Preco is Total divided by
            // Quantidade, so an item with Total 30 and Quantidade 3 gets Preco 10.
            var dados = new MovimentacaosaidaRelatorioDto
            {
                Movimentacoes = (from m in movimentacaoEstoque
                    from i in m.Itens.OfType<IItemDocumentoFiscal>()
                        .Where(
                            i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro &&
                                 HelperBool.In(i.ProdutoServico.ProdutoServicoReferencia, produtosServicos.Select(x=>x.Id).ToArray()))
                    select new
                    {
                        // CodigoBarras and DataHoraSaida become null when the To conversions
                        // return null. The segment falls back to the fixed text when the customer
                        // is missing from filter.Pessoas or any link in the Segmentacao chain is
                        // null.
                        CodigoInterno = i.ProdutoServico.CodigoInterno,
                        CodigoBarras = i.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras,
                        Descricao = i.ProdutoServico.Descricao,
                        Quantidade = i.Quantidade,
                        Total = i.Total,
                        UfCliente = m.Pessoa.EnderecoPrincipal?.Municipio?.Uf?.Sigla,
                        MunicipioCliente = m.Pessoa.EnderecoPrincipal?.Municipio?.Nome,
                        Cliente = m.Pessoa.Nome,
                        SegmentoCliente = filter.Pessoas.FirstOrDefault(x => x.Id.Equals(m.Pessoa.PessoaReferencia))
                            ?.Segmentacao?.Tipo?.Descricao ?? "Sem segmentação definida",
                        CPFOuCNPJCliente = m.Pessoa.CpfCnpjFormatado,
                        Documento = i.NumeroMovimentacao,
                        DataHoraEmissao = m.DataHoraEmissao,
                        DataHoraSaida = m.To<NotaFiscal>()?.DataHoraEntradaSaida,
                        Movimentacao = m.Tipo.RetornarDescricaoCurta()
                    }).ToList()
                .Select(
                    arg => new ItemMovimentadoDto
                    {
                        CodigoInterno = arg.CodigoInterno,
                        CodigoBarras = arg.CodigoBarras,
                        DataHoraEmissao = arg.DataHoraEmissao,
                        DataHoraSaida = arg.DataHoraSaida,
                        Movimentacao = arg.Movimentacao,
                        NumeroMovimentacao = arg.Documento,
                        Descricao = arg.Descricao,
                        Preco = arg.Total / arg.Quantidade,
                        Quantidade = arg.Quantidade,
                        Empresa = empresa.Nome,
                        CnpjEmpresa = empresa.CpfCnpjFormatado,
                        Total = arg.Total,
                        NomePessoa = arg.Cliente,
                        MunicipioPessoa = arg.MunicipioCliente,
                        UfPessoa = arg.UfCliente,
                        SegmentoPessoa = arg.SegmentoCliente,
                        EditarQuantidade = filter.EditarQuantidade,
                        SomenteCmvSemInsumo = filter.SomenteCmvSemInsumo,
                        ExibirCustoReposicao = filter.ExibirCustoReposicao,
                        ExibirMargemCmv = filter.ExibirMargemCmv,
                        CpfCnpjPessoa = arg.CPFOuCNPJCliente
                    }).ToList()
            };
            // Rows follow the query order: movements in repository order, then items in the order
            // they appear within each movement.
            return dados;
        }

        #endregion GerarMovimentacaoSaida
    }
}
