/*
 * Runs a background loop that periodically asks the IMendes web service which products changed for
 * each active emitter company, then re-requests tax rules for the matching local products and
 * saves the results. Start puts LoopAsync on the thread pool; each pass reloads the emitter list
 * into a static field, processes emitters at most three at a time, and then waits Intervalo
 * minutes. For each emitter, ConsultarAlteradosAsync checks the configuration flag and the client
 * status, fetches the changed codes, and loads the matching local products.
 * ConsultarRegrasFiscaisAsync sends those products in batches, and the app service saves what
 * comes back. Outcomes go to a log and are published as notifications, and save errors are also
 * written to a text file on the desktop.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.IMendes;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.EnviarReceberDados.Alterados;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.StatusCliente;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.IdentityModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Servidor.Infra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Event;
using SaneamentoGradesBase = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.SaneamentoGrades;

namespace Servidor.Infra.Services
{
    /// <summary>
    /// The cancellation source and the busy flag belong to each instance, but the emitter list and
    /// the interval are static, so every instance of the service shares them.
    /// </summary>
    public class AutomacaoIMendesService : IAutomacaoIMendesService
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IIMendesAppService _iMendesAppService;

        /// <summary>
        /// Each Start call creates a new source and a new loop, and Stop cancels only the token
        /// from the most recent Start.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// Set while a pass runs, so that a loop iteration finding it true pauses instead of
        /// starting a second pass; it is reset in LoopAsync's finally block.
        /// </summary>
        private bool _processando;

        /// <summary>
        /// Pause between passes, in minutes. It is public and static so it can be set from outside;
        /// PausaAsync turns 0 into 480 and forces 5 in the test environment, and both changes
        /// persist.
        /// </summary>
        public static int Intervalo;
        /// <summary>
        /// Replaced on every pass by CarregarEmpresas and emptied by Stop.
        /// </summary>
        private static IEnumerable<Emitente> _emitentes = new List<Emitente>();

        public AutomacaoIMendesService(IEventPublisher eventPublisher, IPessoaRepositoryRead pessoaRepositoryRead, IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IIMendesAppService iMendesAppService, IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _eventPublisher = eventPublisher;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _iMendesAppService = iMendesAppService;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        /// <summary>
        /// Fire-and-forget: the task from Task.Run is not awaited, so the catch only covers
        /// creating the token source and scheduling, not failures inside the loop.
        /// </summary>
        public void Start()
        {
            try
            {
                _cts = new CancellationTokenSource();

                Task.Run(() => LoopAsync(_cts.Token));
            }
            catch
            {

            }
        }

        public void Stop()
        {
            try
            {
                // Cancelling ends the current Task.Delay or semaphore wait and stops the while
                // condition; the null-conditional covers Stop being called before Start.
                _cts?.Cancel();
                _emitentes = Enumerable.Empty<Emitente>();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Repeats passes until the token is cancelled. Each pass loads the emitters and awaits
        /// ConsultarAlteradosAsync for all of them, and any exception from a pass is swallowed so
        /// the loop keeps going.
        /// </summary>
        private async Task LoopAsync(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    // A pass is still marked as running, so this iteration only waits one interval
                    // and checks again.
                    if (_processando)
                    {
                        await PausaAsync(token);
                        continue;
                    }

                    _processando = true;

                    // Allows at most three emitters to be processed at once; a new semaphore is
                    // created for every pass.
                    var semaphore = new SemaphoreSlim(3);

                    // Reloads before the fan-out so that emitters added or deactivated since the
                    // last pass are taken into account.
                    CarregarEmpresas();

                    // Select creates one task per emitter and WhenAll waits for all of them. With
                    // 7 emitters, three run at once and the other four wait on the semaphore until
                    // a slot is released.
                    await Task.WhenAll(
                            _emitentes.Select(async emitente =>
                            {
                                // Passing the token means that cancelling while tasks are waiting
                                // makes them throw OperationCanceledException, which the empty
                                // catch below absorbs.
                                await semaphore.WaitAsync(token);

                                try
                                {
                                    await ConsultarAlteradosAsync(emitente);
                                }
                                finally
                                {
                                    // Released in finally so that an emitter that throws still
                                    // frees its slot for the others waiting.
                                    semaphore.Release();
                                }
                            })
                        );
                }
                catch
                {

                }
                finally
                {
                    _processando = false;
                }

                // This await is outside the try block, so a cancellation during this delay throws
                // out of LoopAsync and ends the loop task.
                await PausaAsync(token);
            }
        }

        /// <summary>
        /// The wait length comes from the static Intervalo. For example, Intervalo 0 becomes 480
        /// minutes (eight hours), and in the test environment it is always 5 minutes. The token
        /// lets Stop interrupt the delay.
        /// </summary>
        private static Task PausaAsync(CancellationToken token)
        {
            if (AmbienteTeste.IsValid)
                Intervalo = 5;

            if (Intervalo == 0) Intervalo = 480;

            return Task.Delay(TimeSpan.FromMinutes(Intervalo), token);
        }



        /// <summary>
        /// Fetches active people that are emitters through the repository specification, keeps only
        /// Emitente instances, and materialises them as a list so the set stays fixed during the
        /// fan-out.
        /// </summary>
        private void CarregarEmpresas()
        {
            _emitentes = _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmitente(EntitySpecification<Pessoa>.Ativo()))
                                              .OfType<Emitente>()
                                              .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Processes a single emitter from start to finish. Any exception after the proxy is built
        /// is caught at the end and only written to the log, so one emitter's failure does not
        /// affect the others.
        /// </summary>
        private async Task ConsultarAlteradosAsync(Emitente emitente)
        {
            var log = new GerarLog();

            var configuracao = _configuracaoRepositoryRead.Get(emitente.Id.ToString());

            // The configuration is looked up by the emitter's Id string, and when automatic
            // saneamento is turned off the method returns before any web call.
            if (!configuracao.Geral.SanearIMendesAutomaticamente.Valor) return;

            // The proxy is null when the emitter has no server configuration or no general
            // section, and it is then passed to ApiIMendesService as null.
            var proxy = _configuracaoServidorRepositoryRead.Get(emitente.Id.ToString())?
                                                       .Geral?
                                                       .ObterProxy();

            var apiIMendesService = new ApiIMendesService(proxy);

            try
            {
                // The client status is checked before anything else, and an unsuccessful status
                // throws with the service's message, which ends up in the log.
                var verificarStatusCliente = await apiIMendesService.GetAsync<StatusCliente>(IMendesGetStatusCliente.Criar()
                                                                                                                    .ComCnpj(emitente.CpfCnpj));

                if (!verificarStatusCliente.sucesso)
                    throw new Exception(verificarStatusCliente.mensagem);

                // Asks for products changed for this emitter's CNPJ and for the state (UF) of its
                // main address.
                var alterados = await apiIMendesService.PostAsync<Alterado>(IMendesPostEnviaRecebeDados.Criar()
                                                                                                       .ComDados(MelriRa
                                                                                                                .Infrastructure
                                                                                                                .Crosscutting
                                                                                                                .Service
                                                                                                                .IMendes
                                                                                                                .Classes
                                                                                                                .Base
                                                                                                                .EnviaRecebeDados
                                                                                                                .Alterados.Criar()
                                                                                                                .ComCnpj(emitente.CpfCnpj)
                                                                                                                .ComUf(emitente.Carteira.EnderecoPrincipal.To<EnderecoNacional>().Municipio.Uf.Sigla)),
                                                                                                "application/json");

                // When nothing changed, the response header message is logged and processing for
                // this emitter stops.
                if (!alterados.produto.Any())
                {
                    log.GravarLog(alterados.cabecalho.mensagem);
                    return;
                }

                // Reduces the returned codes to distinct values: codes A, B, A become A, B.
                var codigosBarras = alterados.produto
                                             .GroupBy(x => x.codigo)
                                             .Select(x => x.Key);

                // Loads local products with their tax data for the emitter's state IBGE code, the
                // emitter Id and the changed codes. Products flagged to skip saneamento, manual or
                // automatic, are excluded.
                var baseProduto = _produtoServicoEmpresaRepositoryRead
                                    .ObterListaProdutosComTributos(6, 
                                                                   emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge,
                                                                   emitente.Id.ToString(),
                                                                   true,
                                                                   codigosBarras)
                                                          .Where(x => !x.InativarSaneamento &&
                                                                      !x.InativarSaneamentoAutomatizado)
                                                          .ToListEmptyWhenNull();

                if (!baseProduto.Any())
                {
                    log.GravarLog("Nenhum produto da base de dados foi selecionado para saneamento");
                    return;
                }

                // Builds the query DTOs: the internal code is upper-cased and non-printable
                // characters are removed from the description.
                var produtosConsultar = baseProduto.Select(x => new ConsultaProdutoIMendesDto
                {
                    IdProdutoEmpresa = x.Id.ToStringEmptyWhenNull(),
                    CodigoInterno = x.CodigoInterno.ToUpperInvariant().ToStringEmptyWhenNull(),
                    CodigoBarras = x.CodigoBarras.ToStringEmptyWhenNull(),
                    Descricao = x.Descricao.RemoverCaracteresNaoImprimiveis().ToStringEmptyWhenNull(),
                    DataUltimaConsultaTributaria = x.DataUltimaConsultaTributaria,
                    CodigoIMendes = x.CodigoIMendes.ToStringEmptyWhenNull(),
                    Refeicao = x.Refeicao,
                    CodigoBarrasArtificial = x.CodigoBarrasArtificial,
                    TipoItem = x.TipoItem,
                    Ncm = x.Ncm,
                })
                .ToListEmptyWhenNull();

                // Filled by the continuation below and then passed on to be saved.
                var produtosConsultados = new List<ConsultaProdutoIMendesDto>();

                // Awaiting the ContinueWith task makes the save step run only after the
                // continuation has copied the results into produtosConsultados.
                await ConsultarRegrasFiscaisAsync(produtosConsultar, emitente, apiIMendesService, configuracao)
                      .ContinueWith(task =>
                      {
                          if (task.IsFaulted) NotificarErro(task.Exception.GetLastException().Message, emitente.Id.ToStringEmptyWhenDefault());

                          if (produtosConsultar.IsNull())
                              NotificarErro("Erro ao consultar regras fiscais", emitente.Id.ToStringEmptyWhenDefault());

                          produtosConsultados.AddRange(task.Result);
                      });

                // The save step returns a collection of error strings. When it is non-empty, the
                // errors go to a desktop file, an error notification names the file, and the
                // success log and notification are skipped.
                await _iMendesAppService.AtualizarProdutosConsultados(produtosConsultados, true, true, emitente.Id.ToString(), "admin")
                                        .ContinueWith(task =>
                                        {
                                            if (task.IsFaulted) NotificarErro(task.Exception.GetLastException().Message, emitente.Id.ToStringEmptyWhenDefault());

                                            if (task.Result.Any())
                                            {
                                                var arquivoErro = SalvarArquivoDeErros(task.Result);
                                                NotificarErro(string.Format("Verifique o arquivo {0} na área de trabalho", arquivoErro), emitente.Id.ToStringEmptyWhenDefault());
                                                return;
                                            }

                                            // The count logged here is the number of products that
                                            // received a rule group, not the number of products
                                            // loaded.
                                            log.GravarLog(string.Format("Produtos saneados: {0}", produtosConsultados.Count));
                                            Notificar(produtosConsultados, emitente.Id.ToStringEmptyWhenDefault());
                                        });
            }
            catch (Exception ex)
            {
                // Only the message is logged, so the exception type and stack trace are lost.
                log.GravarLog(string.Format("ConsultarAlterados: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Validates that the emitter's regime matches its faixa, splits the products into batches,
        /// and posts each batch to the saneamento endpoint. Returned rule groups are attached to
        /// the matching DTOs. A failed batch is logged and skipped while the other batches
        /// continue, and only products that received a group are returned.
        /// </summary>
        public async Task<IList<ConsultaProdutoIMendesDto>> ConsultarRegrasFiscaisAsync(IList<ConsultaProdutoIMendesDto> produtosConsultar, Emitente emitente, ApiIMendesService apiIMendesService, Configuracao configuracao)
        {
            var log = new GerarLog();

            if (emitente.RegimeTributario.Is<RegimeNormal>() || emitente.RegimeTributario.Is<ExcessoSublimiteReceitaBruta>())
            {
                if (emitente.IMendes?.CodigoFaixa != CodigoFaixa.Nenhum_Dos_Simples)
                    if (emitente.IMendes?.CodigoFaixa != CodigoFaixa.Todos_Os_Simples)
                        throw new Exception("O código da faixa informado no cadastro do emitente não é compatível com o regime tributário");
            }

            // Batch size comes from configuration, capped at 400; a value of 0 or less becomes 100
            // below. For example, a setting of 500 sends batches of 400.
            var registrosPorRequisicao = configuracao.Geral.NumeroRegistrosSaneamentoIMendes.Valor;
            if (registrosPorRequisicao > 400)
                registrosPorRequisicao = 400;

            // The copy wraps the same DTO objects, so the group assignments below change the
            // caller's items in place.
            var items = new List<ConsultaProdutoIMendesDto>(produtosConsultar).SplitList(registrosPorRequisicao <= 0 ? 100 : registrosPorRequisicao);
            var produtosConsultados = new List<ConsultaProdutoIMendesDto>();

            foreach (var lista in items)
            {
                // Each product is sent with its barcode digits when there are any, otherwise with
                // its upper-cased internal code; an empty IMendes code is sent as null.
                var produtos = lista.Select(item => SaneamentoGradesBase.Produto.Criar()
                                                                           .ComCodigo(!string.IsNullOrEmpty(item.CodigoBarras.ApenasNumeros()) ? item.CodigoBarras.ApenasNumeros() : item.CodigoInterno.ToUpperInvariant())
                                                                           .ComCodigoIMendes(!string.IsNullOrEmpty(item.CodigoIMendes) ? item.CodigoIMendes : null)
                                                                           .ComDescricao(item.Descricao)
                                                                           .ComNcm(item.Ncm))
                                    .ToList();

                try
                {
                    // The main address state always comes first, and extra configured states are
                    // appended without removing duplicates.
                    var ufs = new List<SaneamentoGradesBase.Uf>
                    {
                        SaneamentoGradesBase.Uf.Criar().ComUf(emitente.Carteira.EnderecoPrincipal.To<EnderecoNacional>().Municipio.Uf.Sigla)
                    };

                    if (emitente.IMendes.UFs != null && emitente.IMendes.UFs.Any())
                        ufs.AddRange(emitente.IMendes.UFs.Select(x => SaneamentoGradesBase.Uf.Criar().ComUf(x.Sigla)));

                    var caracteristicasTributarias = new List<CnaeCaracTrib> { CnaeCaracTrib.Todos };

                    if (emitente.IMendes.CaracteristicasTributarias != null && emitente.IMendes.CaracteristicasTributarias.Any())
                        caracteristicasTributarias.AddRange(emitente.IMendes.CaracteristicasTributarias);

                    // CRT is the regime code, except that code 5 or a missing regime sends 1 (code
                    // 3 sends 3, code 5 sends 1). The emitter UF falls back to "SC" when any part
                    // of the address chain is null.
                    var saneamentoGrade = SaneamentoGrades.Criar().ComEmit(SaneamentoGradesBase.Emit.Criar()
                                                                                                     .ComAmbiente(2)
                                                                                                     .ComCnpj(emitente.CpfCnpj.RemoveCaracteresAlfanumerico())
                                                                                                     .ComCrt(emitente.RegimeTributario?.Codigo.Equals(5) != true ? emitente.RegimeTributario?.Codigo ?? 1 : 1)
                                                                                                     .ComRegimeTributario(emitente.IMendes.CodigoFaixa)
                                                                                                     .ComUf(emitente.Carteira.EnderecoPrincipal?.To<EnderecoNacional>()?.Municipio?.Uf?.Sigla ?? "SC")
                                                                                                     .ComCnae(emitente.CNAE)
                                                                                                     .ComRegimeEspecial(emitente.IMendes.RegimeEspecial.RetornarDescricaoCurta())
                                                                                                     .ComSubstitutoTributario(emitente.IMendes.SubstitutoDoIcms))
                                                                               .ComPerfil(SaneamentoGradesBase.Perfil.Criar().ComUfs(ufs)
                                                                                                                .ComCfop(5102)
                                                                                                                .ComCaracteristicaTributaria(caracteristicasTributarias)
                                                                                                                .ComFinalidade(emitente.IMendes.FinalidadeMercadoria)
                                                                                                                .ComDestinatarioNoSimplesNacional(false)
                                                                                                                .ComOrigem(0)
                                                                                                                .ComSubstitutoTributario(emitente.IMendes.SubstitutoDoIcms)
                                                                                                                .ComProduzidaZonaFrancaManaus(emitente.IMendes.ProduzidaZonaFrancaManaus ? ProduzidaZonaFrancaManaus.Sim : ProduzidaZonaFrancaManaus.Não))
                                                                               .ComProdutos(produtos);

                    var saneamento = await apiIMendesService.PostAsync<RetornoProduto>(IMendesPostSaneamentoGrades.Criar()
                                                                                                                   .ComSaneamentoGrades(saneamentoGrade),
                                                                                       "application/json");

                    // The header message is compared to "ok" case-insensitively. Anything else
                    // throws; the catch below logs it and drops this batch's matches.
                    if (saneamento.cabecalho.mensagem.ToLower() != "ok")
                        throw new Exception(saneamento.cabecalho.mensagem);

                    // Groups without rules are ignored.
                    foreach (var grupo in saneamento.grupos.Where(x => x.regras.Any()))
                    {
                        // Barcode match: the local barcode digits are left-padded with '0' to 14
                        // characters, so 7891234567895 becomes 07891234567895. If no barcode
                        // matches, the internal code is compared case-insensitively instead.
                        if (grupo.prodEan != null && grupo.prodEan.Any())
                        {
                            foreach (var codigoProduto in grupo.prodEan)
                            {
                                var itemBase = lista.Where(x => x.CodigoBarras.ApenasNumeros().PreencherComCaractereEsquerda(14, caractereSubstituto: '0').Equals(codigoProduto));

                                if (!itemBase.Any())
                                    itemBase = lista.Where(x => x.CodigoInterno.ToUpperInvariant().Equals(codigoProduto.ToUpperInvariant()));

                                foreach (var item in itemBase)
                                {
                                    // Every matching item gets the group and its projected DTO; if
                                    // a later group matches the same item, it overwrites the
                                    // earlier one.
                                    item.Grupo = grupo;
                                    item.SaneamentoGradeGrupo = SaneamentoGradeGrupoProjections.ProjectedAsDto(grupo);
                                }
                            }
                        }

                        if (grupo.prodCodImendes != null && grupo.prodCodImendes.Any())
                        {
                            foreach (var codigoProduto in grupo.prodCodImendes)
                            {
                                // IMendes codes are compared exactly, so case and padding must
                                // match what the service returns.
                                var itemBase = lista.Where(x => x.CodigoIMendes.Equals(codigoProduto));

                                if (itemBase.Any())
                                {
                                    foreach (var item in itemBase)
                                    {
                                        item.Grupo = grupo;
                                        item.SaneamentoGradeGrupo = SaneamentoGradeGrupoProjections.ProjectedAsDto(grupo);
                                    }
                                }
                            }
                        }

                        // Groups matched by internal code are applied only when the emitter allows
                        // saneamento of products without barcodes.
                        if (emitente.IMendes.SanearProdutosSemCodigoBarras)
                        {
                            if (grupo.prodCodInterno != null && grupo.prodCodInterno.Any())
                            {
                                foreach (var codigoProduto in grupo.prodCodInterno)
                                {
                                    var itemBase = lista.Where(x => x.CodigoInterno.ToUpperInvariant().Equals(codigoProduto.ToUpperInvariant()));

                                    if (itemBase.Any())
                                    {
                                        foreach (var item in itemBase)
                                        {
                                            item.Grupo = grupo;
                                            item.SaneamentoGradeGrupo = SaneamentoGradeGrupoProjections.ProjectedAsDto(grupo);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Keeps only the batch items that received a group DTO of exactly that type;
                    // unmatched items are not returned.
                    produtosConsultados.AddRange(lista.Where(x => x.SaneamentoGradeGrupo.IsNotNull() && x.SaneamentoGradeGrupo.IsExactlyObject<SaneamentoGradeGrupoDto>()));
                }
                catch (BadRequestException ex)
                {
                    // A bad request loses only this batch; the foreach then moves on to the next
                    // one.
                    log.GravarLog(string.Format("ConsultarRegrasFiscais: {0}", ex.Message));
                }
                catch (Exception ex)
                {
                    log.GravarLog(string.Format("ConsultarRegrasFiscais: {0}", ex.Message));
                }
            }

            // Returns an empty list when every batch failed or nothing matched.
            return produtosConsultados;
        }

        /// <summary>
        /// Adds a fixed prefix to the error and publishes it as a general system notification
        /// titled "IMendes" for the given company id.
        /// </summary>
        private void NotificarErro(string erro, string idEmpresa)
        {
            var mensagemErro = string.Format("Erro ao sanear produtos automaticamente: {0}", erro);

            var notificacaoMensagem = new NotificacaoMensagem(string.Empty,
                                                              "IMendes",
                                                              mensagemErro,
                                                              string.Empty,
                                                              DateTime.Now,
                                                              idEmpresa,
                                                              TipoMensagemNotificacao.Sistema_Geral,
                                                              mensagemErro,
                                                              "");

            _eventPublisher.Publish(new MensagemRequest(notificacaoMensagem));
        }

        private string SalvarArquivoDeErros(IEnumerable<string> listaErros)
        {
            // The file name includes only the current date, so several runs on the same day use
            // the same name.
            var nomeArquivo = string.Format("ListaErrosConsultaProduto_{0}.txt", HelperDate.FormatarData(DateTime.Now, FormatoData.Data));
            TxtFile.Criar()
                   .ComConteudo(listaErros)
                   .ComNomeArquivo(nomeArquivo)
                   .ComDiretorioArquivo(Environment.GetFolderPath(Environment.SpecialFolder.Desktop))
                   .Build()
                   .Gerar();
            // Only the file name is returned, not the desktop path, and the caller puts it into
            // the notification text.
            return nomeArquivo;
        }

        /// <summary>
        /// Publishes a success notification for the company with the local flag set; the text uses
        /// the singular form for exactly one product and the plural form otherwise, including zero.
        /// </summary>
        private void Notificar(IEnumerable<ConsultaProdutoIMendesDto> produtosConsultados, string idEmpresa)
        {
            var mensagem = produtosConsultados.Count() == 1 ? "1 produto foi saneado automaticamente!" : string.Format("{0} produtos foram saneados automaticamente!", produtosConsultados.Count());

            var notificacaoMensagem = new NotificacaoMensagem(string.Empty,
                                                              "IMendes - Saneamento de produtos alterados",
                                                              mensagem,
                                                              string.Empty,
                                                              DateTime.Now,
                                                              idEmpresa,
                                                              TipoMensagemNotificacao.Sistema_Geral,
                                                              mensagem,
                                                              "",
                                                              isNotificarLocal: true);

            _eventPublisher.Publish(new MensagemRequest(notificacaoMensagem));
        }
    }
}
