/*
 * An Akka actor that serves fuel-station clients, each keyed by a company id, over one shared
 * client map. A ConnectPostoRequest registers the sender for its company and answers with that
 * company's active pumps and nozzles, their pending dispensings and their communication status.
 * Dispensing messages are checked by the dispensing service, saved through the PAF-ECF repository
 * and sent back only to the matching company's client. Nozzle communication notices keep one
 * status record per company and nozzle. Several handlers read results the service leaves on itself
 * after a call, then clear them with Limpar before the next message.
 */
using System;
using Akka.Actor;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.Abastecimentos;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Core;
using Akka.DI.Core;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.Event;

namespace MelriRa.Distributed.Akka.Main.Actors
{
    /// <summary>
    /// Dependencies come in through the constructor, and the constructor also subscribes to
    /// publisher events, so one instance handles both actor messages and published events.
    /// </summary>
    public class PostoServerActorWcf : ReceiveActor
    {
        private readonly ITanqueRepositoryRead _tanqueRepositoryRead;

        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        private readonly IRegistroPafEcfRepositoryWrite _registroPafEcfRepositoryWrite;

        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;

        private readonly IAbastecimentoService _abastecimentoService;

        private readonly IRepositoryWrite<RegistroQuebraContinuidadeEncerrante> _registroQuebraContinuidadeRepositoryWrite;

        private readonly IRepositoryRead<RegistroQuebraContinuidadeEncerrante> _registroQuebraContinuidadeRepositoryRead;

        private readonly IRepositoryBaseWrite<SituacaoComunicacaoBico> _situacaoComunicacaoBicoRepositoryWrite;

        private readonly IRepositoryRead<SituacaoComunicacaoBico> _situacaoComunicacaoBicoRepositoryRead;

        /// <summary>
        /// Maps a company id to the actor that connected for it. There is at most one entry per
        /// company, because a new connection replaces the old one. Only ConnectPostoRequest changes
        /// it; every reply path reads it to find its target.
        /// </summary>
        private readonly IDictionary<string, IActorRef> _clients = new Dictionary<string, IActorRef>();

