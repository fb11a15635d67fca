/*
 * Builds a sales-by-operator report for one user over a date range. The user is loaded first, so
 * their name and alternate access can be matched against each sale's first history entry.
 * Movements come from a chain of specifications and are then narrowed in memory by that history
 * entry. Each match becomes a DTO with its items and payment parcels. All parcels are then
 * totalled per payment species into a summary that is returned with the sale list.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.AuxiliaresModulo.Dto.MovimentacaoSaidaRelatorios;
using MelriRa.Application.Main.Mappers;
using MelriRa.Application.Main.MovimentacoesModulo.Dto;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.CaixasAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Distributed.Wcf.Core.Exceptions;
using System.Linq;
using System;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Localization;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.NetFramework.ListasVO;
using MelriRa.Infrastructure.Crosscutting.Reports;
using MongoDB.Bson;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// origemMovimentacao and situacaoMovimentacao are integer codes passed straight to the
        /// specification filters. usuarioIdentity only supplies the company whose active movements
        /// are searched.
        /// </summary>
        public VendasPorOperadorDto VendasPorOperador(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia,
            int origemMovimentacao, int situacaoMovimentacao, IUsuarioIdentity usuarioIdentity)
        {
            // usuarioReferencia must be a valid 24-hex-digit ObjectId string, or ObjectId.Parse
            // throws before any query runs.
            var usuario = _usuarioRepositoryRead.GetById(ObjectId.Parse(usuarioReferencia));

            // Each specification wraps the one inside it, so the result combines all of them:
            // active for the company, emitted between the two dates, matching origin, matching
            // situation, and finally the outermost method's own filter.
            var specification = MovimentacaoSpecification
                .PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorSituacao(
                        MovimentacaoSpecification.PorOrigem(
                            MovimentacaoSpecification.PorDataEmissao(
                                EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                                dataInicial, dataFinal), origemMovimentacao), situacaoMovimentacao));

            // A sale counts for the operator only when its first history entry names that user.
            // The match is case-insensitive against either Nome or AcessoAlternativo, and that
            // entry's situation code must be 1. Later history entries are never checked.
            var vendasPorOperadorMovimentacoes = _movimentacaoRepositoryRead.Find(specification)
                .Where(movimentacao => (movimentacao.Historicos.FirstOrDefault().NomeUsuario.ToLower().Equals(usuario.Nome.ToLower()) || movimentacao.Historicos.FirstOrDefault().NomeUsuario.ToLower().Equals(usuario.AcessoAlternativo.ToLower()))
                                       && ((CodigoDescricao)movimentacao.Historicos.FirstOrDefault().SituacaoMovimentacao).Codigo == 1)
                .Select(movimentacao => new VendasPorOperadorMovimentacaoDto
                {
                    Origem = movimentacao.Tipo.RetornarDescricao(),
                    Numero = movimentacao.Numero,
                    Cliente = movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                    Data = movimentacao.DataHoraEmissao,
                    TotalProdutos = movimentacao.TotalProdutos,
                    TotalDesconto = movimentacao.TotalDescontos,
                    Total = movimentacao.Total,
                    Itens = movimentacao.Itens.Select(item => new VendasPorOperadorItemDto
                    {
                        CodigoInterno = item.ProdutoServico.CodigoInterno,
                        Descricao = item.ProdutoServico.Descricao,
                        Quantidade = item.Quantidade,
                        Preco = item.PrecoUnitario,
                        Desconto = item.TotalDesconto,
                        Total = item.Total
                    }),
                    EspeciesRecebimento = movimentacao.To<IMovimentacaoEfetivacao>().PagamentoRecebimento.Parcelas.Select(parcela => new VendasPorOperadorEspecieRecebimentoDto
                    {
                        Especie = parcela.EspeciePagamento.Descricao,
                        Valor = parcela.Valor
                    }),
                    Situacao = ((CodigoDescricao)movimentacao.Situacao).Descricao.ToStringEmptyWhenNull()
                })
                .ToListEmptyWhenNull();

            // Flattens parcels across all listed sales and sums them per species description. For
            // example, cash 10 and cash 15 plus card 20 give cash 25 and card 20.
            var vendasPorOperadorEspeciesRecebimento = vendasPorOperadorMovimentacoes.SelectMany(x => x.EspeciesRecebimento).GroupBy(especie => especie.Especie).Select(especieGroup => new VendasPorOperadorEspecieRecebimentoDto
            {
                Especie = especieGroup.Key,
                Valor = especieGroup.Sum(x => x.Valor)
            })
                .ToListEmptyWhenNull();

            // Returns the per-sale detail and the species summary together. Both are produced by
            // ToListEmptyWhenNull.
            return new VendasPorOperadorDto
            {
                Movimentacoes = vendasPorOperadorMovimentacoes,
                ResumoEspecies = vendasPorOperadorEspeciesRecebimento
            };
        }
    }
}
