/*
 * Reads movements from Firebird and filters them in memory. One method returns the highest
 * movement id. The two list methods take an id range and a lookup of items keyed by int, and they
 * differ in their SQL and in which movements pass the filter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Services.Interfaces;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Services
{
    public class MovimentacaoService : IMovimentacaoService
    {
        private readonly FirebirdContext _firebirdContext;


        public MovimentacaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }


        public async Task<int> ObterMaiorIdMovimentacaoDaBase()
        {
            // QueryMaxAsync yields a single int for the max-id query. It is returned as is, with
            // no adjustment for an empty table.
            var ultimoId = await _firebirdContext.QueryMaxAsync(MovimentacaoQuery.MaxIdMovimentacao);

            return ultimoId;
        }

        public async Task<IEnumerable<Movimentacao>> ObterListaDeMovimentacoesSemReferencias(
            int idInicial, 
            int idFinal,
            ILookup<int, MovimentacaoItem> itensMovimentacoes)
        {
            var resultado = await _firebirdContext.QueryAsync<Movimentacao>(
                MovimentacaoQuery.MovimentacaoSemReferencia(idInicial, idFinal),
                new MapperProjectionMovimentacao(itensMovimentacoes)
            );

            // Drops movements whose fiscal nature has TipoDaNota Nfp; when NaturezaOperacao is
            // null the comparison is true and the movement is kept. A Dav or DavOs origin passes
            // regardless of status, but only inside Any, so it still needs at least one situation
            // entry. Example: a Dav movement with one pending situation is kept here but dropped
            // by the ComReferencias method. The Where is deferred, so the filter runs again on
            // each enumeration.
            return resultado.Where(
                    m => m.MovimentacaoDocumentoFiscal.NaturezaOperacao?.TipoDaNota != TipoDaNotaFiscal.Nfp 
                         && m.MovimentacoesSituacao.Any(
                            ms => m.Origem == OrigemMovimentacao.DavOs
                                 || m.Origem == OrigemMovimentacao.Dav
                                 || ms.Situacao == SituacaoMovimentacao.Concluido
                                 || ms.Situacao == SituacaoMovimentacao.Cancelado
                                )
                );
        }

        public async Task<IEnumerable<Movimentacao>> ObterListaDeMovimentacoesComReferencias(
            int idInicial,
            int idFinal,
            ILookup<int, MovimentacaoItem> itensMovimentacoes)
        {
            var resultado = await _firebirdContext.QueryAsync<Movimentacao>(
                MovimentacaoQuery.MovimentacaoComReferencia(idInicial, idFinal),
                new MapperProjectionMovimentacao(itensMovimentacoes)
            );

            // Only the status matters here: a movement needs at least one Concluido or Cancelado
            // situation. There is no Nfp exclusion and no origin exception.
            return resultado.Where(
                m => m.MovimentacoesSituacao.Any(
                        ms => ms.Situacao == SituacaoMovimentacao.Concluido
                            || ms.Situacao == SituacaoMovimentacao.Cancelado
                     )
            );
        }
    }
}
