/*
 * Builds purchase-entry report rows per person and product from stock movements in a period. It
 * loads the qualifying products first, then the movements, flattens their product items and keeps
 * those whose product is among the loaded ones. It then groups the items by person, product and
 * unit price, sums the amounts and maps each group to an ItemMovimentadoDto finished by
 * ProcessarEstoque. The second overload also narrows by the people from
 * ObterIdsPessoasRemetenteOuDestinatario and by company, and picks cost or invoice price. It can
 * also reorder rows by price within each product code. Both overloads read data through the
 * class's _unitOfWork.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core.Contracts.UnitOfWork;
using MelriRa.Domain.Core.ValueObjects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoSpecifications;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacaoSpecifications;
using MelriRa.Domain.Main.Contracts.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Contracts.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Contracts.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.ValueObjects;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Categorias;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Categorias.CategoriaSpecifications;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Grades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Marcas.MarcaSpecifications;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Contracts.Aggregates.MovimentacoesAgg.ItemSpecifications;
using MelriRa.Domain.Main.Contracts.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.City;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistoricoSpecifications;
using MoreLinq;


namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoEntradaRelatorioAppService : IMovimentacaoEntradaRelatorioAppService
    {
        /// <summary>
        /// Returns null for a null parameter. Movements are filtered only by the specifications and
        /// the period, not by person or company, so the report can mix companies.
        /// </summary>
        public List<ItemMovimentadoDto> ObterEntradasPorProdutos(DescontoJurosPorFormaPagamentoRelatorioDto parametro)
        {
            if (parametro == null) return null;

            // Keeps the parameter company's formatted document and reference; the reference picks
            // the movement whose company name is shown, and the document fills CnpjEmpresa.
            var empresa = new { parametro.Empresa.CpfCnpjFormatado, parametro.Empresa.PessoaReferencia };

            var specQuantidade = new ProdutoAtivoEstoqueMovimentacaoSpecification(true);
            var specTotal = new ProdutoInativoEstoqueMovimentacaoSpecification(true);
            // Or lets products pass whether they match the active or the inactive specification.
            var spec = specQuantidade.Or(specTotal);

            // MovimentaEstoque  &&  Recebido
            var specQuantidadeMovimentaEstoque = new ItemComEstoqueOperacaoSpecification(true);
            var specQuantidadeEstoqueRecebido = new ItemEstoqueRecebidoDevolvidoSpecification(true);
            // And requires a movement to satisfy both the stock-operation and the
            // received/returned specifications.
            var specQuantidadeEstoqueCompleto = specQuantidadeMovimentaEstoque.And(specQuantidadeEstoqueRecebido);

            // Materialised once; its Ids are the allowed product references in the item filter
            // below, and that Id array is rebuilt for every item tested.
            var resultado = _unitOfWork.Context.Set<ProdutoServico>()
                .Where(spec)
                .ToList();

            // Both date bounds are inclusive through CompareDate; ToList loads the movements so
            // every later step runs in memory.
            var movimentacoes = _unitOfWork.Context.Set<Movimentacao>()
                .Where(specQuantidadeEstoqueCompleto)
                .Where(m => m.DataMovimento.CompareDate(">=", parametro.Periodo.DataInicial))
                .Where(m => m.DataMovimento.CompareDate("<=", parametro.Periodo.DataFinal))
                .ToList();

            // Keeps only product items that are not cancelled and whose fiscal operation moves
            // both stock and finance, pairing each with its movement's person. This sequence is
            // lazy and is enumerated by the GroupBy.
            var itensQuantidade = movimentacoes
                .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscalProduto>().Where(i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro && i.ProdutoServico.ProdutoServicoReferencia.In(resultado.Select(x => x.Id).ToArray())),
                    (m, i) => new
                    {
                        m.Pessoa.Nome,
                        m.Pessoa.CpfCnpjFormatado,
                        i.ProdutoServico.CodigoInterno,
                        i.ProdutoServico.Descricao,
                        i.Quantidade,
                        i.Desconto,
                        i.OutrasDespesas,
                        i.Total,
                        i.Estoque,
                        i.PrecoUnitario
                    });

            // Unit price is part of the key, so one person buying one product at two prices gives
            // two rows: quantities 2 and 3 at 5.00 plus 1 at 6.00 become 5 at 5.00 and 1 at 6.00.
            var itensAgrupados = itensQuantidade.GroupBy(i => new
            {
                i.Nome,
                i.CpfCnpjFormatado,
                i.CodigoInterno,
                i.Descricao,
                i.PrecoUnitario
            }).ToList();

            // Each group sums quantity, discount, other expenses and total, and collects every
            // item's stock cast to EstoqueDto before ProcessarEstoque runs on the DTO.
            var itensDtos = itensAgrupados.Select(itensGroup => new ItemMovimentadoDto
            {
                NomePessoa = itensGroup.Key.Nome,
                CpfCnpjPessoa = itensGroup.Key.CpfCnpjFormatado,
                CodigoInterno = itensGroup.Key.CodigoInterno,
                Descricao = itensGroup.Key.Descricao,
                Preco = itensGroup.Key.PrecoUnitario,
                Quantidade = itensGroup.Sum(x => x.Quantidade),
                Desconto = itensGroup.Sum(x => x.Desconto),
                OutrasDespesas = itensGroup.Sum(x => x.OutrasDespesas),
                Total = itensGroup.Sum(x => x.Total),
                Estoque = itensGroup.Select(x => (EstoqueDto)x.Estoque).ToList(),
                Empresa = movimentacoes.FirstOrDefault(x => x.EmpresaReferencia.Equals(empresa.PessoaReferencia)).Empresa.Nome,
                CnpjEmpresa = empresa.CpfCnpjFormatado
            }.ProcessarEstoque());

            // The Select is lazy; ToList runs the mapping once.
            return itensDtos.ToList();
        }

        /// <summary>
        /// Returns null for a null parameter; otherwise narrows to the chosen people and to the
        /// parameter company.
        /// </summary>
        public List<ItemMovimentadoDto> ObterEntradasPorProdutos(ParametroRelatorioMovimentacaoEntradaPeriodoDto parametro)
        {
            if (parametro == null) return null;

            // An empty array means no person filter is added.
            var pessoaReferencia = ObterIdsPessoasRemetenteOuDestinatario(parametro);

            var empresa = new { parametro.Empresa.CpfCnpjFormatado, parametro.Empresa.PessoaReferencia };

            var specQuantidade = new ProdutoAtivoEstoqueMovimentacaoSpecification(true);
            var specTotal = new ProdutoInativoEstoqueMovimentacaoSpecification(true);
            var spec = specQuantidade.Or(specTotal);

            // MovimentaEstoque  &&  Recebido
            var specQuantidadeMovimentaEstoque = new ItemComEstoqueOperacaoSpecification(true);
            var specQuantidadeEstoqueRecebido = new ItemEstoqueRecebidoDevolvidoSpecification(true);
            var specQuantidadeEstoqueCompleto = specQuantidadeMovimentaEstoque.And(specQuantidadeEstoqueRecebido);

            var resultado = _unitOfWork.Context.Set<ProdutoServico>()
                .Where(spec)
                .ToList();

            // Kept as a query so the optional person filter joins the date and specification
            // filters before loading.
            var query = _unitOfWork.Context.Set<Movimentacao>()
                .Where(specQuantidadeEstoqueCompleto)
                .Where(m => m.DataMovimento.CompareDate(">=", parametro.Periodo.DataInicial))
                .Where(m => m.DataMovimento.CompareDate("<=", parametro.Periodo.DataFinal))
                ;
            if (pessoaReferencia.Length > 0)
                query = query.Where(m => pessoaReferencia.Contains(m.PessoaReferencia));

            // The company filter runs in memory after loading, so every later step sees only this
            // company's movements.
            var movimentacoes = query.ToList()
                .Where(m => m.EmpresaReferencia.Equals(empresa.PessoaReferencia))
                .ToList();

            // The price is CustoUnitario unless DetalharCustoDescargaExtra is
            // ApenasNotaFiscalFatura, which keeps the invoice PrecoUnitario. The product reference
            // is carried for the manufacturer code lookup.
            var itensQuantidade = movimentacoes
                .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscalProduto>().Where(i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro && i.ProdutoServico.ProdutoServicoReferencia.In(resultado.Select(x => x.Id).ToArray())),
                    (m, i) => new
                    {
                        m.Pessoa.Nome,
                        m.Pessoa.CpfCnpjFormatado,
                        i.ProdutoServico.CodigoInterno,
                        i.ProdutoServico.Descricao,
                        i.ProdutoServico.ProdutoServicoReferencia,
                        i.Quantidade,
                        i.Desconto,
                        i.OutrasDespesas,
                        i.Total,
                        i.Estoque,
                        PrecoUnitario = parametro.DetalharCustoDescargaExtra != TipoMovimentacaoEntradaDetalharCusto.ApenasNotaFiscalFatura ? i.CustoUnitario : i.PrecoUnitario
                    });

            // Adding the product reference to the key keeps apart products that share code and
            // description.
            var itensAgrupados =
                itensQuantidade.GroupBy(i =>
                    new
                    {
                        i.Nome,
                        i.CpfCnpjFormatado,
                        i.CodigoInterno,
                        i.Descricao,
                        i.ProdutoServicoReferencia,
                        i.PrecoUnitario
                    }).ToList();

            var itensDtos = itensAgrupados.Select(itensGroup =>
            {
                // Since movimentacoes holds only this company's movements, this is simply the
                // first of them.
                var movimentacaoLocal = movimentacoes.FirstOrDefault(x => x.EmpresaReferencia.Equals(empresa.PessoaReferencia));
                var item = new ItemMovimentadoDto
                {
                    NomePessoa = itensGroup.Key.Nome,
                    CpfCnpjPessoa = itensGroup.Key.CpfCnpjFormatado,
                    CodigoInterno = itensGroup.Key.CodigoInterno,
                    Descricao = itensGroup.Key.Descricao,
                    Preco = itensGroup.Key.PrecoUnitario
                };

                item.Quantidade = itensGroup.Sum(x => x.Quantidade);
                item.Desconto = itensGroup.Sum(x => x.Desconto);
                item.OutrasDespesas = itensGroup.Sum(x => x.OutrasDespesas);
                item.Total = itensGroup.Sum(x => x.Total);
                item.Estoque = itensGroup.Select(x => (EstoqueDto)x.Estoque).ToList();
                item.Empresa = movimentacaoLocal.Empresa.Nome;
                // Finds the product in the loaded list by reference and converts it to Produto; a
                // missing manufacturer code yields an empty string.
                item.CodigoFabricante = resultado.FirstOrDefault(x => x.Id.Equals(itensGroup.Key.ProdutoServicoReferencia)).To<Produto>()?.CodigoFabricante.ToStringEmptyWhenNull() ?? string.Empty;
                item.CnpjEmpresa = empresa.CpfCnpjFormatado;

                return item.ProcessarEstoque();
            });

            // Wraps the lazy in-memory sequence; each later enumeration reruns the mapping and
            // builds new DTOs.
            var query1 = itensDtos.AsQueryable();

            // In this mode rows are regrouped by price within each product code instead of
            // returned in grouping order.
            if (parametro.ConsiderarRecebidoEmpresaNoValorUnitario)
            {
                List<ItemMovimentadoDto> listaRetornar = new List<ItemMovimentadoDto>();
                // Distinct pairs of price and product code, in first-seen order.
                var precoUnitarios = query1.Select(x => new { x.Preco, x.CodigoInterno }).Distinct().ToList();

                foreach (var precoUnitario in precoUnitarios)
                {
                    // Rows with this exact price and code.
                    var lista = query1.Where(x => x.Preco == precoUnitario.Preco && x.CodigoInterno == precoUnitario.CodigoInterno).ToList();
                    // Rows with the same code but a different price.
                    var listaEm = query1.Where(x => x.Preco != precoUnitario.Preco && x.CodigoInterno == precoUnitario.CodigoInterno).ToList();

                    if (listaEm != null && listaEm.NotEmpty())
                    {
                        // The foreach enumerates the list as it was when the loop began, so
                        // reassigning listaRetornar inside does not disturb it. For person A with
                        // code P at 5 then at 6, the first pass adds the 5 row. The second pass
                        // re-adds the 5 row for A, then adds the 6 row.
                        foreach (var itemMovimentadoDto in listaRetornar)
                        {
                            var listaSalvar = listaEm.Where(x => x.CpfCnpjPessoa == itemMovimentadoDto.CpfCnpjPessoa);
                            listaRetornar = listaRetornar.Concat(listaSalvar).ToList();
                        }
                    }

                    // Rows at this price always follow any rows added from other prices.
                    listaRetornar = listaRetornar.Concat(lista).ToList();
                }
                return listaRetornar;
            }
            else
            {
                // Without the option, rows come out in grouping order, each already processed by
                // ProcessarEstoque.
                return query1.ToList();
            }
        }
    }
}
