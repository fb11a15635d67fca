/*
 * Collects report rows for one company's movements whose emission time falls in a given window:
 * pending items in one method and numbering gaps in another. Pending items are movements currently
 * Aguardando or Rejeitado, plus electronic fiscal documents that are Concluido or Cancelado but
 * whose authorized or cancellation XML is not found through GeradorArquivos. Gap rows come from
 * grouping movements by model and series, sorting by number and flagging jumps between neighbours
 * that inutilizacao ranges do not fully cover. A separate async method fetches the latest active
 * movements of one type straight from the collection.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Agregado = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class MovimentacaoRepositoryRead : RepositoryEmpresaRead<Agregado>, IMovimentacaoRepositoryRead
    {
        /// <summary>
        /// Combines company, origin/situation (99, 101), PorNotificar and the date bounds with AND
        /// into one Find, then splits the results in memory.
        /// </summary>
        public IEnumerable<MovimentacaoPendenciaDto> ObterMovimentacaoComPendencias(DateTime dataHoraInicial, DateTime dataHoraFinal, string idEmpresa)
        {
            var listMovimentacaoRetorno = new List<MovimentacaoPendenciaDto>();

            var specificationEmpresa = EntityBaseEmpresaSpecification<Agregado>.PorEmpresa(idEmpresa);
            var specificationOrigemSituacao = MovimentacaoSpecification.PorOrigemESituacao(99, 101);

            var specificationMovimentacaoAguardando = new AndSpecification<Agregado>(specificationEmpresa, specificationOrigemSituacao);
            var specificationMovimentacaoPendentes = MovimentacaoSpecification.PorNotificar();

            var specificationMovimentacao = new AndSpecification<Agregado>(specificationMovimentacaoAguardando, specificationMovimentacaoPendentes);

            // Both bounds are inclusive, so a movement emitted exactly at dataHoraFinal is
            // returned.
            var specificationDataEmissao = new AndSpecification<Agregado>(new DirectSpecification<Agregado>(m => m.DataHoraEmissao >= dataHoraInicial), new DirectSpecification<Agregado>(m => m.DataHoraEmissao <= dataHoraFinal));

            var listaMovimentacoes = Find(new AndSpecification<Agregado>(specificationMovimentacao, specificationDataEmissao), string.Empty);

            // Motivo keeps only the text before the first line break of the latest Rejeitado or
            // Denegado history entry, and is empty when there is no such entry; Situacao describes
            // the last history entry, whatever its kind.
            listMovimentacaoRetorno.AddRange(listaMovimentacoes.Where(movimentacao =>
                movimentacao.Situacao is Aguardando ||
                movimentacao.Situacao is Rejeitado)
                .Select(x => new MovimentacaoPendenciaDto()
                {
                    Numero = x.Numero,
                    TipoMovimentacao = x.Tipo.RetornarDescricaoCurta(),
                    Motivo = x.Historicos.LastOrDefault(historico => (historico.SituacaoMovimentacao.Is<Rejeitado>() || historico.SituacaoMovimentacao.Is<Denegado>()))?.Observacao.Split('\n')[0] ?? string.Empty,
                    Situacao = (x.Historicos.LastOrDefault().SituacaoMovimentacao).Descricao.ToStringEmptyWhenNull(),
                }));

            // Where is deferred, so the Any check and the foreach below each run this filter over
            // listaMovimentacoes.
            var listaMovimentacoesAutorizados = listaMovimentacoes.Where(movimentacao =>
                movimentacao.Situacao is Cancelado ||
                movimentacao.Situacao is Concluido);

            // The company and the file generator are loaded only when at least one Cancelado or
            // Concluido movement exists.
            if (listaMovimentacoesAutorizados.Any())
            {
                var empresa = _pessoaRepositoryRead.GetById(idEmpresa.TryParseReferencia());

                var geradorArquivo = new GeradorArquivos(empresa.CpfCnpj);

                // OfType drops movements that are not DocumentoFiscalEletronico, so those never
                // produce a missing-XML row.
                foreach (var item in listaMovimentacoesAutorizados.OfType<DocumentoFiscalEletronico>())
                {
                    if (item.Situacao.Is<Concluido>())
                    {
                        // A null or empty result from the authorized folder lookup counts as the
                        // XML not being found.
                        if (string.IsNullOrEmpty(geradorArquivo.ObterXmlPastaAutorizado(item.ChaveAcesso)))
                        {
                            listMovimentacaoRetorno.Add(RetornarMovimentacaoPendenciaPrenchido(item));
                        }
                    }
                    else if (item.Situacao.Is<Cancelado>())
                    {
                        if (string.IsNullOrEmpty(geradorArquivo.ObterXmlPastaCancelamento(item.ChaveAcesso)))
                        {
                            listMovimentacaoRetorno.Add(RetornarMovimentacaoPendenciaPrenchido(item));
                        }
                    }
                }
            }

            return listMovimentacaoRetorno;
        }

        /// <summary>
        /// Uses the same filters as the pending query, except the origin/situation part accepts
        /// either (99, 101) or (99, 11).
        /// </summary>
        public IEnumerable<MovimentacaoSaltoNumeracaoDto> ObterMovimentacaoComSaltoDeNumeracoes(DateTime dataHoraInicial, DateTime dataHoraFinal, string idEmpresa)
        {
            var listMovimentacaoRetorno = new List<MovimentacaoSaltoNumeracaoDto>();

            var specificationEmpresa = EntityBaseEmpresaSpecification<Agregado>.PorEmpresa(idEmpresa);
            var specificationOrigemSituacao = new OrSpecification<Agregado>(MovimentacaoSpecification.PorOrigemESituacao(99, 101), MovimentacaoSpecification.PorOrigemESituacao(99, 11));

            var specificationMovimentacaoAguardando = new AndSpecification<Agregado>(specificationEmpresa, specificationOrigemSituacao);
            var specificationMovimentacaoPendentes = MovimentacaoSpecification.PorNotificar();

            var specificationMovimentacao = new AndSpecification<Agregado>(specificationMovimentacaoAguardando, specificationMovimentacaoPendentes);

            var specificationDataEmissao = new AndSpecification<Agregado>(new DirectSpecification<Agregado>(m => m.DataHoraEmissao >= dataHoraInicial), new DirectSpecification<Agregado>(m => m.DataHoraEmissao <= dataHoraFinal));

            var listaMovimentacoes = Find(new AndSpecification<Agregado>(specificationMovimentacao, specificationDataEmissao), string.Empty);

            // Fetches inutilizacoes for this company whose own situation is 2, with a history
            // predicate for situation 2 inside the same window; ToListEmptyWhenNull turns a null
            // result into an empty list.
            var listaInutilizacoes = _inutilizacaoRepositoryRead.GetByListAndFields(
                inutilizacao => inutilizacao.Historicos,
                historico => (int)historico.Situacao == 2 && historico.DataHora >= dataHoraInicial && historico.DataHora <= dataHoraFinal,
                inutilizacao => inutilizacao.EmpresaReferencia.Equals(idEmpresa.TryParseReferencia()),
                inutilizacao => (int)inutilizacao.Situacao == 2
            ).ToListEmptyWhenNull();

            // Movements that are not DocumentoFiscal, or lack a model or series, share a group
            // keyed by empty strings.
            var agrupandoPorModeloSerie = listaMovimentacoes.GroupBy(x => new
            {
                Modelo = (x as DocumentoFiscal)?.Modelo?.Modelo ?? string.Empty,
                Serie = (x as DocumentoFiscal)?.Serie ?? string.Empty
            });

            foreach (var grupo in agrupandoPorModeloSerie)
            {
                var registrosOrdenados = grupo.OrderBy(x => x.Numero).ToList();

                // The model string is converted to int because Inutilizacao.Modelo is compared as
                // a number.
                var modeloGrupo = grupo.Key.Modelo.ToInt();
                // Sorting by NumeroInicial is required, because FaixaCobertaPorInutilizacoes
                // sweeps the ranges left to right.
                var inutilizacoesDoGrupo = listaInutilizacoes
                    .Where(x => x.Modelo == modeloGrupo && x.Serie == grupo.Key.Serie)
                    .OrderBy(x => x.NumeroInicial)
                    .ToList();

                // Each record is compared with its predecessor, so a group with a single record
                // yields no rows.
                for (var i = 1; i < registrosOrdenados.Count; i++)
                {
                    var movAnterior = registrosOrdenados[i - 1];
                    var movAtual = registrosOrdenados[i];
                    // Consecutive numbers and duplicates (difference 0) are not gaps.
                    if (movAtual.Numero - movAnterior.Numero <= 1) continue;

                    // For example, previous 10 and current 14 give the missing range 11 to 13.
                    var inicioFaixa = movAnterior.Numero + 1;
                    var fimFaixa = movAtual.Numero - 1;

                    if (FaixaCobertaPorInutilizacoes(inicioFaixa, fimFaixa, inutilizacoesDoGrupo)) continue;

                    // The difference minus one is the count of missing numbers; 10 and 12 leave
                    // only 11, so the singular message is used.
                    var msgSalto = movAtual.Numero - movAnterior.Numero - 1 == 1
                        ? $"Salto de numeração: número {inicioFaixa} não encontrado"
                        : $"Salto de numeração: números {inicioFaixa} a {fimFaixa} não encontrados";
                    listMovimentacaoRetorno.Add(new MovimentacaoSaltoNumeracaoDto
                    {
                        NumeroAnterior = movAnterior.Numero,
                        NumeroPosterior = movAtual.Numero,
                        TipoMovimentacao = movAtual.Tipo.RetornarDescricaoCurta(),
                        Motivo = msgSalto.ToStringEmptyWhenNull(),
                        Serie = grupo.Key.Serie.ToStringEmptyWhenNull(),
                        Ano = grupo.FirstOrDefault()?.DataHoraEmissao.Year ?? 0,
                        Modelo = grupo.Key.Modelo.ToStringEmptyWhenNull()
                    });
                }
            }

            return listMovimentacaoRetorno;
        }

        /// <summary>
        /// Sweeps the ranges, keeping in proximoEsperado the highest number covered so far, which
        /// starts at inicio - 1. A range starting after proximoEsperado + 1 leaves a hole and
        /// returns false. Example for 11 to 13: ranges 11-11 and 12-15 move it 10, 11, 15, so the
        /// result is true; a single range 12-13 returns false because 12 &gt; 11. With no
        /// overlapping range the result is false.
        /// </summary>
        private static bool FaixaCobertaPorInutilizacoes(long inicio, long fim, IEnumerable<Inutilizacao> inutilizacoes)
        {
            var proximoEsperado = inicio - 1;
            foreach (var h in inutilizacoes.Where(x => x.NumeroInicial <= fim && x.NumeroFinal >= inicio))
            {
                if (h.NumeroInicial > proximoEsperado + 1) return false;
                if (h.NumeroFinal > proximoEsperado) proximoEsperado = h.NumeroFinal;
                if (proximoEsperado >= fim) return true;
            }
            return proximoEsperado >= fim;
        }

        /// <summary>
        /// Builds the pending row for a concluded or cancelled document whose XML file was not
        /// found, with a fixed Motivo text.
        /// </summary>
        private MovimentacaoPendenciaDto RetornarMovimentacaoPendenciaPrenchido(Movimentacao movimentacao)
        {
            return new MovimentacaoPendenciaDto()
            {
                Numero = movimentacao.Numero,
                TipoMovimentacao = movimentacao.Tipo.RetornarDescricaoCurta(),
                Motivo = "Arquivo XML não localizado",
                Situacao = (movimentacao.Historicos.LastOrDefault().SituacaoMovimentacao).Descricao.ToStringEmptyWhenNull(),
            };
        }

        /// <summary>
        /// Filters active movements of the company by type, sorts by Id descending and keeps at
        /// most quantidadeRegistros, so the highest Ids come first.
        /// </summary>
        public async Task<IEnumerable<Movimentacao>> ObterUltimasMovimentacoes(int quantidadeRegistros, Crosscutting.Enum.TipoMovimentacao tipoMovimentacao, string idEmpresa)
        {
            var result = await GetCollection<Movimentacao>()
            .Find(Builders<Movimentacao>.Filter.And(MovimentacaoSpecification.PorTipo(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa), tipoMovimentacao).SatisfiedBy()))
            .Sort(Builders<Movimentacao>.Sort.Descending(x => x.Id))
            .Limit(quantidadeRegistros)
            .ToListAsync();

            return result;
        }
    }
}
