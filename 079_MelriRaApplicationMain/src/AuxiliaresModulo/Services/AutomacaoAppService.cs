/*
 * Tracks, per company, year and month, whether the automatic report and fiscal-file generation has
 * already run, using two separate history collections. It also decides whether the scale,
 * query-terminal and label export files must be regenerated. Each of these checks first gathers
 * the price-reference ids the file depends on, then looks for newer sale-price items or for
 * promotion changes or vigency boundaries crossed since the given date. The reference lists are
 * kept in a static five-minute cache shared by every instance and keyed by file kind, company and
 * price table. Callers pass DateTime.MinValue to mean "never generated", which always counts as
 * changed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Main.Dto.Auxiliares.Mensagens;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Relatorios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class AutomacaoAppService : IAutomacaoAppService
    {
        /// <summary>
        /// Report-generation history repositories; the next pair serves the fiscal-file history,
        /// and the two are never mixed.
        /// </summary>
        private readonly IRepositoryRead<GeracaoAutomaticaRelatorioHistorico> _geracaoHistoricoRead;
        private readonly IRepositoryBaseWrite<GeracaoAutomaticaRelatorioHistorico> _geracaoHistoricoWrite;
        private readonly IRepositoryRead<GeracaoAutomaticaArquivoFiscalHistorico> _historicoRead;
        private readonly IRepositoryBaseWrite<GeracaoAutomaticaArquivoFiscalHistorico> _historicoWrite;
        private readonly IMensagemAppService _mensagemAppService;
        private readonly IRepositoryRead<ItemPrecoVenda> _itemPrecoVendaRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRead;
        private readonly IKitRepositoryRead _kitRead;
        private readonly IRepositoryRead<Promocao> _promocaoRead;

        // Cache em memória, com expiração curta, das referências de preço por arquivo/empresa/tabela de preço.
        private static readonly ConcurrentDictionary<string, PrecoReferenciasCache> _cacheReferencias =
            new ConcurrentDictionary<string, PrecoReferenciasCache>();
        /// <summary>
        /// Entries are never evicted, only overwritten on the next miss after expiry, so the
        /// dictionary grows with each distinct key ever used.
        /// </summary>
        private static readonly TimeSpan _cacheTtl = TimeSpan.FromMinutes(5);

        /// <summary>
        /// One cached result: the computed reference list plus its UTC expiry instant.
        /// </summary>
        private class PrecoReferenciasCache
        {
            public List<ObjectId> Referencias { get; set; }
            /// <summary>
            /// Compared against DateTime.UtcNow in ObterOuAtualizarCache, so it must stay in UTC.
            /// </summary>
            public DateTime Expira { get; set; }
        }

        public AutomacaoAppService(
            IRepositoryRead<GeracaoAutomaticaRelatorioHistorico> geracaoHistoricoRead,
            IRepositoryBaseWrite<GeracaoAutomaticaRelatorioHistorico> geracaoHistoricoWrite,
            IRepositoryRead<GeracaoAutomaticaArquivoFiscalHistorico> historicoRead,
            IRepositoryBaseWrite<GeracaoAutomaticaArquivoFiscalHistorico> historicoWrite,
            IMensagemAppService mensagemAppService,
            IRepositoryRead<ItemPrecoVenda> itemPrecoVendaRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRead,
            IKitRepositoryRead kitRead,
            IRepositoryRead<Promocao> promocaoRead)
        {
            _geracaoHistoricoRead = geracaoHistoricoRead;
            _geracaoHistoricoWrite = geracaoHistoricoWrite;
            _historicoRead = historicoRead;
            _historicoWrite = historicoWrite;
            _mensagemAppService = mensagemAppService;
            _itemPrecoVendaRead = itemPrecoVendaRead;
            _produtoServicoEmpresaRead = produtoServicoEmpresaRead;
            _kitRead = kitRead;
            _promocaoRead = promocaoRead;
        }

        /// <summary>
        /// True when at least one history entry matches the company, year and month; the entry
        /// count does not matter.
        /// </summary>
        public bool JaGerouRelatoriosNoMes(string empresaReferencia, int ano, int mes)
        {
            return _geracaoHistoricoRead.Find(GeracaoAutomaticaRelatorioHistoricoSpecification.PorEmpresaAnoMes(empresaReferencia, ano, mes)).Any();
        }

        /// <summary>
        /// Adds an entry only when none exists for that month, so repeated calls after the first
        /// one do nothing.
        /// </summary>
        public void RegistrarGeracaoRelatorios(string empresaReferencia, int ano, int mes)
        {
            if (JaGerouRelatoriosNoMes(empresaReferencia, ano, mes))
            {
                return;
            }

            _geracaoHistoricoWrite.Add(
                FluentFactory<GeracaoAutomaticaRelatorioHistoricoFactory>
                    .Init()
                    .SetarEmpresaReferencia(empresaReferencia)
                    .SetarAno(ano)
                    .SetarMes(mes)
                    .Criar());
        }

        /// <summary>
        /// Fiscal-file counterpart of JaGerouRelatoriosNoMes, reading the separate fiscal history
        /// collection.
        /// </summary>
        public bool JaGerouArquivosFiscaisNoMes(string empresaReferencia, int ano, int mes)
        {
            return _historicoRead.Find(GeracaoAutomaticaArquivoFiscalHistoricoSpecification.PorEmpresaAnoMes(empresaReferencia, ano, mes)).Any();
        }

        /// <summary>
        /// Same check-then-add rule as RegistrarGeracaoRelatorios, applied to the fiscal history.
        /// </summary>
        public void RegistrarGeracaoArquivosFiscais(string empresaReferencia, int ano, int mes)
        {
            if (JaGerouArquivosFiscaisNoMes(empresaReferencia, ano, mes))
            {
                return;
            }

            _historicoWrite.Add(FluentFactory<GeracaoAutomaticaArquivoFiscalHistoricoFactory>
                .Init()
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarAno(ano)
                .SetarMes(mes)
                .Criar());
        }

        /// <summary>
        /// Thin pass-through; delivery and any failure handling belong to the message service.
        /// </summary>
        public void EnviarNotificacao(NotificacaoMensagemDto notificacao)
        {
            _mensagemAppService.EnviarMensagem(notificacao);
        }

        /// <summary>
        /// Returns the newest DataInclusao among the company's report entries, or DateTime.MinValue
        /// when there are none. The HouveAlteracao* methods treat that value as "always changed".
        /// </summary>
        public DateTime ObterUltimaGeracaoRelatorios(string empresaReferencia)
        {
            var historicos = _geracaoHistoricoRead.Find(GeracaoAutomaticaRelatorioHistoricoSpecification.PorEmpresa(empresaReferencia));

            if (historicos == null || !historicos.Any())
            {
                return DateTime.MinValue;
            }

            return historicos.Max(x => x.DataInclusao);
        }

        /// <summary>
        /// Fiscal counterpart of ObterUltimaGeracaoRelatorios, with the same MinValue result when
        /// the history is empty.
        /// </summary>
        public DateTime ObterUltimaGeracaoArquivosFiscais(string empresaReferencia)
        {
            var historicos = _historicoRead.Find(GeracaoAutomaticaArquivoFiscalHistoricoSpecification.PorEmpresa(empresaReferencia));

            if (historicos == null || !historicos.Any())
            {
                return DateTime.MinValue;
            }

            return historicos.Max(x => x.DataInclusao);
        }

        /// <summary>
        /// Deletes every matching entry, so JaGerouRelatoriosNoMes turns false again and the month
        /// can be registered anew.
        /// </summary>
        public void RemoverGeracaoRelatoriosDoMes(string empresaReferencia, int ano, int mes)
        {
            var historicos = _geracaoHistoricoRead.Find(GeracaoAutomaticaRelatorioHistoricoSpecification.PorEmpresaAnoMes(empresaReferencia, ano, mes));

            if (historicos == null || !historicos.Any())
            {
                return;
            }

            _geracaoHistoricoWrite.Delete(historicos);
        }

        /// <summary>
        /// Fiscal counterpart; nothing is deleted when the search finds no entries.
        /// </summary>
        public void RemoverGeracaoArquivosFiscaisDoMes(string empresaReferencia, int ano, int mes)
        {
            var historicos = _historicoRead.Find(GeracaoAutomaticaArquivoFiscalHistoricoSpecification.PorEmpresaAnoMes(empresaReferencia, ano, mes));

            if (historicos == null || !historicos.Any())
            {
                return;
            }

            _historicoWrite.Delete(historicos);
        }

        /// <summary>
        /// Unlike the per-file checks, this looks at every sale-price item, with no filter on price
        /// reference or company.
        /// </summary>
        public bool HouveAlteracaoPrecoVendaDesde(DateTime data)
        {
            if (data == DateTime.MinValue)
            {
                return true;
            }

            // Ids embed their creation second, so comparing ids stands in for comparing creation
            // times.
            var oidLimite = ObjectIdDoTimestamp(data);

            return _itemPrecoVendaRead.Find(new DirectSpecification<ItemPrecoVenda>(x => x.Id > oidLimite)).Any();
        }

        public bool HouveAlteracaoParaArquivoBalanca(DateTime desde, string idTabelaPreco, IUsuarioIdentity usuarioIdentity)
        {
            if (desde == DateTime.MinValue)
            {
                return true;
            }

            // A null company or price table becomes an empty string, so such calls share a key
            // like "balanca||". The prefix keeps each file kind's cache separate.
            var chave = $"balanca|{usuarioIdentity?.IdEmpresa ?? string.Empty}|{idTabelaPreco ?? string.Empty}";

            var referencias = ObterOuAtualizarCache(chave, () =>
            {
                // Weighable active products contribute their price references; kit items sent to
                // the scale are appended, and Distinct removes overlaps before caching.
                var precos = _produtoServicoEmpresaRead
                    .Find(ProdutoServicoSpecifications.AtivoPesavel(), usuarioIdentity, idTabelaPreco)
                    .ToListEmptyWhenNull()
                    .Select(x => x.PrecoReferencia);

                return precos
                    .Concat(ObterPrecoReferenciasKitsBalanca(usuarioIdentity))
                    .Distinct()
                    .ToList();
            });

            return HouveAlteracao(referencias, desde);
        }

        public bool HouveAlteracaoParaArquivoTerminalConsulta(DateTime desde, string idTabelaPreco, IUsuarioIdentity usuarioIdentity)
        {
            if (desde == DateTime.MinValue)
            {
                return true;
            }

            var chave = $"terminal|{usuarioIdentity?.IdEmpresa ?? string.Empty}|{idTabelaPreco ?? string.Empty}";

            // Only Produto instances with a non-empty barcode count; services and barcode-less
            // products never trigger a terminal-file regeneration.
            var referencias = ObterOuAtualizarCache(chave, () => _produtoServicoEmpresaRead
                .Find(ProdutoServicoSpecifications.PorAtivoProduto(), usuarioIdentity, idTabelaPreco)
                .ToListEmptyWhenNull()
                .Where(x => x.ProdutoServico is Produto && !string.IsNullOrEmpty(((Produto)x.ProdutoServico).CodigoBarras))
                .Select(x => x.PrecoReferencia)
                .Distinct()
                .ToList());

            return HouveAlteracao(referencias, desde);
        }

        public bool HouveAlteracaoParaArquivoEtiquetas(DateTime desde, string idTabelaPreco, IUsuarioIdentity usuarioIdentity)
        {
            if (desde == DateTime.MinValue)
            {
                return true;
            }

            var chave = $"etiquetas|{usuarioIdentity?.IdEmpresa ?? string.Empty}|{idTabelaPreco ?? string.Empty}";

            // Builds the same list as the terminal file but caches it under its own "etiquetas"
            // key, so the two expire independently.
            var referencias = ObterOuAtualizarCache(chave, () => _produtoServicoEmpresaRead
                .Find(ProdutoServicoSpecifications.PorAtivoProduto(), usuarioIdentity, idTabelaPreco)
                .ToListEmptyWhenNull()
                .Where(x => x.ProdutoServico is Produto && !string.IsNullOrEmpty(((Produto)x.ProdutoServico).CodigoBarras))
                .Select(x => x.PrecoReferencia)
                .Distinct()
                .ToList());

            return HouveAlteracao(referencias, desde);
        }

        /// <summary>
        /// Retorna os preços de referência dos itens de kit ativos que são enviados para a balança.
        /// </summary>
        /// <param name="usuarioIdentity">Identidade do usuário; a empresa dela é usada na consulta dos kits.</param>
        /// <returns>Coleção (possivelmente com duplicidade) dos identificadores do preço de referência dos itens dos kits da balança.</returns>
        private IEnumerable<ObjectId> ObterPrecoReferenciasKitsBalanca(IUsuarioIdentity usuarioIdentity)
        {
            // Both conditions must hold: the kit is active and its EnviarParaBalanca flag is set.
            var kits = new AndSpecification<Kit>(EntitySpecification<Kit>.Ativo(), new DirectSpecification<Kit>(x => x.EnviarParaBalanca));

            // Kit items without a ProdutoServicoEmpresa are skipped. Duplicates are left to the
            // caller's Distinct.
            return _kitRead
                .Find(kits, string.Empty, usuarioIdentity?.IdEmpresa)
                .ToListEmptyWhenNull()
                .SelectMany(kit => kit.Itens.ToListEmptyWhenNull())
                .Where(item => item.ProdutoServicoEmpresa.IsNotNull())
                .Select(item => item.ProdutoServicoEmpresa.PrecoReferencia);
        }

        /// <summary>
        /// Retorna do cache (em memória, com expiração curta) a lista de preços de referência já calculada para a
        /// chave informada. Caso contrário, calcula-a via <paramref name="obter"/> e guarda no cache.
        /// </summary>
        /// <param name="chave">Chave do cache (composição do arquivo + empresa + tabela de preço).</param>
        /// <param name="obter">Função que, de fato, calcula a lista quando não há cache válido.</param>
        /// <returns>Lista de identificadores de preço de referência.</returns>
        private List<ObjectId> ObterOuAtualizarCache(string chave, Func<List<ObjectId>> obter)
        {
            // A hit requires both a stored entry and an expiry still in the future; an expired
            // entry falls through and is recomputed.
            if (_cacheReferencias.TryGetValue(chave, out var cache) && cache.Expira > DateTime.UtcNow)
            {
                // Returns the cached list instance itself, so every caller within the TTL shares
                // that object.
                return cache.Referencias;
            }

            // The factory runs outside any lock, and its result replaces whatever entry the key
            // held.
            var referencias = obter();

            _cacheReferencias[chave] = new PrecoReferenciasCache
            {
                Referencias = referencias,
                Expira = DateTime.UtcNow.Add(_cacheTtl)
            };

            return referencias;
        }

        /// <summary>
        /// Verifica se houve qualquer alteração relevante em algum dos preços de referência informados desde a data
        /// de referência. Considera:
        ///
        /// <list type="bullet">
        /// <item><description>Itens de preço de venda criados após a data base.</description></item>
        /// <item><description>Alteração em promoções cuja Versao seja posterior à data base.</description></item>
        /// <item><description>Promoção por período cujas vigências (início ou fim) caiam dentro da janela (desde, agora].</description></item>
        /// <item><description>Promoção por dia da semana cujo horário de vigência caia dentro da janela.</description></item>
        /// </list>
        /// </summary>
        /// <param name="referencias">Identificadores dos preços de venda relacionados à exportação.</param>
        /// <param name="desde">Data de referência.</param>
        /// <returns>Verdadeiro, caso tenha havido qualquer alteração; caso contrário, falso.</returns>
        private bool HouveAlteracao(List<ObjectId> referencias, DateTime desde)
        {
            // With no references nothing can affect the file, so this returns false even when
            // promotions changed.
            if (referencias == null || !referencias.Any())
            {
                return false;
            }

            // ObjectId com o timestamp da data de referência (precisão de segundos) e os demais bytes zerados.
            var oidLimite = ObjectIdDoTimestamp(desde);
            // Gives constant-time Contains inside both specification predicates below.
            var idsSet = new HashSet<ObjectId>(referencias);

            // Returns true when a sale-price item for one of the references was created after
            // desde.
            var precoAlterado = _itemPrecoVendaRead
                .Find(new DirectSpecification<ItemPrecoVenda>(x =>
                    x.Id > oidLimite && idsSet.Contains(x.PrecoReferencia)))
                .Any();

            if (precoAlterado)
            {
                return true;
            }

            // Local time, compared directly with desde and the promotion dates, so all of them are
            // expected in the same clock.
            var agora = DateTime.Now;

            // Loads only promotions having at least one item priced by one of the references.
            var promocoes = _promocaoRead
                .Find(new DirectSpecification<Promocao>(p =>
                    p.Itens.Any(i => idsSet.Contains(i.PrecoReferencia))))
                .ToListEmptyWhenNull();

            if (!promocoes.Any())
            {
                return false;
            }

            // Any such promotion whose Versao is later than desde counts as an edit since the last
            // generation.
            if (promocoes.Any(p => p.Versao.Ticks > desde.Ticks))
            {
                return true;
            }

            // Checks whether a start or end boundary fell in (desde, agora]. With desde at 10:00
            // and agora at 12:00, a start at 11:00 counts. A promotion running from 09:00 to 13:00
            // crossed neither boundary and does not.
            if (promocoes.OfType<PromocaoPeriodo>()
                .Any(p => p.Ativo && ((p.DataVigenciaInicial > desde && p.DataVigenciaInicial <= agora)
                    || (p.DataVigenciaFinal > desde && p.DataVigenciaFinal <= agora))))
            {
                return true;
            }

            return HouvePromocaoDiaSemanaCruzouJanela(promocoes, desde, agora);
        }

        /// <summary>
        /// Checks weekly promotions whose daily window opened or closed inside (desde, agora]. Only
        /// active PromocaoDiaSemana entries are examined.
        /// </summary>
        private static bool HouvePromocaoDiaSemanaCruzouJanela(IEnumerable<Promocao> promocoes, DateTime desde, DateTime agora)
        {
            var promocoesComDiasDaSemana = promocoes
                .OfType<PromocaoDiaSemana>()
                .Where(p => p.Ativo)
                .ToList();

            if (!promocoesComDiasDaSemana.Any())
            {
                return false;
            }

            // Past eight days every weekday has occurred, so this returns true without looking at
            // the configured days or hours.
            if ((agora - desde).TotalDays > 8)
            {
                return true;
            }

            // Tries each promotion, then each configured weekday, then each calendar day in the
            // window. The first crossing found returns.
            foreach (var promocao in promocoesComDiasDaSemana)
            {
                foreach (var diaPromocao in promocao.DiasPromocao.ToListEmptyWhenNull())
                {
                    // Walks calendar days from desde.Date through agora.Date inclusive. The
                    // eight-day cut above bounds this to at most nine or ten iterations.
                    for (var dia = desde.Date; dia <= agora.Date; dia = dia.AddDays(1))
                    {
                        if (dia.DayOfWeek != diaPromocao.Dia)
                        {
                            continue;
                        }

                        // Combines the day with only the time-of-day part of the stored hours.
                        // With desde on a Monday at 08:00, agora at 10:00 and a Monday window of
                        // 09:00–18:00, inicio is 09:00, which is inside the window, so this yields
                        // true.
                        var inicio = dia + diaPromocao.HoraVigenciaInicial.TimeOfDay;
                        var fim = dia + diaPromocao.HoraVigenciaFinal.TimeOfDay;

                        // Boundaries equal to desde are excluded and those equal to agora
                        // included, matching the period-promotion rule.
                        if ((inicio > desde && inicio <= agora) || (fim > desde && fim <= agora))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Constrói um MongoDB.Bson.ObjectId a partir do timestamp em segundos da data informada. O restante
        /// do identificador fica zerado, de forma que Id &gt; ObjectIdDoTimestamp(data) seleciona os documentos
        /// criados após a data.
        /// </summary>
        private static ObjectId ObjectIdDoTimestamp(DateTime data)
        {
            // Non-UTC values are converted with ToUniversalTime, which treats Unspecified as local
            // time.
            var dataUtc = data.Kind == DateTimeKind.Utc ? data : data.ToUniversalTime();
            var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // The int cast truncates to whole seconds: 1000.9 seconds after the epoch gives
            // timestamp 1000. The machine, process and counter parts are zero. An id created
            // within that same second has non-zero trailing bytes and compares greater, so it
            // counts as after the date.
            return new ObjectId((int)(dataUtc - epoch).TotalSeconds, 0, (short)0, 0);
        }
    }
}
