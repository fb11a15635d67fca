/*
 * Builds a per-company report of FCP amounts on sold product items. It queries completed
 * movements, excluding returns and some consumer-invoice cases, filtered by company scope, origin
 * and date range. It then groups them by company and flattens each company's non-cancelled product
 * items. For each item, three helpers read the FCP percentage, value and base from the item's tax
 * percentage object. Rows are grouped by product, movement, CFOP and percentage, and their amounts
 * are summed. Two further helpers expand a sold composition into its component quantities and
 * summarise fuel dispensing records by nozzle, pump and tank.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        public IEnumerable<ItemMovimentadoTributacaoFcpDto> ObterItensVendidosComFcp(DateTime dataInicial,
            DateTime dataFinal, bool consolidado,
            CodigoDescricaoDto origemDto, IUsuarioIdentity usuarioIdentity)
        {
            // Every product/service record is loaded, and its ids are used twice: as a query
            // filter and again when picking items per company.
            var produtosServicos = _produtoServicoRepositoryRead
                .Find(EntitySpecification<ProdutoServico>.All());

            // When consolidado is true, active movements of every company are included; otherwise
            // only those of the user's company.
            ISpecification<Movimentacao> specification = consolidado
                ? EntitySpecification<Movimentacao>.Ativo()
                : EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);

            // The origin is found by matching the code of origemDto against the fixed list of
            // search origins.
            var origens = OrigensPesquisaMovimentacao.Dados.FirstOrDefault(x => x.Codigo == origemDto.Codigo);
            // Purchases are filtered by entry/exit date and every other origin by emission date.
            specification = origens is Compra
                ? MovimentacaoSpecification.PorDataHoraEntradaSaida(
                    specification, dataInicial, dataFinal)
                : MovimentacaoSpecification.PorDataEmissao(specification, dataInicial, dataFinal);

            // An emission-date filter is layered on top of the previous one, so a purchase must
            // fall inside the range by both its entry/exit date and its emission date.
            var newSpecification = MovimentacaoSpecification.PorDataEmissao(
                    MovimentacaoSpecification.PorOrigem(
                        MovimentacaoSpecification.PorSituacaoConcluido(specification), origens.Codigo),
                    dataInicial, dataFinal)
                .PorProdutoServicoReferencia(produtosServicos.Select(x => x.Id).ToArray())
                .PorNaturezaOperacaoDiferenteDevolucao()
                .PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro();

            var movimentacoes = _movimentacaoRepositoryRead.Find(newSpecification);

            // Movements are grouped by the company's person reference, and the CNPJ and name are
            // taken from the last movement in each group.
            var empresas = movimentacoes.GroupBy(movimentacao => new
                    {PessoaReferencia = movimentacao.Empresa.PessoaReferencia})
                .Select(x => new
                {
                    cnpj = x.Last().Empresa.CpfCnpjFormatado, nome = x.Last().Empresa.Nome,
                    id = x.Key.PessoaReferencia
                }).ToListEmptyWhenNull();

            var itemMovimentadoTributacaoFcpDtos = new List<ItemMovimentadoTributacaoFcpDto>();


            foreach (var empresa in empresas)
            {
                // Only items of the IItemDocumentoAuxiliarProduto kind are kept, and only if they
                // are not cancelled and their product reference is among the loaded ids.
                var itens = movimentacoes.Where(x => x.Empresa.PessoaReferencia == empresa.id)
                    .SelectMany(m => m.Itens.OfType<IItemDocumentoAuxiliarProduto>().
                        Where(i => !i.Cancelado && i.ProdutoServico.ProdutoServicoReferencia.In(produtosServicos.Select(x=> x.Id).ToArray())));

                // The group key leaves out subtotal, base and FCP value, so those are summed. It
                // also leaves out the ICMS-ST rate, so only the first row's rate is kept. For
                // example, two items of the same product, movement, CFOP and 2% rate, with FCP
                // values of 1.50 and 2.50, become one row with ValorFcp 4.00.
                itemMovimentadoTributacaoFcpDtos.AddRange(itens.Select(item =>
                    {
                        var codigoInterno = item.ProdutoServico.CodigoInterno;
                        var descricao = item.ProdutoServico.Descricao;
                        var numeroMovimentacao = item.NumeroMovimentacao;
                        var cfop = item.OperacaoFiscal.Cfop.Codigo;
                        var subtotal = item.Total;
                        var percentual = ObterPercentualFcp(item);
                        var fcpVendido = ObterValorFcp(item);
                        var baseCalculoFcp = ObterBaseCalculoFcp(item);
                        // The rate is read only when the item's percentage is an
                        // IPercentualTributado, and it defaults to 0 otherwise.
                        var aliquotaIcmsSt = item.To<IItemDocumentoAuxiliarProduto>()?.Percentual?.To<IPercentualTributado>()
                                ?.Valor ?? 0;

                        return new
                        {
                            codigoInterno, descricao, numeroMovimentacao, cfop, subtotal, aliquotaIcmsSt, percentual,
                            fcpVendido, baseCalculoFcp,
                        };
                    })
                    .GroupBy(
                        g => new
                        {
                            g.codigoInterno, g.descricao, g.numeroMovimentacao, g.cfop, g.percentual
                        })
                    .Select(s => new ItemMovimentadoTributacaoFcpDto()
                    {
                        CodigoInterno = s.Key.codigoInterno,
                        Descricao = s.Key.descricao,
                        Cfop = s.Key.cfop,
                        NumeroMovimentacao = s.Key.numeroMovimentacao,
                        AliquotaIcmsSt = s.First().aliquotaIcmsSt,
                        BaseCalculoFcp = s.Sum(x => x.baseCalculoFcp),
                        PercentualFcp = s.Key.percentual,
                        ValorFcp = s.Sum(x => x.fcpVendido),
                        SubTotal = s.Sum(x => x.subtotal),
                    }));
            }

            // Rows follow company grouping order, with each company's rows appended after the
            // previous company's.
            return itemMovimentadoTributacaoFcpDtos;
        }

        /// <summary>
        /// Returns the internal FCP percentage by checking the percentage kinds in a fixed order:
        /// taxed first, then substitution, then previously collected by substitution. It returns 0
        /// when the percentage is null or matches none of these.
        /// </summary>
        private decimal ObterPercentualFcp(IItemDocumentoAuxiliarProduto item)
        {
            var percentual = item.Percentual;

            if (percentual.IsNotNull())
            {
                if (percentual.Is<IPercentualTributado>())
                {
                    return percentual.To<IPercentualTributado>().PercentualFundoCombatePobrezaInterno;
                }
                if (percentual.Is<IPercentualSubstituicaoTributaria>())
                {
                    return percentual.To<IPercentualSubstituicaoTributaria>().PercentualFundoCombatePobrezaStInterno;
                }
                if (percentual.Is<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>())
                {
                    // A null result from the conversion yields 0 instead of failing.
                    return percentual.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()
                               ?.PercentualFundoCombatePobrezaStInterno ?? 0;
                }
            }

            return (decimal) 0;
        }

        /// <summary>
        /// Mirrors ObterPercentualFcp with the same precedence, but returns the FCP value instead
        /// of the rate, so both figures for a row come from the same percentage kind.
        /// </summary>
        private decimal ObterValorFcp(IItemDocumentoAuxiliarProduto item)
        {
            var percentual = item.Percentual;

            if (percentual.IsNotNull())
            {
                if (percentual.Is<IPercentualTributado>())
                {
                    return percentual.To<IPercentualTributado>().ValorFundoCombatePobrezaInterno;
                }
                if (percentual.Is<IPercentualSubstituicaoTributaria>())
                {
                    return percentual.To<IPercentualSubstituicaoTributaria>().ValorFundoCombatePobrezaStInterno;
                }
                if (percentual.Is<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>())
                {
                    return percentual.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()
                               ?.ValorFundoCombatePobrezaStInterno ?? (decimal) 0;
                }
            }

            return (decimal) 0;
        }

        /// <summary>
        /// Uses a different precedence than the other two helpers: any percentage carrying FCP data
        /// supplies its own FCP base first, then substitution supplies its internal ST FCP base.
        /// </summary>
        private decimal ObterBaseCalculoFcp(IItemDocumentoAuxiliarProduto item)
        {
            var percentual = item.Percentual;

            if (percentual.IsNotNull())
            {
                if (percentual.Is<IPercentualFundoCombatePobreza>())
                {
                    return percentual.To<IPercentualFundoCombatePobreza>()
                        .BaseCalculoFundoCombatePobreza;
                }

                if (percentual.Is<IPercentualSubstituicaoTributaria>())
                {
                    return percentual.To<IPercentualSubstituicaoTributaria>().ValorBaseCalculoFundoCombatePobrezaStInterno;
                }

                // In every remaining case the plain calculation base of a taxed percentage is
                // used, or 0 when the conversion gives null.
                return percentual.To<IPercentualTributado>()?.ValorBaseCalculo ?? (decimal) 0;
            }

            return (decimal) 0;
        }

        /// <summary>
        /// Only a Composicao yields rows, one per component. Each row's sold quantity is the item
        /// quantity times the component quantity, so selling 3 kits of a component used 2 per kit
        /// gives 6.
        /// </summary>
        private IEnumerable<ComponenteVendidoDto> ObterComponentesItensVendidos(ProdutoServico produtoServico,
            decimal quantidade)
        {
            if (produtoServico is Composicao)
            {
                var composicao = produtoServico.To<Composicao>();
                var componentes = composicao.Componentes.Select(c => new ComponenteVendidoDto()
                {
                    Descricao = c.ProdutoDescricao.ToStringEmptyWhenNull(), QuantidadeComposicao = c.Quantidade,
                    QuantidadeVendida = quantidade * c.Quantidade
                });

                return componentes.ToListEmptyWhenNull();
            }

            // Products that are not compositions have no components to report.
            return Enumerable.Empty<ComponenteVendidoDto>();
        }

        /// <summary>
        /// Keeps dispensing records whose unit price equals precoUnitario exactly, then sums the
        /// litres per nozzle, pump and tank.
        /// </summary>
        private IEnumerable<AbastecimentoVendidoDto> ObterAbastecimentosItensVendidos(
            IEnumerable<RegistroAbastecimento> abastecimentos, decimal precoUnitario)
        {
            var rabastecimentos = abastecimentos.ToListEmptyWhenNull();
            // A null or empty input returns an empty result before any filtering.
            if (!rabastecimentos.Any())
            {
                return Enumerable.Empty<AbastecimentoVendidoDto>();
            }

            // For example, two records at the same price on nozzle 1, pump 2, tank 3 with 10 and
            // 15 litres become a single row with Volume 25.
            var vomumesPorBico =
                rabastecimentos
                    .Where(x => x.Abastecimento.PrecoUnitario == precoUnitario).Select(a =>
                        new AbastecimentoVendidoDto(){Bico = a.Abastecimento.NumeroDoBicoNoSoftware, Bomba = a.Abastecimento.NumeroDaBomba, Tanque = a.Abastecimento.NumeroDoTanque.ToStringEmptyWhenNull(), Volume = a.Abastecimento.Litros})
                    .GroupBy(g => new { g.Bico, g.Bomba, g.Tanque })
                    .Select(s =>
                        new AbastecimentoVendidoDto(){Bico = s.Key.Bico, Tanque =s.Key.Tanque.ToStringEmptyWhenNull(), Bomba = s.Key.Bomba, Volume = s.Sum(x => x.Volume)});


            // The result is materialised as a list so the grouping runs once, here.
            return vomumesPorBico.ToListEmptyWhenNull();
        }
    }
}