        public PostoServerActorWcf(ITanqueRepositoryRead tanqueRepositoryRead,
            IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead,
            IAbastecimentoService abastecimentoService,
            IRepositoryWrite<RegistroQuebraContinuidadeEncerrante> registroQuebraContinuidadeRepositoryWrite,
            IRepositoryRead<RegistroQuebraContinuidadeEncerrante> registroQuebraContinuidadeRepositoryRead,
            IRepositoryBaseWrite<SituacaoComunicacaoBico> situacaoComunicacaoBicoRepositoryWrite,
            IRepositoryRead<SituacaoComunicacaoBico> situacaoComunicacaoBicoRepositoryRead,
            IEventPublisher eventPublisher,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _tanqueRepositoryRead = tanqueRepositoryRead;

            _registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;

            _pessoaRepositoryRead = pessoaRepositoryRead;

            _abastecimentoRepositoryRead = abastecimentoRepositoryRead;

            _abastecimentoService = abastecimentoService;

            _registroQuebraContinuidadeRepositoryWrite = registroQuebraContinuidadeRepositoryWrite;

            _registroQuebraContinuidadeRepositoryRead = registroQuebraContinuidadeRepositoryRead;

            _situacaoComunicacaoBicoRepositoryWrite = situacaoComunicacaoBicoRepositoryWrite;

            _situacaoComunicacaoBicoRepositoryRead = situacaoComunicacaoBicoRepositoryRead;

            _configuracaoRepositoryRead = configuracaoRepositoryRead;

            // Removal requests are sent to every connected client, whatever its company.
            eventPublisher.GetEvent<RemoverAbastecimentosRequest>(message =>
            {
                foreach (var client in _clients)
                {
                    client.Value.Tell(message);
                }
            });

            // Addition requests are also sent to every connected client, with no filter by
            // company.
            eventPublisher.GetEvent<AdicionarAbastecimentosRequest>(message =>
            {
                foreach (var client in _clients)
                {
                    client.Value.Tell(message);
                }
            });

            // Loads the records whose Abastecimento.Id is in the list, saves them with status
            // Pendente, then sends each one to the client of its own company. Ids with no record
            // are skipped.
            eventPublisher.GetEvent<TornarAbastecimentosPendentesRequest>(message =>
            {
                var abastecimentos = _abastecimentoRepositoryRead.GetIn(x => x.Abastecimento.Id, message.IdsAbastecimentos);;
                
                _registroPafEcfRepositoryWrite
                    .Atualizar(abastecimentos.Select(x => x.AtualizarStatus(StatusDoAbastecimento.Pendente)));
                
                foreach(var abastecimento in abastecimentos)
                {
                    ResponderAbastecimento(new NovoAbastecimentoResponse(HelperObjectId.ToStringEmptyWhenDefault(abastecimento.EmpresaReferencia), abastecimento.Abastecimento));
                }
            });

            // Same update as the request above. Replies go straight to clients whose key equals
            // the record's company reference as a string; ToStringEmptyWhenDefault gives an empty
            // key for a default reference.
            eventPublisher.GetEvent<TornarAbastecimentosPendentesMobileRequest>(message =>
            {
                var abastecimentos = _abastecimentoRepositoryRead.GetIn(x => x.Abastecimento.Id, message.IdsAbastecimentos);

                _registroPafEcfRepositoryWrite
                    .Atualizar(abastecimentos.Select(x => x.AtualizarStatus(StatusDoAbastecimento.Pendente)));

                foreach (var registroAbastecimento in abastecimentos)
                {
                    foreach (var client in _clients.Where(x => x.Key.Equals(HelperObjectId.ToStringEmptyWhenDefault(registroAbastecimento.EmpresaReferencia))))
                    {
                        client.Value.Tell(new NovoAbastecimentoResponse(
                            HelperObjectId.ToStringEmptyWhenDefault(registroAbastecimento.EmpresaReferencia),
                            registroAbastecimento.Abastecimento));
                    }
                }

            });

            // Akka.NET ReceiveActor handlers must be registered while the constructor runs, so
            // Create has to be called here.
            Create();
        }

