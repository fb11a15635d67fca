/*
 * Builds history reports for one object from stored movement documents in MongoDB. Each public
 * method first composes a specification on the company, an emission-date range and auxiliary sale
 * / service-order documents, then loads every matching document into memory with ToList. It then
 * filters and projects each document's items, or the documents themselves, into report records.
 * The three item-based histories share the same query and differ only in the item type they keep
 * and in whether items are grouped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    /// <summary>
    /// Inherits GetCollection from RepositoryRead, which is the only way these methods reach the
    /// database.
    /// </summary>
    public class ObjetoRepositoryRead : RepositoryRead<Objeto>, IObjetoRepositoryRead
    {
        public IEnumerable<HistoricoTecnicoObjeto> ObterHistoricosTecnicoObjeto(ObjectId objetoReferencia, DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            // The specifications are chained in a fixed order, each wrapping the previous one, and
            // documents in the Inutilizado situation are excluded.
            var paginaEspecificacao =
                MovimentacaoSpecification
                    .PorDataEmissao(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa), dataInicial, dataFinal)
                    .PorDocumentoAuxiliarVendaOrdemServico().PorItensObjeto(objetoReferencia)
                    .PorSituacaoDiferente<Inutilizado>();

            // The whole result is loaded here, so all the item filtering below runs in memory
            // rather than in the database.
            var movimentacoes =
                GetCollection<Movimentacao>()
                    .Find(paginaEspecificacao.SatisfiedBy())
                    .ToList();

            // Groups are formed inside each document, so the same technician and service on two
            // documents give two records. For example, items with quantities 1 and 2 and unit
            // prices 10 and 20 become one record with quantity 3 and average price 15. Name and
            // description come from the group's first item. The sequence is lazy, so this
            // projection runs only when the caller enumerates it.
            return movimentacoes
                .SelectMany(movimentacao => movimentacao.Itens.OfType<ItemDocumentoAuxiliarSaidaServico>().Where(item => item.Objeto.Objeto.Id == objetoReferencia && item.TecnicoInformado)
                    .GroupBy(item => new { item.TecnicoReferencia, item.ProdutoServicoEmpresaReferencia })
                    .Select(agrupamento => new HistoricoTecnicoObjeto(agrupamento.First().Tecnico.Nome.RemoverCaracteresNaoImprimiveis(), movimentacao.Numero, movimentacao.DataHoraEmissao, agrupamento.First().ProdutoServico.Descricao,
                        agrupamento.Sum(z => z.Quantidade), agrupamento.Average(z => z.PrecoUnitario), agrupamento.Sum(z => z.TotalBruto))));
        }

        public IEnumerable<HistoricoProdutoServicoObjeto> ObterHistoricosServicoObjeto(ObjectId objetoReferencia, DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            var paginaEspecificacao =
                MovimentacaoSpecification
                    .PorDataEmissao(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa), dataInicial, dataFinal)
                    .PorDocumentoAuxiliarVendaOrdemServico().PorItensObjeto(objetoReferencia)
                    .PorSituacaoDiferente<Inutilizado>();

            var movimentacoes =
                GetCollection<Movimentacao>()
                    .Find(paginaEspecificacao.SatisfiedBy())
                    .ToList();

            // Without grouping, each matching service item becomes its own record.
            return movimentacoes
                .SelectMany(movimentacao => movimentacao.Itens.OfType<ItemDocumentoAuxiliarSaidaServico>().Where(item => item.Objeto.Objeto.Id == objetoReferencia)
                    .Select(item => new HistoricoProdutoServicoObjeto(movimentacao.Numero, movimentacao.DataHoraEmissao, item.ProdutoServico.CodigoInterno, item.ProdutoServico.Descricao,
                        item.Quantidade, item.PrecoUnitario, item.TotalBruto)));
        }

        public IEnumerable<HistoricoProdutoServicoObjeto> ObterHistoricosProdutoObjeto(ObjectId objetoReferencia, DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            var paginaEspecificacao =
                MovimentacaoSpecification
                    .PorDataEmissao(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa), dataInicial, dataFinal)
                    .PorDocumentoAuxiliarVendaOrdemServico().PorItensObjeto(objetoReferencia)
                    .PorSituacaoDiferente<Inutilizado>();

            var movimentacoes =
                GetCollection<Movimentacao>()
                    .Find(paginaEspecificacao.SatisfiedBy())
                    .ToList();

            // Keeps product items tied to the object, not service items, so it complements the
            // service history.
            return movimentacoes
                .SelectMany(movimentacao => movimentacao.Itens.OfType<ItemDocumentoAuxiliarSaidaProdutoObjeto>().Where(item => item.Objeto.Objeto.Id == objetoReferencia)
                    .Select(item => new HistoricoProdutoServicoObjeto(movimentacao.Numero, movimentacao.DataHoraEmissao, item.ProdutoServico.CodigoInterno, item.ProdutoServico.Descricao,
                        item.Quantidade, item.PrecoUnitario, item.TotalBruto)));
        }

        public IEnumerable<HistoricoDavOsObjeto> ObterHistoricosDavOsObjeto(ObjectId objetoReferencia, DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            // Filters on the document's own object rather than its items, and does not exclude
            // Inutilizado, so documents in that situation are kept here.
            var paginaEspecificacao =
                MovimentacaoSpecification
                    .PorDataEmissao(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa), dataInicial, dataFinal)
                    .PorDocumentoAuxiliarVendaOrdemServico().PorObjeto(objetoReferencia);

            var movimentacoes =
                GetCollection<Movimentacao>()
                    .Find(paginaEspecificacao.SatisfiedBy())
                    .ToList();

            // OfType drops any loaded movement that is not an auxiliary sale / service-order
            // document, and ToList materializes the records before returning.
            return movimentacoes.OfType<DocumentoAuxiliarVendaOrdemServico>()
                .Select(davOs => new HistoricoDavOsObjeto(davOs.Numero, davOs.DataHoraEmissao, davOs.DataHoraRecebimento, davOs.DataHoraTermino, davOs.DataHoraEntrega,
                                davOs.TotalServicos, davOs.TotalProdutos, davOs.Total, davOs.Situacao.Descricao, davOs.DadosFaturamento)).ToList();
        }
    }
}
