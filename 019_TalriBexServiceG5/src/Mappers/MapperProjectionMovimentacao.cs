/*
 * Turns a flat set of joined result rows (each an object array whose first element is a
 * Movimentacao) into fully assembled Movimentacao objects. Each child entity type is pulled out of
 * the same rows by its own projection and grouped into an ILookup keyed by the id its parent uses,
 * and nested children are attached to their direct parent before that parent is grouped in turn.
 * Map builds every lookup once, sequentially, and then runs a Parallel.ForEach over one row per
 * distinct active, dated movimentacao. That loop only reads the prebuilt lookups and the item
 * lookup given to the constructor. It attaches the parts, drops movimentacoes that fail a set of
 * consistency rules, and adds the rest to a shared list under a lock, so the output order need not
 * match the input order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.Movimentacoes;
using TalriBex.ServiceG5.Mappers.Base.PagamentosRecebimentos;
using TalriBex.ServiceG5.Objects.Cartoes;
using TalriBex.ServiceG5.Objects.Cheques;
using TalriBex.ServiceG5.Objects.ContraVales;
using TalriBex.ServiceG5.Objects.Ecfs;
using TalriBex.ServiceG5.Objects.EspeciesPagamento;
using TalriBex.ServiceG5.Objects.Mfes;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Objects.NaturezasOperacao;
using TalriBex.ServiceG5.Objects.Sats;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Mappers
{
    /// <summary>
    /// Projection for the root Movimentacao entity; all its work happens in Map, which depends on
    /// the private Map* helpers below to prepare child lookups first.
    /// </summary>
    public class MapperProjectionMovimentacao : MapperProjection<Objects.Movimentacoes.Movimentacao>
    {
        /// <summary>
        /// Items grouped by movimentacao id, supplied by the caller rather than read from the rows;
        /// a movimentacao with no entry gets an empty sequence from the lookup indexer, so no null
        /// check is needed.
        /// </summary>
        private readonly ILookup<int, MovimentacaoItem> _itensMovimentacoes;

        /// <summary>
        /// Child projections, each created once per instance; they are used only by the helpers,
        /// which all run before the parallel loop starts.
        /// </summary>
        private readonly MapperProjectionNaturezaOperacao _mapperProjectionNaturezaOperacao;
        private readonly MapperProjectionMovimentacaoPessoaDownloadNfe _mapperProjectionMovimentacaoPessoaDownloadNfe;
        private readonly MapperProjectionMovimentacaoIdentificacaoNfe _mapperProjectionMovimentacaoIdentificacaoNfe;
        private readonly MapperProjectionMovimentacaoExportacao _mapperProjectionMovimentacaoExportacao;
        private readonly MapperProjectionMovimentacaoDocumentoFiscalEcf _mapperProjectionMovimentacaoDocumentoFiscalEcf;
        private readonly MapperProjectionMovimentacaoObservacao _mapperProjectionMovimentacaoObservacao;
        private readonly MapperProjectionMovimentacaoDocumentoHistorico _mapperProjectionMovimentacaoDocumentoHistorico;
        private readonly MapperProjectionMovimentacaoEnderecoHistorico _mapperProjectionMovimentacaoEnderecoHistorico;
        private readonly MapperProjectionMovimentacaoTelefoneHistorico _mapperProjectionMovimentacaoTelefoneHistorico;
        private readonly MapperProjectionMovimentacaoEmailHistorico _mapperProjectionMovimentacaoEmailHistorico;
        private readonly MapperProjectionMovimentacaoVeiculoHistorico _mapperProjectionMovimentacaoVeiculoHistorico;
        private readonly MapperProjectionMovimentacaoPessoaHistorico _mapperProjectionMovimentacaoPessoaHistorico;
        private readonly MapperProjectionMovimentacaoDocumentoFiscal _mapperProjectionMovimentacaoDocumentoFiscal;
        private readonly MapperProjectionEspeciePagamento _mapperProjectionEspeciePagamento;
        private readonly MapperProjectionContraVale _mapperProjectionContraVale;
        private readonly MapperProjectionCheque _mapperProjectionCheque;
        private readonly MapperProjectionCartao _mapperProjectionCartao;
        private readonly MapperProjectionMovimentacaoEspeciePagamento _mapperProjectionMovimentacaoEspeciePagamento;
        private readonly MapperProjectionMovimentacaoNfp _mapperProjectionMovimentacaoNfp;
        private readonly MapperProjectionMovimentacaoDocumentoRef _projectionMovimentacaoDocumentoRef;
        private readonly MapperProjectionMovimentacaoReferenciada _mapperProjectionMovimentacaoReferenciada;
        private readonly MapperProjectionMovimentacaoVolume _mapperProjectionMovimentacaoVolume;
        private readonly MapperProjectionMovimentacaoObjeto _mapperProjectionMovimentacaoObjeto;
        private readonly MapperProjectionMovimentacaoSituacao _mapperProjectionMovimentacaoSituacao;

        /// <summary>
        /// Device projections used only when assembling the fiscal document, which refers to each
        /// device by a single id.
        /// </summary>
        private readonly MapperProjectionEcf _mapperProjectionEcf;
        private readonly MapperProjectionSat _mapperProjectionSat;
        private readonly MapperProjectionMfe _mapperProjectionMfe;

        /// <summary>
        /// The item lookup must be keyed by Movimentacao.Id, because Map indexes it with that
        /// value; every child projection is constructed here so Map can be called without further
        /// setup.
        /// </summary>
        public MapperProjectionMovimentacao(ILookup<int, MovimentacaoItem> itensMovimentacoes)
        {
            _itensMovimentacoes = itensMovimentacoes;

            _mapperProjectionNaturezaOperacao = new MapperProjectionNaturezaOperacao();
            _mapperProjectionMovimentacaoPessoaDownloadNfe = new MapperProjectionMovimentacaoPessoaDownloadNfe();
            _mapperProjectionMovimentacaoIdentificacaoNfe = new MapperProjectionMovimentacaoIdentificacaoNfe();
            _mapperProjectionMovimentacaoExportacao = new MapperProjectionMovimentacaoExportacao();
            _mapperProjectionMovimentacaoDocumentoFiscalEcf = new MapperProjectionMovimentacaoDocumentoFiscalEcf();
            _mapperProjectionMovimentacaoObservacao = new MapperProjectionMovimentacaoObservacao();
            _mapperProjectionMovimentacaoDocumentoHistorico = new MapperProjectionMovimentacaoDocumentoHistorico();
            _mapperProjectionMovimentacaoEnderecoHistorico = new MapperProjectionMovimentacaoEnderecoHistorico();
            _mapperProjectionMovimentacaoTelefoneHistorico = new MapperProjectionMovimentacaoTelefoneHistorico();
            _mapperProjectionMovimentacaoEmailHistorico = new MapperProjectionMovimentacaoEmailHistorico();
            _mapperProjectionMovimentacaoVeiculoHistorico = new MapperProjectionMovimentacaoVeiculoHistorico();
            _mapperProjectionMovimentacaoPessoaHistorico = new MapperProjectionMovimentacaoPessoaHistorico();
            _mapperProjectionMovimentacaoDocumentoFiscal = new MapperProjectionMovimentacaoDocumentoFiscal();
            _mapperProjectionEspeciePagamento = new MapperProjectionEspeciePagamento();
            _mapperProjectionContraVale = new MapperProjectionContraVale();
            _mapperProjectionCheque = new MapperProjectionCheque();
            _mapperProjectionCartao = new MapperProjectionCartao();
            _mapperProjectionMovimentacaoEspeciePagamento = new MapperProjectionMovimentacaoEspeciePagamento();
            _mapperProjectionMovimentacaoNfp = new MapperProjectionMovimentacaoNfp();
            _projectionMovimentacaoDocumentoRef = new MapperProjectionMovimentacaoDocumentoRef();
            _mapperProjectionMovimentacaoReferenciada = new MapperProjectionMovimentacaoReferenciada();
            _mapperProjectionMovimentacaoVolume = new MapperProjectionMovimentacaoVolume();
            _mapperProjectionMovimentacaoObjeto = new MapperProjectionMovimentacaoObjeto();
            _mapperProjectionMovimentacaoSituacao = new MapperProjectionMovimentacaoSituacao();

            _mapperProjectionEcf = new MapperProjectionEcf();
            _mapperProjectionSat = new MapperProjectionSat();
            _mapperProjectionMfe = new MapperProjectionMfe();
        }

        /// <summary>
        /// Builds person-history entries with their document, address, phone, email and vehicle
        /// lists, grouped by MovimentacaoDocumentoFiscalId so MapMovimentacaoDocumentoFiscal can
        /// attach them to their fiscal document.
        /// </summary>
        private ILookup<int, MovimentacaoPessoaHistorico> MapPessoaHistorico(IEnumerable<object[]> allObjs)
        {
            // The five child collections are grouped by the person-history id they belong to, so
            // each is scanned once instead of once per person history.
            var movimentacoesDocumentoHistorico = _mapperProjectionMovimentacaoDocumentoHistorico.Get(allObjs).ToLookup(x => x.MovimentacaoPessoaHistoricoId);
            var movimentacoesEnderecoHistorico = _mapperProjectionMovimentacaoEnderecoHistorico.Get(allObjs).ToLookup(x => x.MovimentacaoPessoaHistoricoId);
            var movimentacoesTelefoneHistorico = _mapperProjectionMovimentacaoTelefoneHistorico.Get(allObjs).ToLookup(x => x.MovimentacaoPessoaHistoricoId);
            var movimentacoesEmailHistorico = _mapperProjectionMovimentacaoEmailHistorico.Get(allObjs).ToLookup(x => x.MovimentacaoPessoaHistoricoId);
            var movimentacoesVeiculoHistorico = _mapperProjectionMovimentacaoVeiculoHistorico.Get(allObjs).ToLookup(x => x.MovimentacaoPessoaHistoricoId);

            // A history with no matching children gets empty lists rather than null; for example,
            // history Id 7 with two document rows and no email rows receives a two-element
            // document list and an empty email list.
            return _mapperProjectionMovimentacaoPessoaHistorico.Get(allObjs)
                .Select(movPessoaHistorico =>
                            _mapperProjectionMovimentacaoPessoaHistorico.Map(movPessoaHistorico,
                                                                             movimentacoesDocumentoHistorico[
                                                                                 movPessoaHistorico.Id].ToList(),
                                                                             movimentacoesEnderecoHistorico[
                                                                                 movPessoaHistorico.Id].ToList(),
                                                                             movimentacoesTelefoneHistorico[
                                                                                 movPessoaHistorico.Id].ToList(),
                                                                             movimentacoesEmailHistorico[
                                                                                 movPessoaHistorico.Id].ToList(),
                                                                             movimentacoesVeiculoHistorico[
                                                                                 movPessoaHistorico.Id].ToList()))
                .ToLookup(x => x.MovimentacaoDocumentoFiscalId);
        }

        /// <summary>
        /// Assembles NF-e identification records keyed by their own Id, because a fiscal document
        /// points to its identification through MovimentacaoIdentificacaoNfeId.
        /// </summary>
        private ILookup<int, MovimentacaoIdentificacaoNfe> MapMovimentacaoIdentificacaoNfe(IEnumerable<object[]> allObjs)
        {
            // Download persons are not grouped by any key here; the same complete list is handed
            // to every identification record's Map call.
            var movimentacoesPessoaDownloadNfe = _mapperProjectionMovimentacaoPessoaDownloadNfe.Get(allObjs).ToList();

            return _mapperProjectionMovimentacaoIdentificacaoNfe.Get(allObjs)
                .Select(movIdentNfe =>
                            _mapperProjectionMovimentacaoIdentificacaoNfe.Map(movIdentNfe, movimentacoesPessoaDownloadNfe))
                .ToLookup(x => x.Id);
        }

        /// <summary>
        /// Builds payment entries for each movimentacao, attaching the payment kind, contra-vales,
        /// cheques and card, then groups the result by MovimentacaoId.
        /// </summary>
        private ILookup<int, MovimentacaoEspeciePagamento> MapMovimentacaoEspeciePagamento(IEnumerable<object[]> allObjs)
        {
            // Payment kinds and cards are keyed by their own Id because a payment row refers to
            // one of each, while contra-vales and cheques are keyed by the owning payment's id
            // because a payment can have many.
            var especiesPagamento = _mapperProjectionEspeciePagamento.Get(allObjs).ToLookup(x => x.Id);
            var contraVales = _mapperProjectionContraVale.Get(allObjs).ToLookup(x => x.MovimentacaoEspeciePagamentoId);
            var cheques = _mapperProjectionCheque.Get(allObjs).ToLookup(x => x.MovimentacaoEspeciePagamentoId);
            var cartoes = _mapperProjectionCartao.Get(allObjs).ToLookup(x => x.Id);

            // FirstOrDefault yields null when no kind or card matches the referenced id, and picks
            // the first when several share it; contra-vale and cheque lists are empty when none
            // match.
            return _mapperProjectionMovimentacaoEspeciePagamento.Get(allObjs)
                .Select(movEspPag =>
                            _mapperProjectionMovimentacaoEspeciePagamento.Map(movEspPag,
                                                                              especiesPagamento[movEspPag.EspeciePagamentoId].FirstOrDefault(),
                                                                              contraVales[movEspPag.Id].ToList(),
                                                                              cheques[movEspPag.Id].ToList(),
                                                                              cartoes[movEspPag.CartaoId].FirstOrDefault()))
                .ToLookup(x => x.MovimentacaoId);
        }

        /// <summary>
        /// Assembles fiscal documents keyed by their own Id, because each Movimentacao refers to
        /// its document through MovimentacaoDocFiscalId.
        /// </summary>
        private ILookup<int, MovimentacaoDocumentoFiscal> MapMovimentacaoDocumentoFiscal(IEnumerable<object[]> allObjs)
        {
            // ECF, SAT and MFE devices are keyed by Id; a document whose device id has no match
            // receives null for that device.
            var ecfs = _mapperProjectionEcf.Get(allObjs).ToLookup(x => x.Id);
            var sats = _mapperProjectionSat.Get(allObjs).ToLookup(x => x.Id);
            var mfes = _mapperProjectionMfe.Get(allObjs).ToLookup(x => x.Id);

            var naturezasOperacoes = _mapperProjectionNaturezaOperacao.Get(allObjs).ToLookup(x => x.Id);
            // Both nested helpers rescan all rows to build their own fully mapped lookups before
            // any document is assembled.
            var movimentacoesIdentificacaoNfe = MapMovimentacaoIdentificacaoNfe(allObjs);
            var movimentacoesExportacao = _mapperProjectionMovimentacaoExportacao.Get(allObjs).ToLookup(x => x.Id);
            var movimentacoesDocumentoFiscalEcf = _mapperProjectionMovimentacaoDocumentoFiscalEcf.Get(allObjs).ToLookup(x => x.Id);
            // Observations and person histories are keyed by the document's id, so they arrive as
            // lists, whereas the other references are single objects resolved through the
            // document's foreign-key fields.
            var movimentacoesObservacao = _mapperProjectionMovimentacaoObservacao.Get(allObjs).ToLookup(x => x.MovimentacaoDocumentoFiscalId);
            var movimentacoesPessoaHistorico = MapPessoaHistorico(allObjs);

            // Each single reference takes the first match or null, so a document with no export
            // data gets a null export part instead of failing.
            return _mapperProjectionMovimentacaoDocumentoFiscal.Get(allObjs)
                .Select(movDocFiscal =>
                            _mapperProjectionMovimentacaoDocumentoFiscal.Map(movDocFiscal,
                                                                             naturezasOperacoes[movDocFiscal.NaturezaOperacaoId].FirstOrDefault(),
                                                                             movimentacoesIdentificacaoNfe[movDocFiscal.MovimentacaoIdentificacaoNfeId].FirstOrDefault(),
                                                                             movimentacoesExportacao[movDocFiscal.MovimentacaoExportacaoId].FirstOrDefault(),
                                                                             movimentacoesDocumentoFiscalEcf[movDocFiscal.MovimentacaoDocFiscalEcfId].FirstOrDefault(),
                                                                             movimentacoesObservacao[movDocFiscal.Id].ToList(),
                                                                             movimentacoesPessoaHistorico[movDocFiscal.Id].ToList(),

                                                                             ecfs[movDocFiscal.EcfId].FirstOrDefault(),
                                                                             sats[movDocFiscal.SatId].FirstOrDefault(),
                                                                             mfes[movDocFiscal.MfeId].FirstOrDefault()))
                .ToLookup(x => x.Id);
        }

        /// <summary>
        /// Builds referenced-document entries, attaching the NFP and referenced document found by
        /// their ids, then groups them by MovimentacaoId so each movimentacao can receive its list.
        /// </summary>
        private ILookup<int, MovimentacaoReferenciada> MapMovimentacaoReferenciada(IEnumerable<object[]> allObjs)
        {
            // Both lookups are keyed by their own Id; an unmatched id leaves the corresponding
            // part null.
            var movimentacoesNfp = _mapperProjectionMovimentacaoNfp.Get(allObjs).ToLookup(m => m.Id);
            var movimentacoesDocumentoRef = _projectionMovimentacaoDocumentoRef.Get(allObjs).ToLookup(m => m.Id);

            return _mapperProjectionMovimentacaoReferenciada.Get(allObjs)
                .Select(movReferenciada =>
                            _mapperProjectionMovimentacaoReferenciada.Map(movReferenciada,
                                                                          movimentacoesNfp[movReferenciada.MovimentacaoNfpId].FirstOrDefault(),
                                                                          movimentacoesDocumentoRef[movReferenciada.MovDocumentoReferenciadoId].FirstOrDefault()))
                .ToLookup(x => x.MovimentacaoId);
        }

        /// <summary>
        /// Volumes need no nested parts; they are only grouped by their movimentacao.
        /// </summary>
        private ILookup<int, MovimentacaoVolume> MapMovimentacaoVolume(IEnumerable<object[]> allObjs)
        {
            return _mapperProjectionMovimentacaoVolume.Get(allObjs)
                .ToLookup(x => x.MovimentacaoId);
        }

        /// <summary>
        /// Objects are grouped by movimentacao; Map later uses an empty group to discard DavOs
        /// movimentacoes.
        /// </summary>
        private ILookup<int, MovimentacaoObjeto> MapMovimentacaoObjeto(IEnumerable<object[]> allObjs)
        {
            return _mapperProjectionMovimentacaoObjeto.Get(allObjs).ToLookup(x => x.MovimentacaoId);
        }

        /// <summary>
        /// Status entries are grouped by movimentacao and attached as a list without any filtering.
        /// </summary>
        private ILookup<int, MovimentacaoSituacao> MapMovimentacaoSituacao(IEnumerable<object[]> allObjs)
        {
            return _mapperProjectionMovimentacaoSituacao.Get(allObjs).ToLookup(x => x.MovimentacaoId);
        }

        /// <summary>
        /// Returns one assembled Movimentacao per distinct active id with a set emission date that
        /// passes the checks inside the loop; all other rows are left out of the result.
        /// </summary>
        public override IEnumerable<Objects.Movimentacoes.Movimentacao> Map(IEnumerable<object[]> allObjs)
        {
            // Shared result list filled from several threads at once; List is not thread-safe,
            // which is why every add is done under a lock.
            var movimentacoes = new List<Objects.Movimentacoes.Movimentacao>();

            // All child lookups are built here, once and in sequence, so each parallel iteration
            // only reads them instead of rescanning every row.
            var movimentacoesDocumentoFiscal = MapMovimentacaoDocumentoFiscal(allObjs);
            var movimentacoesEspeciePagamento = MapMovimentacaoEspeciePagamento(allObjs);
            var movimentacoesReferenciadas = MapMovimentacaoReferenciada(allObjs);
            var movimentacoesVolume = MapMovimentacaoVolume(allObjs);
            var movimentacoesObjeto = MapMovimentacaoObjeto(allObjs);
            var movimentacoesSituacao = MapMovimentacaoSituacao(allObjs);

            // Keeps rows whose movimentacao is active and has an emission date later than
            // DateTime.MinValue, then keeps only the first row per movimentacao Id. For example, a
            // movimentacao with Id 15 spread over three joined rows yields a single row. Element 0
            // of every row must be a Movimentacao, otherwise the cast throws.
            Parallel.ForEach(allObjs.Where(movimentacao => ((Objects.Movimentacoes.Movimentacao)movimentacao[0]).Ativo &&
                                                           ((Objects.Movimentacoes.Movimentacao)movimentacao[0]).DataHoraEmissao > System.DateTime.MinValue)
                    .GroupBy(movimentacao =>
                        ((Objects.Movimentacoes.Movimentacao)movimentacao[0]).Id)
                    .Select(x => x.FirstOrDefault()), objs =>
                                                      {
                                                          // The movimentacao and its one-to-one parts
                                                          // (totalization, user, carrier, client, supplier,
                                                          // seller, technician, DAV/OS, agreement) are all
                                                          // read from this single first row, so values present
                                                          // only in later rows for the same Id are not used.
                                                          var movimentacao = objs.To<Objects.Movimentacoes.Movimentacao>();

                                                          // Null when no fiscal document has the referenced
                                                          // id; the checks below use null-conditional access
                                                          // for this reason.
                                                          movimentacao.MovimentacaoDocumentoFiscal =
                                                              movimentacoesDocumentoFiscal[movimentacao.MovimentacaoDocFiscalId].FirstOrDefault();
                                                          movimentacao.MovimentacaoTotalizacao = objs.To<MovimentacaoTotalizacao>();
                                                          movimentacao.MovimentacaoUsuario = objs.To<MovimentacaoUsuario>();
                                                          movimentacao.MovimentacaoTransportadora = objs.To<MovimentacaoTransportadora>();
                                                          movimentacao.MovimentacaoCliente = objs.To<MovimentacaoCliente>();
                                                          movimentacao.MovimentacaoFornecedor = objs.To<MovimentacaoFornecedor>();
                                                          movimentacao.MovimentacaoVendedor = objs.To<MovimentacaoVendedor>();
                                                          movimentacao.MovimentacaoTecnico = objs.To<MovimentacaoTecnico>();
                                                          movimentacao.MovimentacaoDavOs = objs.To<MovimentacaoDavOs>();
                                                          movimentacao.MovimentacaoConvenio = objs.To<MovimentacaoConvenio>();
                                                          // Items come from the constructor's lookup, not from
                                                          // the rows; a movimentacao without items gets an
                                                          // empty list, which the rules below can act on.
                                                          movimentacao.MovimentacoesItem = _itensMovimentacoes[movimentacao.Id].ToList();
                                                          // Each collection property receives a new list, so
                                                          // iterations do not share list instances even when
                                                          // two movimentacoes both have no entries.
                                                          movimentacao.MovimentacoesEspeciesPagamento =
                                                              movimentacoesEspeciePagamento[movimentacao.Id].ToList();
                                                          movimentacao.MovimentacoesReferenciadas =
                                                              movimentacoesReferenciadas[movimentacao.Id].ToList();
                                                          movimentacao.MovimentacoesVolumes = movimentacoesVolume[movimentacao.Id].ToList();
                                                          movimentacao.MovimentacoesObjetos = movimentacoesObjeto[movimentacao.Id].ToList();
                                                          movimentacao.MovimentacoesSituacao = movimentacoesSituacao[movimentacao.Id].ToList();

                                                          // A DavOs movimentacao with no objects is discarded;
                                                          // returning from the lambda only skips this
                                                          // movimentacao, and the loop continues with the
                                                          // others.
                                                          if (movimentacao.Origem == OrigemMovimentacao.DavOs &&
                                                              !movimentacao.MovimentacoesObjetos.Any())
                                                          {
                                                              return;
                                                          }

                                                          // A non-DavOs movimentacao whose fiscal document has
                                                          // normal purpose and whose totalization total is
                                                          // zero is discarded. With no fiscal document, the
                                                          // null-conditional comparison is false, so this rule
                                                          // does not discard it; the same holds when the
                                                          // totalization is null.
                                                          if (movimentacao.Origem != OrigemMovimentacao.DavOs &&
                                                              movimentacao.MovimentacaoDocumentoFiscal?.FinalidadeNota ==
                                                              FinalidadeNota.Normal &&
                                                              movimentacao.MovimentacaoTotalizacao.IsNotNull() &&
                                                              movimentacao.MovimentacaoTotalizacao.Total == 0)
                                                          {
                                                              return;
                                                          }

                                                          // Non-DavOs movimentacoes must have at least one
                                                          // item, whereas DavOs ones may have none as long as
                                                          // they passed the objects check above.
                                                          if (movimentacao.Origem != OrigemMovimentacao.DavOs &&
                                                              !movimentacao.MovimentacoesItem.Any())
                                                          {
                                                              return;
                                                          }

                                                          // For a non-DavOs import note, every item must carry
                                                          // at least one MovimentacoesItemDecImp entry. For
                                                          // example, three items where one has an empty list
                                                          // cause the whole movimentacao to be dropped. A
                                                          // missing document or operation nature makes the
                                                          // type comparison false and skips this rule.
                                                          if (movimentacao.Origem != OrigemMovimentacao.DavOs &&
                                                              movimentacao.MovimentacaoDocumentoFiscal?.NaturezaOperacao
                                                                          ?.TipoDaNota == TipoDaNotaFiscal.Importacao &&
                                                              movimentacao.MovimentacoesItem.Any(
                                                                  i => !i.MovimentacoesItemDecImp.Any()))
                                                          {
                                                              return;
                                                          }

                                                          // Locking on the list itself serializes the adds
                                                          // coming from the parallel iterations; only the add
                                                          // is inside the lock, so mapping still runs
                                                          // concurrently.
                                                          lock (movimentacoes)
                                                          {
                                                              movimentacoes.Add(movimentacao);
                                                          }
                                                      });

            // Parallel.ForEach returns only after every iteration has finished, so the list is
            // complete here, but its order follows thread completion rather than input order.
            return movimentacoes;
        }
    }
}