        private void Create()
        {
            Receive<ConnectPostoRequest>(message =>
            {
                // When the company is not found, FirstOrDefault on the dictionary returns a
                // default pair whose Value is null. So only an existing entry is removed before
                // the sender is added.
                var client = _clients.FirstOrDefault(x => x.Key.Equals(message.IdEmpresa));
                if (client.Value.IsNotNull())
                {
                    _clients.Remove(client);
                }
                _clients.Add(new KeyValuePair<string, IActorRef>(message.IdEmpresa, Sender));

                // Stays null when IdEmpresa is null or empty, and the response then carries no
                // pump list.
                List<BombaAkka> bombas = null;

                if (!string.IsNullOrEmpty(message.IdEmpresa))
                {
                    var configuracao = _configuracaoRepositoryRead.Get(message.IdEmpresa);

                    var tanques = _tanqueRepositoryRead.Find(EntityEmpresaSpecification<Tanque>.AtivoPorEmpresa(message.IdEmpresa));

                    // Gets the company's pending dispensings, newest Id first, capped at 10000.
                    // With 12000 pending, only the 10000 highest ids are kept. They are then split
                    // per nozzle below.
                    var abastecimentos = _abastecimentoRepositoryRead
                        .Find(
                            AbastecimentoSpecifications.PorStatus(
                                EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(
                                    message.IdEmpresa), StatusDoAbastecimento.Pendente)).OrderByDescending(x => x.Id)
                        .Take(10000)
                        .Select(x => x.Abastecimento)
                        .ToListEmptyWhenNull();

                    // Status records are loaded once per connection. Each nozzle is matched to one
                    // by BicoNoSoftware equal to its Numero.
                    var situacoes = _situacaoComunicacaoBicoRepositoryRead.GetByFields(
                        x => x.EmpresaReferencia.Equals(HelperObjectId.TryParseReferencia(message.IdEmpresa)));

                    // Flattens the active pumps of every tank into one list. Each pump carries its
                    // tank's number as a string, and only active nozzles are included.
                    bombas = tanques
                        .SelectMany(tanque => tanque.Bombas.Where(x => x.Ativo)
                        .Select(b =>
                        {
                            var id = b.Numero;
                            var idTanque = tanque.Numero.ToString();
                            var bicos = b.Bicos
                            .Where(x => x.Ativo)
                            .Select(bi =>
                            {
                                var situacao = situacoes.FirstOrDefault(x => x.BicoNoSoftware.Equals(bi.Numero));
                                // The price table must be set on the product before
                                // PrecoVendaVigente is read in the constructor call below.
                                bi.ProdutoEmpresa.SetarTabelaPreco(bi.TabelaPrecoReferencia);
                                // A nozzle with no status record gets DateTime.MinValue and no
                                // total failure. With no configuration value, the decimal places
                                // sent to the concentrator default to 3.
                                return new BicoAkka(
                                    bi.Id.ToString(),
                                    bi.Numero,
                                    bi.BicoConcentrador,
                                    bi.PosicaoRetorno,
                                    bi.ProdutoEmpresaReferencia.ToString(),
                                    bi.ProdutoEmpresa.Preco.PrecoVendaVigente,
                                    HelperString.RemoverCaracteresNaoImprimiveis(bi.ProdutoEmpresa.ProdutoServico.Descricao),
                                    abastecimentos.Where(x => x.IdBico == bi.Id.ToString()).ToListEmptyWhenNull(),
                                    tanque.CapacidadeNominal,
                                    situacao?.DataHora ?? DateTime.MinValue,
                                    situacao?.FalhaTotal ?? false,
                                    configuracao?.Geral?.CasasDecimaisEnviarConcentrador?.Valor ?? 3);
                            })
                            .ToList();
                            // A pump with no printer, or a null path, sends an empty string.
                            var impressora = b.Impressora?.Caminho.ToStringEmptyWhenNull() ?? string.Empty;
                            
                            return new BombaAkka(id, idTanque, bicos, impressora);
                        }).ToList()).ToList();
                }

                // Always replies to the sender, even when the pump list is null.
                Sender.Tell(new ConnectPostoResponse(bombas));
            });

            // Actor-message version of the published TornarAbastecimentosPendentesRequest; it does
            // the same status update and reply.
            Receive<TornarAbastecimentosPendentesRequest>(message =>
            {
                var abastecimentos = _abastecimentoRepositoryRead
                    .GetIn(x => x.Abastecimento.Id, message.IdsAbastecimentos);

                _registroPafEcfRepositoryWrite
                    .Atualizar(abastecimentos.Select(x => x.AtualizarStatus(StatusDoAbastecimento.Pendente)));
                
                foreach (var abastecimento in abastecimentos)
                {
                    ResponderAbastecimento(
                        new NovoAbastecimentoResponse(
                            HelperObjectId.ToStringEmptyWhenDefault(abastecimento.EmpresaReferencia), abastecimento.Abastecimento));
                }
            });

            Receive<NovoAbastecimentoRequest>(message =>
            {
                // The company is looked up as a Pessoa by id. VerificarAbastecimento fills the
                // service's Abastecimentos, QuebraContinuidadeEncerrante and
                // AbastecimentoRepetido, which are read below.
                var pessoa = _pessoaRepositoryRead.FindOne(EntitySpecification<Pessoa>.PorId(message.IdEmpresa));

                _abastecimentoService.VerificarAbastecimento(message.Abastecimento, pessoa.Id.ToString());

                // Each dispensing the service accepted lowers stock, is saved, and is then sent to
                // the sender's company client. Saving happens before the reply.
                foreach (var abastecimento in _abastecimentoService.Abastecimentos)
                {
                    var registroAbastecimento = new RegistroAbastecimento(abastecimento, pessoa);
                    registroAbastecimento.BaixarEstoque();
                    _registroPafEcfRepositoryWrite.Salvar(registroAbastecimento);
                    ResponderAbastecimento(new NovoAbastecimentoResponse(message.IdEmpresa, registroAbastecimento.Abastecimento));
                }

                // A continuity break found by the check is sent as is to the client of the same
                // company.
                if (_abastecimentoService.QuebraContinuidadeEncerrante != null)
                {
                    foreach (var client in _clients)
                    {
                        if (message.IdEmpresa == client.Key)
                        {
                            client.Value.Tell(_abastecimentoService.QuebraContinuidadeEncerrante, Self);
                        }
                    }
                }

                // For a repeated dispensing, the client is asked to remove the dispensing that
                // came in this message.
                if (_abastecimentoService.AbastecimentoRepetido.IsNotNull())
                {
                    foreach (var client in _clients)
                    {
                        if (message.IdEmpresa == client.Key)
                        {
                            client.Value.Tell(
                                new RemoverAbastecimentoRepetidoRequest(message.IdEmpresa,
                                    message.Abastecimento), Self);
                        }
                    }
                }

                // The service holds its results between calls, so they are cleared here. Otherwise
                // the next message would see these results.
                _abastecimentoService.Limpar();
            });
            Receive<AbastecimentoValidoRequest>(message =>
            {
                // Builds a new dispensing for the nozzle from its last dispensing and the given
                // volume. It then lowers stock, saves and replies in the same order as the handler
                // above.
                var abastecimento = _abastecimentoService.GerarNovoAbastecimentoAPartirDoUltimoAbastecimentoBico(message.IdBico, message.Volume, message.IdEmpresa);
                abastecimento.BaixarEstoque();
                _registroPafEcfRepositoryWrite.Salvar(abastecimento);
                ResponderAbastecimento(new NovoAbastecimentoResponse(message.IdEmpresa, abastecimento.Abastecimento));
            });


            Receive<RemoverQuebraContinuidadeEncerranteRequest>(message =>
            {
                // Errors in the deactivation are logged inside the method, so the client is
                // notified even when it fails.
                DesativarQuebraContinuidadeEncerrante(message.IdEmpresa, message.IdBico);

                foreach (var client in _clients)
                {
                    if (message.IdEmpresa == client.Key)
                    {
                        client.Value.Tell(new RemoverQuebraContinuidadeEncerranteResponse(message.IdEmpresa, message.IdBico), Self);
                    }
                }
            });

            Receive<PerdeuComunicacaoTotalResponse>(perdeuComunicacaoTotal =>
            {
                // Marks each notice as part of a total loss of communication. The return of
                // communication below keeps the default false.
                SalvarNotificacoesSituacaoComunicacaoBicos(perdeuComunicacaoTotal.Notificacoes, true);
            });

            Receive<RetornouComunicacaoTotalResponse>(retornouComunicacaoTotal =>
            {
                SalvarNotificacoesSituacaoComunicacaoBicos(retornouComunicacaoTotal.Notificacoes);
            });

            Receive<NotificouSituacaoComunicacaoBicoResponse>(informacaoComunicacao =>
            {
                SalvarNotificacaoSituacaoComunicacaoBico(informacaoComunicacao);
            });
        }

