/*
 * Builds a report of items moved in a date range, summed per company, product, unit price and
 * department. A movement specification is built step by step from the parameters and run once
 * against the movement repository. The movements are then grouped by company. For each company,
 * the items are flattened, optionally filtered by department, and aggregated. Product, subgroup
 * and brand data are loaded in batches and joined in to fill the returned DTOs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Departamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {
        /// <summary>
        /// Returns one DTO per aggregated item row, with rows appended company by company. An empty
        /// list is returned when no movement matches.
        /// </summary>
        public IEnumerable<ItensMovimentadosPorOrigemDto> ObterItensMovimentadosPorDepartamento(bool consolidado, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto situacaoDto, CodigoDescricaoDto origemDto, CodigoDescricaoDto tributacaoDto, int naturezaOperacao, string departamento, IUsuarioIdentity usuarioIdentity)
        {
            #region Especificacao

            // When not consolidated, the user's company limits the query to its own active
            // movements. When consolidated, active movements of every company are included.
            var specificationsMovimentacao = !consolidado ? EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa) : EntitySpecification<Movimentacao>.Ativo();

            // Only the matched origin's code is used, and only later, when the query runs.
            var origemPesquisaMovimentacao = OrigensPesquisaMovimentacao.Dados.FirstOrDefault(x => x.Codigo == origemDto.Codigo);
            specificationsMovimentacao = specificationsMovimentacao.PorDataHoraEmissao(dataInicial, dataFinal);

            // Resolves the requested situation by code so that it can be tested by type below.
            var situacaoMovimentacao = SituacoesMovimentacao.Dados.FirstOrDefault(x => x.Codigo == situacaoDto.Codigo);

            // Each matching situation type narrows the specification. A situation that is none of
            // these four types adds no situation filter, so every situation is returned.
            if (situacaoMovimentacao.Is<Aguardando>())
            {
                specificationsMovimentacao = specificationsMovimentacao.PorSituacaoAguardando();
            }
            if (situacaoMovimentacao.Is<Concluido>())
            {
                specificationsMovimentacao = specificationsMovimentacao.PorSituacaoConcluido();
            }
            if (situacaoMovimentacao.Is<Cancelado>())
            {
                specificationsMovimentacao = specificationsMovimentacao.PorSituacaoCancelado();
            }
            if (situacaoMovimentacao.Is<Inutilizado>())
            {
                specificationsMovimentacao = specificationsMovimentacao.PorSituacaoInutilizado();
            }
            // Zero or a negative value means any operation nature is accepted.
            if (naturezaOperacao > 0)
            {
                specificationsMovimentacao = specificationsMovimentacao.PorNaturezaOperacao(naturezaOperacao);
            }

            // This restriction is applied on every call, whatever the parameters.
            specificationsMovimentacao = specificationsMovimentacao.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro();
            #endregion

            // The specification is executed only here, after the origin and normal-emission
            // filters are chained on. Every later step works on this in-memory result.
            var movimentacoes = _movimentacaoRepositoryRead.Find(specificationsMovimentacao.PorOrigem(origemPesquisaMovimentacao.Codigo).PorFinalidadeEmissaoNormal());

            // Groups by company reference and takes the document and name from the last movement
            // of each group. One report section is built per entry.
            var empresas = movimentacoes
                .GroupBy(p => p.Empresa.PessoaReferencia)
                .Select(x => new
                {
                    cpfCnpj = x.Last().Empresa.CpfCnpjFormatado,
                    empresa = x.Last().Empresa.Nome,
                    EmpresaId = x.Key,
                })
                .ToListEmptyWhenNull();

            // Active departments are loaded once and used only to turn an item's department
            // reference into a description.
            var departamentos = _departamentoRepositoryRead.Find(EntitySpecification<Departamento>.Ativo()).ToListEmptyWhenNull();
            var lista = new List<ItensMovimentadosPorOrigemDto>();

            foreach (var empresa in empresas)
            {
                // Selects this company's movements and flattens them into their items.
                var itens =
                   movimentacoes.Where(movimentacao => movimentacao.Empresa.PessoaReferencia.Equals(empresa.EmpresaId))
                                .SelectMany(movimentacao =>
                                {
                                    // Items come from ObterItens, which receives the taxation
                                    // filter together with the movement.
                                    var _itens = ObterItens(tributacaoDto, movimentacao);

                                    // An empty or null department string keeps items from every
                                    // department.
                                    if (!string.IsNullOrEmpty(departamento))
                                    {
                                        // The department string is parsed again for each item and
                                        // compared with the item's department reference.
                                        return _itens.Where(x => x.To<IItemSaidaDepartamento>().DepartamentoReferencia.Equals(HelperObjectId.TryParseReferencia(departamento)));
                                    }

                                    return _itens;
                                })
                                .Select(item => new
                                {
                                    item.ProdutoServico.ProdutoServicoReferencia,
                                    Codigo = item.ProdutoServico.CodigoInterno,
                                    item.ProdutoServico.Descricao,
                                    Unidade = item.ProdutoServico.UnidadeMedida.Sigla,
                                    item.Quantidade,
                                    Preco = item.PrecoUnitario,
                                    Desconto = item.TotalDesconto,
                                    item.Total,
                                    DepartamentoReferencia = item.To<IItemSaidaDepartamento>().DepartamentoReferencia,
                                    DepartamentoDescricao = departamentos.FirstOrDefault(x => x.Id.Equals(item.To<IItemSaidaDepartamento>().DepartamentoReferencia))?.Descricao ?? "Não especificado"
                                })
                                .GroupBy(g => new { g.ProdutoServicoReferencia, g.Codigo, g.Descricao, g.Preco, g.Unidade, g.DepartamentoReferencia })
                                .Select(g => new
                                {
                                    g.Key.ProdutoServicoReferencia,
                                    g.Key.Codigo,
                                    g.Key.Descricao,
                                    g.Key.Preco,
                                    g.Key.Unidade,
                                    Quantidade = g.Sum(x => x.Quantidade),
                                    Desconto = g.Sum(x => x.Desconto),
                                    Total = g.Sum(x => x.Total),
                                    CpfCnpjFormatado = empresa.cpfCnpj,
                                    Nome = empresa.empresa,
                                    g.Key.DepartamentoReferencia,
                                    DepartamentoDescricao = g.First().DepartamentoDescricao
                                })
                                .ToListEmptyWhenNull();

                // Products and subgroups are fetched with one id-list query each per company
                // rather than once per item.
                var produtoServicos = _produtoServicoRepositoryRead.GetIn(x => x.Id, itens.Select(x => x.ProdutoServicoReferencia));
                var subGrupos = _subGrupoRepositoryRead.GetIn(x => x.Id, produtoServicos.Select(p => p.SubGrupoReferencia));

                // Only items of type Produto carry a brand. Other product types contribute a null
                // id to this lookup.
                var marcas = _marcaRepositoryRead.GetIn(x => x.Id, produtoServicos.OfType<Produto>().Select(p => p.Marca?.Id));

                // Each aggregated row is joined in memory to its product, subgroup and brand. A
                // missing subgroup or brand becomes an empty string. Weights become 0 when the
                // product is not a Produto.
                lista.AddRange(
                     itens.Select(item => new
                     {
                         item,
                         produtoSerico = produtoServicos.FirstOrDefault(x => x.Id.Equals(item.ProdutoServicoReferencia))
                     })
                     .Select(x => new
                     {
                         x.item,
                         grupo = subGrupos.FirstOrDefault(s => s.Id.Equals(x.produtoSerico.SubGrupoReferencia)),
                         produto = x.produtoSerico as Produto
                     })
                     .Select(x => new
                     {
                         x.item,
                         x.grupo,
                         x.produto,
                         marca = marcas.FirstOrDefault(s => s.Id.Equals(x.produto?.Marca?.Id))
                     })
                     .Select(x => new ItensMovimentadosPorOrigemDto
                     {
                         Descricao = x.item.Descricao,
                         Quantidade = x.item.Quantidade,
                         CodigoInterno = x.item.Codigo,
                         Total = x.item.Total,
                         Desconto = x.item.Desconto,
                         Preco = x.item.Preco,
                         Unidade = x.item.Unidade,
                         SubgrupoReferencia = x.grupo?.Id.ToString() ?? string.Empty,
                         Subgrupo = x.grupo?.Descricao ?? string.Empty,
                         Empresa = x.item.Nome,
                         CnpjEmpresa = x.item.CpfCnpjFormatado,
                         PesoBruto = x.produto?.PesoBruto ?? 0,
                         PesoLiquido = x.produto?.PesoLiquido ?? 0,
                         DepartamentoReferencia = x.item.DepartamentoReferencia.ToStringEmptyWhenDefault(),
                         DepartamentoDescricao = x.item.DepartamentoDescricao.ToStringEmptyWhenNull(),
                         MarcaReferencia = x.marca?.Id.ToString() ?? string.Empty,
                         Marca = x.marca?.Descricao ?? string.Empty
                     }));
            }
            // Rows are ordered by company group first, then in the order produced by the item
            // grouping.
            return lista;
        }
    }
}
