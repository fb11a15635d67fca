/*
 * Builds three read-only reports from concluded movement records. The first finds movements with
 * Sngpc medication items that no Receita of the user's company points to. The second totals one
 * operator's sales per product. The third passes its arguments straight to the movement read
 * repository. The first two build a specification chain, run it through a read repository, then
 * load a second collection by id and filter or group the results in memory. Calls share no state
 * beyond the injected repositories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specifications;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Returns the concluded fiscal documents of the listed types, in the date range and normal
        /// emission purpose, that carry Sngpc medication items but are not the
        /// MovimentacaoReferencia of any active Receita.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoRelatorioBaseDto>> MovimentacoesSemReceita(DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            // When consolidado is false, movements are limited to the user's company; when true,
            // only the Ativo check applies, so movements from every company are included.
            var specification = MovimentacaoSpecification.PorSituacaoConcluido(!consolidado ? 
                                       EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa) :
                                       EntitySpecification<Movimentacao>.Ativo())
                                         .PorDataEmissao(dataInicial, dataFinal)
                                         .PorItensMedicamentoSngpc()
                                         .PorFinalidadeEmissaoNormal()
                                         .PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro()
                                         .And(
                                               MovimentacaoSpecification.PorTipo<CupomFiscal>()
                                            .OrPorTipo<CupomFiscalEletronico>()
                                            .OrPorTipo<NotaFiscalManual>()
                                            .OrPorTipo<NotaFiscalEletronicaSaida>()
                                            .OrPorTipo<NotaFiscalServico>()
                                            .OrPorTipo<NotaFiscalConsumidorEletronica>());


            var movimentacoes = _movimentacaoRepositoryRead.Find(specification);

            // Receitas are always limited to the user's company, whatever consolidado is.
            var receitas = await _receitaRepositoryRead.FindAsync(EntityEmpresaSpecification<Receita>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa));
            // Except gives a set difference with duplicates removed: for movements A, B and C and
            // one Receita referencing B, ids holds A and C.
            var ids = movimentacoes.Select(x => x.Id).Except(receitas.Select(x => x.MovimentacaoReferencia));

            // Filters the original movements rather than the id list, so full entities reach the
            // projection and their order is kept.
            return movimentacoes.Where(x => ids.Any(y => y == x.Id)).ProjectedAsCollectionMovimentacaoRelatorioBaseDto();
        }

        /// <summary>
        /// Sums quantity and total per product over the sales that one user handled at one company.
        /// </summary>
        public IEnumerable<VendasPorProdutoPorOperadorDto> ObterVendasPorProdutoEOperador(DateTime dataInicial, DateTime dataFinal, string idEmpresa, string usuarioReferencia)
        {
            // Only movements from the Vendas origin are included, unlike the report above.
            var specification = MovimentacaoSpecification.PorSituacaoConcluido(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa).PorOrigem(Origens.Vendas))
                                   .PorDataEmissao(dataInicial, dataFinal)
                                   .PorFinalidadeEmissaoNormal()
                                   .PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro();

            var movimentacoes = _movimentacaoRepositoryRead.Find(specification);

            // ObjectId.Parse throws if usuarioReferencia is not a valid ObjectId string.
            var usuario = _usuarioRepositoryRead.GetById(ObjectId.Parse(usuarioReferencia));

            // A movement counts if any history entry's NomeUsuario matches the user's Nome or
            // AcessoAlternativo, ignoring case. Only fiscal document items that are not cancelled
            // and whose operation moves both stock and finance are kept.
            var itens = movimentacoes.Where(x => x.Historicos.Any(y => y.NomeUsuario.ToLower().Equals(usuario.Nome.ToLower()) || y.NomeUsuario.ToLower().Equals(usuario.AcessoAlternativo.ToLower())))
                                                .ToListEmptyWhenNull()
                                                .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>().Where(x => !x.Cancelado && x.OperacaoFiscal.MovimentaEstoque && x.OperacaoFiscal.MovimentaFinanceiro));

            // Distinct product references let all products load in one GetIn call instead of one
            // lookup per group.
            var ids = itens.Select(x => x.ProdutoServico.ProdutoServicoReferencia)
                           .Distinct();

            var produtosServicos = _produtoServicoRepositoryRead.GetIn<ObjectId>(x => x.Id, ids);


            // GroupBy keeps the order in which keys first appear, so sorting by DataHora first
            // orders products by their earliest sale. Two items of one product with quantities 2
            // and 3 and totals 10 and 15 give Quantidade 5 and TotalVenda 25.
            var result = itens.OrderBy(x => x.DataHora)
                              .GroupBy(x => new { x.ProdutoServico.ProdutoServicoReferencia })
                              .Select(g =>
                              {
                                  var produtoServico = produtosServicos.FirstOrDefault(x => x.Id.Equals(g.Key.ProdutoServicoReferencia));
                                  return new VendasPorProdutoPorOperadorDto()
                                  {
                                      CodigoInterno = produtoServico.CodigoInterno.ToStringEmptyWhenNull(),
                                      Descricao = produtoServico.Descricao.ToStringEmptyWhenNull(),
                                      Quantidade = g.Sum(x => x.Quantidade),
                                      TotalVenda = g.Sum(x => x.Total)
                                  };
                              });

            // Materializes the deferred query, so the grouping and product lookups run here, once.
            return result.ToListEmptyWhenNull();
        }

        public IEnumerable<HistoricoObjetoDto> ObterHistoricoObjeto(string objetoReferencia, FiltroDataHoraDavOs filtroData, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto situacaoMovimentacao, string tecnicoReferencia, bool consolidado,
            IUsuarioIdentity usuarioIdentity)
        {
            // Passes every filter, including consolidado and the user identity, to the repository
            // unchanged.
            return _movimentacaoRepositoryRead.ObterHistoricoObjeto(objetoReferencia, filtroData, dataInicial, dataFinal, situacaoMovimentacao, tecnicoReferencia, consolidado, usuarioIdentity);
        }
    }
}