        /// <summary>
        /// Finds the company's active continuity-break record for the nozzle, deactivates it if
        /// found, and writes it back. Any exception is logged and not passed on, so the caller
        /// keeps going.
        /// </summary>
        private void DesativarQuebraContinuidadeEncerrante(string idEmpresa, string idBico)
        {
            try
            {
                var registroQuebraContinuidadeEncerrante =
                    _registroQuebraContinuidadeRepositoryRead.FindOne(
                        QuebraContinuidadeEncerranteSpecifications.PorIdBico(
                            EntityEmpresaSpecification<RegistroQuebraContinuidadeEncerrante>.AtivoPorEmpresa(
                                idEmpresa), idBico));

                registroQuebraContinuidadeEncerrante?.Desativar();

                _registroQuebraContinuidadeRepositoryWrite.Update(registroQuebraContinuidadeEncerrante);
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("DesativarQuebraContinuidadeEncerrante: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Sends to the one client whose key equals the message's company id. Nothing is sent when
        /// that company has not connected.
        /// </summary>
        private void ResponderAbastecimento(NovoAbastecimentoResponse message)
        {
            foreach (var client in _clients)
            {
                if (message.IdEmpresa == client.Key)
                {
                    client.Value.Tell(message, Self);
                }
            }
        }

        /// <summary>
        /// Applies the same total-loss flag to every notice in the batch.
        /// </summary>
        private void SalvarNotificacoesSituacaoComunicacaoBicos(IEnumerable<NotificouSituacaoComunicacaoBicoResponse> notificacoes, bool perdeuComunicacaoTotal = false)
        {
            foreach (var notificacao in notificacoes)
            {
                SalvarNotificacaoSituacaoComunicacaoBico(notificacao, perdeuComunicacaoTotal);
            }
        }

        /// <summary>
        /// Keeps one status record per company and nozzle. Ocioso notices are ignored. Comunicando
        /// creates the record when none exists, with FalhaTotal set to the loss flag.
        /// NaoComunicando deletes an existing record. Exceptions are logged along with the nozzle
        /// number.
        /// </summary>
        private void SalvarNotificacaoSituacaoComunicacaoBico(NotificouSituacaoComunicacaoBicoResponse notificacao, bool perdeuComunicacaoTotal = false)
        {
            try
            {
                if (notificacao.Situacao == SituacaoComunicacaoConcentrador.Ocioso)
                {
                    return;
                }

                var situacao = _situacaoComunicacaoBicoRepositoryRead.GetByFields(
                        x => x.EmpresaReferencia.Equals(HelperObjectId.TryParseReferencia(notificacao.IdEmpresa)),
                        x => x.BicoNoSoftware.Equals(notificacao.BicoNoSoftware))
                        .FirstOrDefault();

                if (situacao != null)
                {
                    // With an existing record, a Comunicando notice inside a total loss sets
                    // FalhaTotal only once. A record already flagged is left as is.
                    if ((notificacao.Situacao == SituacaoComunicacaoConcentrador.Comunicando) &
                        perdeuComunicacaoTotal && !situacao.FalhaTotal)
                    {
                        _situacaoComunicacaoBicoRepositoryWrite.Update(situacao.ComFalhaTotal(true));
                    }

                    // Losing communication removes the status record, so a later Comunicando
                    // notice creates a fresh one. It also triggers the continuity-break check.
                    if (notificacao.Situacao == SituacaoComunicacaoConcentrador.NaoComunicando)
                    {
                        _situacaoComunicacaoBicoRepositoryWrite.Delete(situacao);
                        VerificarQuebraContinuidadeEncerrante(notificacao);
                    }
                }
                else if (notificacao.Situacao == SituacaoComunicacaoConcentrador.Comunicando)
                {
                    _situacaoComunicacaoBicoRepositoryWrite.Add(
                        SituacaoComunicacaoBico.Criar()
                            .ComBicoNoSoftware(notificacao.BicoNoSoftware)
                            .ComEmpresaReferencia(HelperObjectId.TryParseReferencia(notificacao.IdEmpresa))
                            .ComDataHora(notificacao.DataHora)
                            .ComSituacao(notificacao.Situacao)
                            .ComFalhaTotal(perdeuComunicacaoTotal));
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog()
                    .LogError("SalvarNotificacaoSituacaoComunicacaoBico Bico: " + notificacao.BicoNoSoftware, ex);
            }
        }

        /// <summary>
        /// Asks the service whether losing this nozzle caused an encerrante continuity break. If it
        /// did, the break is sent to the company's client.
        /// </summary>
        private void VerificarQuebraContinuidadeEncerrante(NotificouSituacaoComunicacaoBicoResponse notificacao)
        {
            _abastecimentoService.VerificarQuebraContinuidadeEncerrante(notificacao);

            // The service is cleared only after a break is found and sent. With no break, it
            // returns early and leaves the service state as it is.
            if (_abastecimentoService.QuebraContinuidadeEncerrante == null)
            {
                return;
            }

            foreach (var client in _clients)
            {
                if (notificacao.IdEmpresa == client.Key)
                {
                    client.Value.Tell(_abastecimentoService.QuebraContinuidadeEncerrante, Self);
                }
            }

            _abastecimentoService.Limpar();
        }
    }
}
