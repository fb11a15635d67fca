/*
 * Connects receivable installments and their local boleto records with a remote boleto platform,
 * reached through an ApiDePagarService that is built fresh from the company's configuration
 * records on each call. CriarBoleto creates or re-reads a remote boleto for each installment in
 * parallel and stores the remote id and idempotency key on the installment. It then updates the
 * local Boleto and returns the renderings merged into one PNG or PDF. SincronizarBoletos stores
 * each status update as a DePagarRetorno row, acknowledges the batch, and then applies pending
 * rows in Id order: EFETIVADA settles the installment and BAIXADO writes off the boleto.
 * Reconciliation, manual write-off, queries and charge calls share the same per-call service
 * factory, keyed by the caller's IdEmpresa.
 */
namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Core.Contracts.CadastrosModulo;
    using MelriRa.Application.Core.Projections.FinanceirosProjection.Boletos;
    using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
    using MelriRa.Application.Main.Dto.Financeiros.Boleto;
    using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.DePagar;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
    using MelriRa.Domain.Main.Services.MovimentacoesSer;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Banco;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay;
    using MelriRa.Infrastructure.Crosscutting.Service.DePagar;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using global::Newtonsoft.Json;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using MongoDB.Bson;
    using RecebimentoDto = MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoDto;

    /// <summary>
    /// Only repositories are kept in fields; no field holds the remote service, so each public
    /// method builds its own and disposes it when done.
    /// </summary>
    public class DePagarAppService : IDePagarAppService
    {
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryWrite<ParcelaRecebimento> _parcelaRecebimentoRepositoryWrite;
        /// <summary>
        /// Installments are read by id, by remote id and by the settled-with-remote-id
        /// specification, depending on the caller.
        /// </summary>
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        private readonly IRepositoryWrite<Boleto> _boletoRepositoryWrite;
        private readonly IRepositoryRead<Boleto> _boletoRepositoryRead;
        /// <summary>
        /// Cache of status returns from the platform. Rows are added during persistence and later
        /// claimed through a conditional field update on the write side.
        /// </summary>
        private readonly IRepositoryRead<DePagarRetorno> _dePagarRetornoRepositoryRead;
        private readonly IRepositoryBaseWrite<DePagarRetorno> _dePagarRetornoRepositoryWrite;

        public DePagarAppService(IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryWrite<ParcelaRecebimento> ParcelaRecebimentoWrite,
            IParcelaRepositoryRead<ParcelaRecebimento> ParcelaRecebimentoRead,
            IRepositoryWrite<Boleto> BoletoRepositoryWrite,
            IRepositoryRead<Boleto> BoletoRepositoryRead,
            IRepositoryRead<DePagarRetorno> DePagarRetornoRepositoryRead,
            IRepositoryBaseWrite<DePagarRetorno> DePagarRetornoRepositoryWrite)
        {
            this._configuracaoRepositoryRead = configuracaoRepositoryRead;
            this._configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            this._pessoaRepositoryRead = pessoaRepositoryRead;
            this._parcelaRecebimentoRepositoryWrite = ParcelaRecebimentoWrite;
            this._parcelaRecebimentoRepositoryRead = ParcelaRecebimentoRead;
            this._boletoRepositoryWrite = BoletoRepositoryWrite;
            this._boletoRepositoryRead = BoletoRepositoryRead;
            this._dePagarRetornoRepositoryRead = DePagarRetornoRepositoryRead;
            this._dePagarRetornoRepositoryWrite = DePagarRetornoRepositoryWrite;
        }

        /// <summary>
        /// Reads both configuration records for the caller's company and builds a new service from
        /// them. The caller owns the instance and must dispose it.
        /// </summary>
        private ApiDePagarService GetApiDePagarService(IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = this._configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);
            var configuracaoServidor = this._configuracaoServidorRepositoryRead.Get(usuarioIdentity.IdEmpresa);
            return new ApiDePagarService(configuracao, configuracaoServidor);
        }

        /// <summary>
        /// Returns false when reading the configurations or building the service throws, and true
        /// otherwise. No remote call is made, and the service is disposed at once.
        /// </summary>
        public bool ConfiguracaoValida(IUsuarioIdentity usuarioIdentity)
        {
            try
            {
                using (var apiService = this.GetApiDePagarService(usuarioIdentity))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The output depends on the flags. With ImprimirComoImagem it is a PNG built from the
        /// first result only. If every input's agency uses carne format, it is a four-per-sheet
        /// carne PDF. Otherwise it is the PDFs concatenated. Each task writes its rendering to the
        /// slot matching its input index, so the file order follows the input order even though the
        /// tasks finish in any order.
        /// </summary>
        public async Task<ArquivoBoletoDto> CriarBoleto(IEnumerable<RecebimentoDto> boletos, IUsuarioIdentity usuarioIdentity, bool ImprimirComoImagem)
        {
            var apiService = this.GetApiDePagarService(usuarioIdentity);
            // At most five installments talk to the platform at the same time. The other tasks
            // wait on WaitAsync.
            var semaphore = new SemaphoreSlim(5);
            // Shared by all tasks. Only some failure paths below call Cancel: creation errors,
            // platform errors and terminal statuses. Those stop tasks that have not yet started or
            // that are still waiting for a slot.
            var CancellationToken = new CancellationTokenSource();

            var listaBoletos = boletos.ToList();
            // One slot per input. Each task writes only its own index, so no lock is needed.
            var resultados = new string[listaBoletos.Count];

            // Task.WhenAll waits for every task and then throws if any faulted or was cancelled,
            // so one failure makes the whole call fail even when other slots were filled.
            await Task.WhenAll(listaBoletos.Select((boleto, index) => Task.Run(async () =>
            {
                // Checked before and after acquiring a slot, because another task may cancel the
                // batch while this one waits.
                CancellationToken.Token.ThrowIfCancellationRequested();
                await semaphore.WaitAsync(CancellationToken.Token);

                try
                {
                    CancellationToken.Token.ThrowIfCancellationRequested();
                    // boleto.Id carries the installment's ObjectId as text. ObjectId.Parse throws
                    // on malformed input, and that exception fails the batch.
                    var parcela = _parcelaRecebimentoRepositoryRead.GetById(ObjectId.Parse(boleto.Id));
                    // Stays 0 unless a boleto is created in this call and the response carries
                    // status_version. It is passed to AguardarEmissaoBoleto as the version to wait
                    // for.
                    int versaoBoletoEsperada = 0;

                    // An installment that already has a remote id skips creation and only re-reads
                    // that boleto, so repeating the action does not issue a second boleto.
                    if (string.IsNullOrEmpty(parcela.IdDePagar))
                    {
                        try
                        {
                            // The key is generated and saved before the create call, so a retry
                            // after a timeout or crash sends the same key again instead of a new
                            // one.
                            if (string.IsNullOrEmpty(parcela.IdempotencyKeyDePagar))
                            {
                                parcela.DefinirIdempotencyKeyDePagar(Guid.NewGuid().ToString());
                                _parcelaRecebimentoRepositoryWrite.Update(parcela);
                            }

                            // The issuer's CPF/CNPJ comes from the person record whose id is the
                            // caller's IdEmpresa.
                            var pessoaEmpresa = _pessoaRepositoryRead.GetById(MelriRa.Domain.Core.HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
                            var retono = await apiService.CriarBoleto(boleto, pessoaEmpresa.CpfCnpj, parcela.IdempotencyKeyDePagar)
                                .ConfigureAwait(false);

                            // The remote id is saved right after creation, so a later attempt
                            // takes the re-read path even if the wait below fails or times out.
                            parcela.DefinirIdDePagar(retono.id);
                            _parcelaRecebimentoRepositoryWrite.Update(parcela);

                            if (retono.status_version.HasValue)
                            {
                                versaoBoletoEsperada = retono.status_version.Value;
                            }
                        }
                        catch
                        {
                            // Creation failures cancel the sibling tasks and reach the caller
                            // through Task.WhenAll with the original exception.
                            CancellationToken.Cancel();
                            throw;
                        }
                    }

                    CancellationToken.Token.ThrowIfCancellationRequested();
                    // A null result is treated as not ready yet. The installment keeps its remote
                    // id and key, so pressing the button again re-reads the same boleto.
                    var boletoCriado = await apiService.AguardarEmissaoBoleto(parcela.IdDePagar, versaoBoletoEsperada, timeoutSegundos: 15).ConfigureAwait(false);
                    if (boletoCriado == null)
                    {
                        throw new InvalidOperationException("Boleto em processamento.");
                    }

                    // A platform error clears both the remote id and the key, so the next attempt
                    // creates a new boleto under a new key rather than reusing the rejected one.
                    if (!HelperString.IsNullOrEmpty(boletoCriado.erro))
                    {
                        parcela.DefinirIdDePagar(null);
                        parcela.DefinirIdempotencyKeyDePagar(null);
                        _parcelaRecebimentoRepositoryWrite.Update(parcela);

                        CancellationToken.Cancel();
                        throw new Exception($"{boletoCriado.erro}\nVerifique e tente novamente");
                    }

                    // Terminal statuses, as listed in EmissaoFalhou, also clear both values. This
                    // is why the message tells the user to click again for a new boleto.
                    if (DePagarAppService.EmissaoFalhou(boletoCriado))
                    {
                        //Limpa o idDePagar e cria um novo boleto na DePagar
                        parcela.DefinirIdDePagar(null);
                        parcela.DefinirIdempotencyKeyDePagar(null);
                        _parcelaRecebimentoRepositoryWrite.Update(parcela);

                        CancellationToken.Cancel();
                        throw new Exception($"O boleto {boleto.NossoNumeroFormatado} consta como '{HelperString.ToStringEmptyWhenNull(boletoCriado.status)}' na plataforma DePagar." +
                                            "\nPara emitir um novo para esta parcela, clique novamente em 'Boleto'!");
                    }

                    // A boleto already paid is not reprinted. Its identifiers are kept, so
                    // synchronisation can still match the return and settle the installment.
                    if (HelperString.ToStringEmptyWhenNull(boletoCriado.status).Equals("EFETIVADA", StringComparison.OrdinalIgnoreCase))
                    {
                        throw new InvalidOperationException($"O boleto {boleto.NossoNumeroFormatado} consta como 'EFETIVADO' na plataforma DePagar." +
                                                            "\nRealize a consulta para faturar a parcela.");
                    }

                    // Without any of the three renderings there is nothing to print. The remote id
                    // stays for a later retry.
                    if (string.IsNullOrEmpty(boletoCriado.pdf_boleto) && string.IsNullOrEmpty(boletoCriado.pdf_boleto_carne) && string.IsNullOrEmpty(boletoCriado.png_boleto_carne))
                    {
                        throw new InvalidOperationException("Boleto em processamento.");
                    }

                    // Expects a local Boleto linked to this installment through
                    // ParcelaReceberReferencia. FindOne's result is used without a null check.
                    var boletoEntity = _boletoRepositoryRead.FindOne(
                        new MelriRa.Infrastructure.Data.Core.Specification.DirectSpecification<Boleto>(p => p.ParcelaReceberReferencia == parcela.Id));

                    // Activates the local boleto, marks it registered, and stores both forms of
                    // the nosso número, each also added as search information.
                    boletoEntity.Ativar();
                    boletoEntity.RegistradoNoBancoStatus();
                    boletoEntity.SetarNossoNumero(boletoCriado.nosso_numero, boletoCriado.nosso_numero_formatado);
                    boletoEntity.AdicionarInformacaoPesquisaBoleto(boletoCriado.nosso_numero);
                    boletoEntity.AdicionarInformacaoPesquisaBoleto(boletoCriado.nosso_numero_formatado);
                    _boletoRepositoryWrite.Update(boletoEntity);

                    // Only the ParcelaRecebimentoBoleto subtype carries its own nosso número.
                    // Other installment types skip this block but are still saved on the next
                    // step.
                    var parcelaBoleto = parcela as ParcelaRecebimentoBoleto;
                    if (parcelaBoleto != null)
                    {
                        parcelaBoleto.SetarNossoNumeroNossoNumeroFormatado(boletoCriado.nosso_numero, boletoCriado.nosso_numero_formatado);
                        parcelaBoleto.AdicionarInformacaoPesquisaParcela(boletoCriado.nosso_numero);
                        parcelaBoleto.AdicionarInformacaoPesquisaParcela(boletoCriado.nosso_numero_formatado);
                    }

                    _parcelaRecebimentoRepositoryWrite.Update(parcela);

                    // Same choice as at the end of the method, made per installment: image, carne
                    // PDF or standard PDF. In a mixed batch the final merge goes through
                    // GerarImpresso with whichever rendering each slot holds.
                    if (ImprimirComoImagem)
                    {
                        resultados[index] = boletoCriado.png_boleto_carne;

                    }
                    else if (boleto.ContaBoleto.Agencia.Boleto.FormatoCarne)
                    {
                        resultados[index] = boletoCriado.pdf_boleto_carne;
                    }
                    else
                    {
                        resultados[index] = boletoCriado.pdf_boleto;
                    }
                }
                finally
                {
                    semaphore.Release();
                }
            }, CancellationToken.Token))).ConfigureAwait(false);

            // Disposed only after every task has finished, because they all share this one service
            // instance.
            apiService.Dispose();

            // The carne layout is used only when all inputs use carne format, checked again over
            // the original sequence.
            if (ImprimirComoImagem)
            {
                return this.GerarImagem(resultados.ToListEmptyWhenNull());
            }
            else if (boletos.All(x => x.ContaBoleto.Agencia.Boleto.FormatoCarne))
            {
                return this.GerarImpressoCarne(resultados.ToListEmptyWhenNull());
            }
            else
            {
                return this.GerarImpresso(resultados.ToListEmptyWhenNull());
            }
        }

        /// <summary>
        /// Upper-cases the status and tests it against the statuses that make the boleto unusable.
        /// A null status becomes empty and returns false. Example: 'expirada' becomes EXPIRADA and
        /// returns true, while EFETIVADA returns false and is handled separately by the caller.
        /// </summary>
        private static bool EmissaoFalhou(BoletoResponse boleto)
        {
            var status = HelperString.ToStringEmptyWhenNull(boleto.status).ToUpperInvariant();
            if (status == "BAIXANDO" || status == "BAIXADO" || status == "EXPIRADA" || status == "REJEITADA" || status == "ERRO")
            {
                return true;
            }

            return status == "FAILED" || status == "EXPIRED" || status == "CANCELLED";
        }

        /// <summary>
        /// Reads one boleto by its remote id with a short-lived service.
        /// </summary>
        public async Task<BoletoResponse> ObterBoleto(string idBoleto, IUsuarioIdentity usuarioIdentity)
        {
            var apiService = this.GetApiDePagarService(usuarioIdentity);
            var boleto = await apiService.ObterBoleto(idBoleto);
            apiService.Dispose();
            return boleto;
        }

        /// <summary>
        /// Sincroniza a plataforma com o cache local: consulta os boletos na plataforma,
        /// PERSISTE cada retorno recebido e ENTÃO os confirma como recebidos.
        ///
        /// A ordem Persistir-depois-Confirmar é deliberada: o retorno é a copia que daremos baixa
        /// na parcela, logo se apagarmos o status na plataforma antes de gravar o retorno local e
        /// o servidor travar no meio, aquela baixa fica perdida de vez.
        ///
        /// Em seguida processa os retornos pendentes do cache local.
        /// </summary>
        public async Task<IEnumerable<BoletoDto>> SincronizarBoletos(IUsuarioIdentity usuarioIdentity)
        {
            // The same reference stamps the new return rows and selects the pending ones, so each
            // company applies only its own returns.
            var empresaReferencia = HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa);
            // Holds the remote failure, so pending cached rows can still be applied before
            // deciding whether to rethrow.
            Exception falhaConsulta = null;

            var apiService = this.GetApiDePagarService(usuarioIdentity);
            try
            {
                // Exceptions from PersistirRetornosDePagar, including one thrown by the
                // acknowledgement, land in the catch below. Rows stored before the exception are
                // still applied.
                var retornos = await apiService.SincronizarBoletos();
                await this.PersistirRetornosDePagar(retornos, empresaReferencia, apiService);
            }
            catch (Exception ex)
            {
                // Se a consulta cair mas restarem retornos pendentes do cache, os baixamos mesmo
                // assim: a plataforma ja mandou o aviso na ultima consulta e eles sao irrepetiveis.
                falhaConsulta = ex;
                DePagarApiLog.CriarLog($"SincronizarBoletos - falha ao consultar a plataforma: {HelperException.GetLastException(ex).Message}", true);
            }
            finally
            {
                // Disposed before local processing, which makes no remote calls.
                apiService.Dispose();
            }

            // Runs whether or not the remote step succeeded. It also picks up rows left pending by
            // earlier runs.
            var boletosSincronizados = this.ProcessarRetornosDePagarPendentes(empresaReferencia, usuarioIdentity).ToListEmptyWhenNull();

            //so propaga a falha se nada mais veio do cache; com retornos ja processados a
            //tela ganha a resposta e a falha da consulta nova fica registrada no log
            if (falhaConsulta != null && !boletosSincronizados.Any())
            {
                throw falhaConsulta;
            }

            return boletosSincronizados;
        }

        /// <summary>
        /// Persiste no cache uma cópia reduzida de cada retorno recebido da plataforma,
        /// ignorando os que já foram gravados com o mesmo identificador e status,
        /// e depois confirma o lote na plataforma.
        /// </summary>
        private async Task PersistirRetornosDePagar(IEnumerable<BoletoResponse> retornos, ObjectId empresaReferencia, ApiDePagarService apiService)
        {
            // An empty batch returns early, so nothing is stored and nothing is acknowledged.
            var listaRetornos = retornos.ToListEmptyWhenNull();

            if (!listaRetornos.Any())
            {
                return;
            }

            // Distinct non-empty ids are gathered so that one query can load every stored row for
            // any of them.
            var idsDePagarNaResposta = listaRetornos.Select(x => HelperString.ToStringEmptyWhenNull(x.id)).Where(x => !HelperString.IsNullOrEmpty(x)).Distinct().ToListEmptyWhenNull();

            // The query is skipped when no return carries an id.
            var retornosJaRecebidos = idsDePagarNaResposta.Any()
                ? _dePagarRetornoRepositoryRead.Find(DePagarRetornoSpecifications.PorIdsDePagar(idsDePagarNaResposta)).ToListEmptyWhenNull()
                : new List<DePagarRetorno>();

            var retornosNovos = new List<DePagarRetorno>();

            foreach (var retorno in listaRetornos)
            {
                var idDePagar = HelperString.ToStringEmptyWhenNull(retorno.id);
                // The status is trimmed and upper-cased before comparing and storing, so '
                // efetivada' and 'EFETIVADA' count as the same return.
                var status = HelperString.ToStringEmptyWhenNull(retorno.status).Trim().ToUpperInvariant();
                var payload = SerializarRetornoDePagar(retorno);

                // A return without an id is logged with its payload and dropped. It is still
                // included in the acknowledgement at the end.
                if (HelperString.IsNullOrEmpty(idDePagar))
                {
                    DePagarApiLog.CriarLog($"SincronizarBoletos - retorno sem identificador descartado. {payload}", true);
                    continue;
                }

                // Duplicates are detected by id plus status. One boleto can yield one row per
                // status, for example BAIXADO and later EFETIVADA, but a repeated EFETIVADA for
                // the same id is stored once.
                if (retornosJaRecebidos.Any(x => RetornoDePagarEquivalente(x, idDePagar, status)))
                {
                    continue;
                }

                // Rows added in this loop are not in retornosJaRecebidos, so duplicates inside the
                // same batch are checked separately.
                if (retornosNovos.Any(x => RetornoDePagarEquivalente(x, idDePagar, status)))
                {
                    continue;
                }

                // A missing payment date is stored as DateTime.MinValue. Amounts stay as the
                // platform's text and are parsed only when the row is applied.
                var novoRetorno = FluentFactory<DePagarRetornoFactory>.Init()
                    .SetarEmpresaReferencia(empresaReferencia)
                    .SetarIdDePagar(idDePagar)
                    .SetarStatus(status)
                    .SetarValor(HelperString.ToStringEmptyWhenNull(retorno.valor))
                    .SetarValorPago(HelperString.ToStringEmptyWhenNull(retorno.valor_pago))
                    .SetarDataPagamento(retorno.data_de_pagamento ?? DateTime.MinValue)
                    .SetarNossoNumero(HelperString.ToStringEmptyWhenNull(retorno.nosso_numero))
                    .SetarNossoNumeroFormatado(HelperString.ToStringEmptyWhenNull(retorno.nosso_numero_formatado))
                    .SetarSeuNumero(HelperString.ToStringEmptyWhenNull(retorno.seu_numero))
                    .SetarErro(HelperString.ToStringEmptyWhenNull(retorno.erro))
                    .SetarPayload(payload)
                    .SetarDataRecebimento(DateTime.Now)
                    .SetarUltimoErro(string.Empty)
                    .Criar();

                // A failed insert is logged and the loop moves on. That return is still
                // acknowledged below, so the payload in the log is its only local trace.
                try
                {
                    _dePagarRetornoRepositoryWrite.Add(novoRetorno);
                    retornosNovos.Add(novoRetorno);
                }
                catch (Exception ex)
                {
                    // Falha de escrita não pode impedir o baixa da parcela quitada.
                    DePagarApiLog.CriarLog($"SincronizarBoletos - retorno {idDePagar}/{status} nao gravado: {HelperException.GetLastException(ex).Message}. {payload}", true);
                }
            }

            // Acknowledges every return received, using its original id and status, not only the
            // rows stored here. This call runs only after the loop has finished writing.
            await apiService.ConfirmarBoletosSincronizados(listaRetornos.Select(x => new MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto.Transacoes() { id = x.id, status = x.status }));
        }

        /// <summary>
        /// Compares the stored id and status with values already normalised by the caller. The
        /// comparison is ordinal, and null stored fields compare as empty.
        /// </summary>
        private static bool RetornoDePagarEquivalente(DePagarRetorno retorno, string idDePagar, string status)
        {
            return HelperString.ToStringEmptyWhenNull(retorno.IdDePagar).Equals(idDePagar) &&
                   HelperString.ToStringEmptyWhenNull(retorno.Status).Equals(status);
        }

        /// <summary>
        /// If building or serialising the copy throws, empty text is returned, so this method does
        /// not throw.
        /// </summary>
        private static string SerializarRetornoDePagar(BoletoResponse retorno)
        {
            try
            {
                //serializa so a copia dos campos do boleto - o JSON original da resposta pode
                //carregar historico de status, rateios e metadados que nao precisam ser guardados
                var copia = new BoletoResponse
                {
                    id = retorno.id,
                    criado_em = retorno.criado_em,
                    atualizado_em = retorno.atualizado_em,
                    tipo = retorno.tipo,
                    valor = retorno.valor,
                    valor_pago = retorno.valor_pago,
                    data_de_vencimento = retorno.data_de_vencimento,
                    data_de_pagamento = retorno.data_de_pagamento,
                    status = retorno.status,
                    seu_numero = retorno.seu_numero,
                    nosso_numero = retorno.nosso_numero,
                    nosso_numero_formatado = retorno.nosso_numero_formatado,
                    codigo_de_barras = retorno.codigo_de_barras,
                    linha_digitavel = retorno.linha_digitavel,
                    erro = retorno.erro,
                    parcela = retorno.parcela,
                    origem = retorno.origem
                };
                // Only the copied fields end up in the payload stored on the row and written to
                // the logs.
                return JsonConvert.SerializeObject(copia);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Processa na ordem em que chegaram os retornos do cache que ainda nao foram aplicados na
        /// parcela. Começa sempre da mais antiga porque se um boleto vier baixado e, logo em seguida,
        /// pago na mesma sincronização, o pagamento tem que ganhar.
        ///
        /// Cada retorno é marcado como processado antes de ser tocado: assim o mesmo item não é
        /// baixado nem quitado duas vezes.
        /// </summary>
        private IEnumerable<BoletoDto> ProcessarRetornosDePagarPendentes(ObjectId empresaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var boletos = new List<BoletoDto>();

            // Loads this company's pending rows sorted by Id. For MongoDB ObjectIds this follows
            // the leading creation timestamp, which gives arrival order.
            var retornosPendentes = _dePagarRetornoRepositoryRead
                .Find(DePagarRetornoSpecifications.PorEmpresa(DePagarRetornoSpecifications.PorPendente(), empresaReferencia))
                .OrderBy(x => x.Id)
                .ToListEmptyWhenNull();

            foreach (var retorno in retornosPendentes)
            {
                // Conditional update that sets Processado only where the row is still unprocessed.
                // A result of 0 means another run claimed the row first, so it is skipped.
                var marcou = _dePagarRetornoRepositoryWrite.AtualizarCampo(DePagarRetornoSpecifications.PorNaoProcessado(retorno.Id), x => x.Processado, true);
                if (marcou == 0)
                {
                    continue;
                }

                try
                {
                    // A null result covers unknown statuses, missing installments or boletos, and
                    // installments that are not pending. The row is still marked processed and
                    // saved in those cases.
                    var boletoProcessado = this.ProcessarRetornoDePagar(retorno, usuarioIdentity);
                    retorno.MarcarProcessado(string.Empty);
                    _dePagarRetornoRepositoryWrite.Update(retorno);

                    if (boletoProcessado.IsNotNull())
                    {
                        boletos.Add(boletoProcessado);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is not rethrown. Its message is stored on the row and logged
                    // with the payload, and the loop continues with the next row.
                    var mensagem = HelperException.GetLastException(ex).Message;
                    retorno.RegistrarFalha(mensagem);
                    _dePagarRetornoRepositoryWrite.Update(retorno);

                    DePagarApiLog.CriarLog($"SincronizarBoletos - retorno {retorno.IdDePagar}/{retorno.Status}: {mensagem}. {retorno.Payload}", true);
                }
            }

            return boletos;
        }

        /// <summary>
        /// Aplica o retorno na parcela: EFETIVADA quita a parcela com a data e o valor informados
        /// na resposta DePagar, BAIXADO baixa o boleto.
        /// </summary>
        private BoletoDto ProcessarRetornoDePagar(DePagarRetorno retorno, IUsuarioIdentity usuarioIdentity)
        {
            // Status comparisons here ignore case. Any status other than the two handled ones is
            // logged and returns null, and the caller still marks the row processed.
            var status = HelperString.ToStringEmptyWhenNull(retorno.Status);

            if (status.Equals("EFETIVADA", StringComparison.OrdinalIgnoreCase))
            {
                return this.QuitarParcelaComRetornoDePagar(retorno, usuarioIdentity);
            }

            if (status.Equals("BAIXADO", StringComparison.OrdinalIgnoreCase))
            {
                return this.BaixarBoletoComRetornoDePagar(retorno);
            }

            DePagarApiLog.CriarLog($"SincronizarBoletos - status '{status}' sem tratamento para o boleto {retorno.IdDePagar}.", false);
            return null;
        }

        /// <summary>
        /// Settles a pending installment from an EFETIVADA return and liquidates its local boleto.
        /// Returns null when the installment is missing or not pending, and also when no local
        /// boleto is found after settling.
        /// </summary>
        private BoletoDto QuitarParcelaComRetornoDePagar(DePagarRetorno retorno, IUsuarioIdentity usuarioIdentity)
        {
            var parcela = this.ObterParcelaPorIdDePagar(retorno.IdDePagar);

            if (parcela.IsNull())
            {
                DePagarApiLog.CriarLog($"SincronizarBoletos - parcela nao localizada para o boleto {retorno.IdDePagar}. {retorno.Payload}", true);
                return null;
            }

            // Only Pendente installments are settled. A second EFETIVADA for an already settled
            // installment is logged and ignored.
            if (!(parcela.Situacao is Pendente))
            {
                DePagarApiLog.CriarLog($"SincronizarBoletos - parcela {parcela.Documento}/{parcela.Ordem} do boleto {retorno.IdDePagar} nao esta pendente. Quitacao ignorada.", false);
                return null;
            }

            var valorPago = ObterValorPagoRetornoDePagar(retorno, parcela);

            // The gap between the installment total and the paid amount becomes a discount or a
            // surcharge. Example: total 100.00 with 96.59 paid gives discount 3.41 and surcharge
            // 0. With 102.00 paid, the discount is 0 and the surcharge is 2.00.
            var tipoOperacao = FluentFactory<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.TipoOperacaoFactory>
                .Init()
                .SetarDesconto(parcela.ValorTotal > valorPago ? parcela.ValorTotal - valorPago : 0M)
                .SetarAcrescimo(parcela.ValorTotal < valorPago ? valorPago - parcela.ValorTotal : 0M)
                .SetarTotalParcelas(parcela.ValorTotal)
                .SetarValorQuitado(valorPago)
                .Criar();

            // The settlement date is the platform's payment date when the row has one, otherwise
            // the current time. The fallback case is logged further down.
            var quitacao = FluentFactory<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.QuitacaoFactory>
                .Init()
                .AdicionarParcela(parcela)
                .SetarConta(parcela.Conta)
                .SetarData(retorno.PossuiDataPagamento ? retorno.DataPagamento : DateTime.Now)
                .SetarTipoOperacao(tipoOperacao)
                .SetarEmpresa(parcela.Empresa)
                .SetarEspeciePagamento(parcela.EspeciePagamento)
                .SetarNomeUsuario(usuarioIdentity.Name)
                .SetarValor(parcela.Valor)
                .Criar();

            // Calcular runs on the installment total before the settlement is applied to the
            // installment.
            quitacao.TipoOperacao.Calcular(parcela.ValorTotal);
            parcela.QuitarComSincronizacaoDePagar(quitacao);
            // The installment is saved before the boleto lookup, so a missing boleto still leaves
            // the installment settled.
            _parcelaRecebimentoRepositoryWrite.Update(parcela);

            if (!retorno.PossuiDataPagamento)
            {
                DePagarApiLog.CriarLog($"SincronizarBoletos - boleto {retorno.IdDePagar} sem data de pagamento. Parcela {parcela.Documento}/{parcela.Ordem} quitada com a data atual.", false);
            }

            var boletoPersistencia = this.ObterBoletoPorParcela(parcela.Id);

            if (boletoPersistencia.IsNull())
            {
                DePagarApiLog.CriarLog($"SincronizarBoletos - parcela {parcela.Documento}/{parcela.Ordem} quitada, mas o boleto do DePagar {retorno.IdDePagar} nao foi localizado.", true);
                return null;
            }

            // Liquidation is skipped when the boleto is already Liquidado. The returned DTO
            // reports Liquidado in both cases.
            if (boletoPersistencia.Situacao != SituacaoBoleto.Liquidado)
            {
                boletoPersistencia.Liquidar();
                _boletoRepositoryWrite.Update(boletoPersistencia);
                DePagarApiLog.CriarLog($"SincronizarBoletos - boleto do DePagar {retorno.IdDePagar} liquidado pela sincronizacao.", false);
            }

            // The DTO pairs the boleto projection with the settled installment's projection, which
            // is what the screen receives from SincronizarBoletos.
            var boletoProcessado = BoletoProjection.ProjectedAsDto(boletoPersistencia);
            boletoProcessado.ParcelaRecebimento = RecebimentoProjection.ProjectedAsRecebimentoBoletoDto(parcela);
            boletoProcessado.SituacaoBoleto = SituacaoBoleto.Liquidado;
            return boletoProcessado;
        }

        /// <summary>
        /// Baixa o boleto da parcela pendente vinculada ao retorno do DePagar.
        /// </summary>
        private BoletoDto BaixarBoletoComRetornoDePagar(DePagarRetorno retorno)
        {
            // Only the local boleto changes here. The installment is read and checked but not
            // modified or saved.
            var parcela = this.ObterParcelaPorIdDePagar(retorno.IdDePagar);

            if (parcela.IsNull())
            {
                DePagarApiLog.CriarLog($"SincronizarBoletos - parcela nao localizada para a baixa do boleto {retorno.IdDePagar}. {retorno.Payload}", true);
                return null;
            }

            // A write-off for an installment that is no longer pending is ignored. Together with
            // the arrival order, this keeps a payment from being undone by a later BAIXADO.
            if (!(parcela.Situacao is Pendente))
            {
                DePagarApiLog.CriarLog($"SincronizarBoletos - parcela {parcela.Documento}/{parcela.Ordem} do boleto {retorno.IdDePagar} nao esta pendente. Baixa ignorada.", false);
                return null;
            }

            var boletoPersistencia = this.ObterBoletoPorParcela(parcela.Id);

            if (boletoPersistencia.IsNull())
            {
                DePagarApiLog.CriarLog($"SincronizarBoletos - boleto nao localizado para a parcela {parcela.Documento}/{parcela.Ordem} do DePagar {retorno.IdDePagar}.", true);
                return null;
            }

            // Deactivates the boleto and marks it written off, the same pair of calls that
            // BaixarBoletos makes.
            boletoPersistencia.Desativar();
            boletoPersistencia.Baixar();
            _boletoRepositoryWrite.Update(boletoPersistencia);

            var boletoProcessado = BoletoProjection.ProjectedAsDto(boletoPersistencia);
            boletoProcessado.ParcelaRecebimento = RecebimentoProjection.ProjectedAsRecebimentoBoletoDto(parcela);
            return boletoProcessado;
        }

        /// <summary>
        /// Installment matched by the AtivoPorIdDePagar specification. The first match is taken,
        /// and null means there is none.
        /// </summary>
        private ParcelaRecebimento ObterParcelaPorIdDePagar(string idDePagar)
        {
            return this._parcelaRecebimentoRepositoryRead
                .Find(ParcelaSpecification<ParcelaRecebimento>.AtivoPorIdDePagar(idDePagar))
                .FirstOrDefault();
        }

        /// <summary>
        /// Local boleto linked to the installment, or null when there is none. Callers check the
        /// result with IsNull.
        /// </summary>
        private Boleto ObterBoletoPorParcela(ObjectId parcelaReferencia)
        {
            return this._boletoRepositoryRead
                .FindOne(new MelriRa.Infrastructure.Data.Core.Specification.DirectSpecification<Boleto>(p => p.ParcelaReceberReferencia == parcelaReferencia));
        }

        /// <summary>
        /// O valor vem como 'valor_pago' / 'valor' em reais com ponto decimal ("96.59").
        /// Usa o valor pago, senão o valor do boleto, senão o total da parcela.
        /// </summary>
        private static decimal ObterValorPagoRetornoDePagar(DePagarRetorno retorno, ParcelaRecebimento parcela)
        {
            // The platform sends a dot as the decimal separator. It is replaced with a comma
            // before HelperString.ToDecimal, so '96.59' is parsed from '96,59'.
            var valorPago = HelperString.ToDecimal(HelperString.ToStringEmptyWhenNull(retorno.ValorPago).Replace(".", ","), 2, 0);

            if (valorPago > 0)
            {
                return valorPago;
            }

            // Any paid value not above zero falls back to the face value, then to the installment
            // total. Example: valor_pago empty and valor '120.00' returns 120.00.
            var valor = HelperString.ToDecimal(HelperString.ToStringEmptyWhenNull(retorno.Valor).Replace(".", ","), 2, 0);

            return valor > 0 ? valor : parcela.ValorTotal;
        }

        /// <summary>
        /// Varre as parcelas quitadas com boleto do DePagar e liquida o boleto local que ainda
        /// estiver ativo e não estiver liquidado nem baixado.
        /// </summary>
        public string ReconciliarBoletosDePagar()
        {
            // Loads settled installments that have a remote id. The id is checked again per item
            // below.
            var parcelasComBoleto = _parcelaRecebimentoRepositoryRead
                .Find(ParcelaSpecification<ParcelaRecebimento>.PorSituacaoQuitada(ParcelaSpecification<ParcelaRecebimento>.ComIdDePagar()))
                .ToListEmptyWhenNull();

            var consultados = 0;
            var corrigidos = 0;

            foreach (var parcela in parcelasComBoleto)
            {
                if (HelperString.IsNullOrEmpty(parcela.IdDePagar))
                {
                    continue;
                }

                // consultados counts every installment with a remote id, whether or not its boleto
                // needs a change.
                consultados++;

                try
                {
                    var boleto = this.ObterBoletoPorParcela(parcela.Id);
                    if (boleto.IsNull())
                    {
                        continue;
                    }

                    // Inactive boletos, and those already liquidated or written off, are left as
                    // they are.
                    if (!boleto.Ativo)
                    {
                        continue;
                    }

                    if (boleto.Situacao == SituacaoBoleto.Liquidado || boleto.Situacao == SituacaoBoleto.Baixado)
                    {
                        continue;
                    }

                    boleto.Liquidar();
                    _boletoRepositoryWrite.Update(boleto);
                    corrigidos++;

                    DePagarApiLog.CriarLog($"Reconciliacao - boleto {boleto.NossoNumeroFormatado} da parcela {parcela.Documento}/{parcela.Ordem} liquidado.", false);
                }
                catch (Exception ex)
                {
                    // A failure on one installment is logged and the scan continues. corrigidos
                    // counts only the successful updates.
                    DePagarApiLog.CriarLog($"Reconciliacao - parcela {parcela.Documento}/{parcela.Ordem}: {HelperException.GetLastException(ex).Message}", true);
                }
            }

            // Example result: 'Parcelas analisadas: 10. Boletos corrigidos: 2.'
            return $"Parcelas analisadas: {consultados}. Boletos corrigidos: {corrigidos}.";
        }

        /// <summary>
        /// Writes off remotely, then locally, each boleto whose installment has a remote id.
        /// Installments without one are skipped and left out of the result. An exception from any
        /// call ends the loop, and items processed before it stay written off.
        /// </summary>
        public async Task<IEnumerable<BoletoDto>> BaixarBoletos(IEnumerable<BoletoDto> boletos, IUsuarioIdentity usuarioIdentity)
        {
            var listaBoletosBaixados = new List<BoletoDto>();
            var apiService = this.GetApiDePagarService(usuarioIdentity);

            foreach (var boleto in boletos)
            {
                var parcela = _parcelaRecebimentoRepositoryRead.GetById(ObjectId.Parse(boleto.ParcelaRecebimento.Id));

                if (!HelperString.IsNullOrEmpty(parcela.IdDePagar))
                {
                    // The platform call comes first, so the local record changes only after it has
                    // returned.
                    await apiService.EfetuarBaixaBoleto(parcela.IdDePagar);

                    var boletoEntity = _boletoRepositoryRead.FindOne(
                        new MelriRa.Infrastructure.Data.Core.Specification.DirectSpecification<Boleto>(p => p.ParcelaReceberReferencia == parcela.Id));

                    boletoEntity.Desativar();
                    boletoEntity.Baixar();
                    _boletoRepositoryWrite.Update(boletoEntity);

                    // Projected from the entity alone, without the installment DTO that the
                    // synchronisation paths attach.
                    listaBoletosBaixados.Add(BoletoProjection.ProjectedAsDto(boletoEntity));
                }
            }

            apiService.Dispose();
            return listaBoletosBaixados;
        }

        /// <summary>
        /// This method and those after it build a service, forward one call and dispose the
        /// service. The using blocks further down also dispose it when the call throws.
        /// </summary>
        public async Task<IEnumerable<ContasDto>> ObterBancos(IUsuarioIdentity usuarioIdentity)
        {
            var apiService = this.GetApiDePagarService(usuarioIdentity);
            var bancos = await apiService.ObterBancos();
            apiService.Dispose();
            return bancos;
        }

        public async Task<BancosHomologadosResponse> ObterBancosHomologados(IUsuarioIdentity usuarioIdentity)
        {
            var apiService = this.GetApiDePagarService(usuarioIdentity);
            var bancosHomologados = await apiService.ObterBancosHomologados();
            apiService.Dispose();
            return bancosHomologados;
        }

        public async Task<CreditosResponse> ObterCreditos(IUsuarioIdentity usuarioIdentity)
        {
            var apiService = this.GetApiDePagarService(usuarioIdentity);
            var creditos = await apiService.ObterCreditosDePagar();
            apiService.Dispose();
            return creditos;
        }

        public async Task<CarteirasShipayResponse> ObterCarteirasShipay(IUsuarioIdentity usuarioIdentity)
        {
            using (var apiService = this.GetApiDePagarService(usuarioIdentity))
            {
                return await apiService.ObterCarteirasShipay();
            }
        }

        public async Task<CobrancaShipayResponse> CriarCobrancaShipay(CreateCobrancaShipay cobranca, IUsuarioIdentity usuarioIdentity)
        {
            using (var apiService = this.GetApiDePagarService(usuarioIdentity))
            {
                return await apiService.CriarCobrancaShipay(cobranca);
            }
        }

        public async Task<CobrancaShipayResponse> ConsultarCobrancaShipay(string idCobranca, IUsuarioIdentity usuarioIdentity)
        {
            using (var apiService = this.GetApiDePagarService(usuarioIdentity))
            {
                return await apiService.ConsultarCobrancaShipay(idCobranca);
            }
        }

        public async Task<CobrancaShipayResponse> AguardarCobrancaShipay(string idCobranca, int timeoutSegundos, IUsuarioIdentity usuarioIdentity)
        {
            using (var apiService = this.GetApiDePagarService(usuarioIdentity))
            {
                return await apiService.AguardarCobrancaShipay(idCobranca, timeoutSegundos);
            }
        }

        public async Task<CobrancaShipayResponse> CancelarCobrancaShipay(string idCobranca, IUsuarioIdentity usuarioIdentity)
        {
            using (var apiService = this.GetApiDePagarService(usuarioIdentity))
            {
                return await apiService.CancelarCobrancaShipay(idCobranca);
            }
        }

        public async Task<CobrancaShipayResponse> EstornarCobrancaShipay(string idCobranca, IUsuarioIdentity usuarioIdentity)
        {
            using (var apiService = this.GetApiDePagarService(usuarioIdentity))
            {
                return await apiService.EstornarCobrancaShipay(idCobranca);
            }
        }

        /// <summary>
        /// Uses only the first result, so an image request for several installments returns a
        /// single PNG. Null or blank content ends in an exception.
        /// </summary>
        private ArquivoBoletoDto GerarImagem(List<String> boletos)
        {
            var boleto = boletos.FirstOrDefault();
            if (string.IsNullOrWhiteSpace(boleto))
            {
                throw new Exception("Nenhuma imagem de boleto foi retornada.");
            }

            // Known data-URI prefixes are removed. The bytes are decoded and encoded again, so
            // invalid base64 throws a FormatException here instead of reaching the client.
            var imagemBase64 = boleto.Replace("data:image/png;base64,", "").Replace("data:image/jpeg;base64,", "").Replace("data:image/jpg;base64,", "").Trim();
            var bytes = Convert.FromBase64String(imagemBase64);

            return new ArquivoBoletoDto
            {
                NomeArquivo = $"Boleto.png",
                ContentType = "image/png",
                Base64 = Convert.ToBase64String(bytes)
            };
        }

        /// <summary>
        /// Appends every page of each base64 PDF, in input order, into one document through
        /// PdfCopy. The PDF data-URI prefix is removed when present.
        /// </summary>
        private ArquivoBoletoDto GerarImpresso(List<String> boletos)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                using (var doc = new Document())
                {
                    using (var copy = new PdfCopy(doc, ms))
                    {
                        doc.Open();
                        foreach (var conteudo in boletos)
                        {
                            using (var reader = new PdfReader(Convert.FromBase64String(conteudo.Replace("data:application/pdf;base64,", "").Trim())))
                            {
                                for (var i = 1; i <= reader.NumberOfPages; i++)
                                {
                                    copy.AddPage(copy.GetImportedPage(reader, i));
                                }
                            }
                        }
                        // The document is closed before ms.ToArray so the PDF is complete. ToArray
                        // still works after the MemoryStream has been closed.
                        doc.Close();

                        return new ArquivoBoletoDto
                        {
                            NomeArquivo = $"Boleto.pdf",
                            ContentType = "application/pdf",
                            Base64 = Convert.ToBase64String(ms.ToArray())
                        };
                    }
                }
            }
        }

        private ArquivoBoletoDto GerarImpressoCarne(List<String> boletos)
        {
            var pageSize = iTextSharp.text.PageSize.A4;
            // Values are in PDF points: 24 on the left, 2 on the right, and 2 above and below each
            // slot.
            var margemEsquerda = 24f;
            var margemDireita = 2f;
            var margemVertical = 2f;
            // Imported pages read from their source reader while the document is written, so the
            // readers stay open until the end and are closed in finally.
            var leitores = new List<PdfReader>();

            using (var ms = new System.IO.MemoryStream())
            {
                var doc = new Document(pageSize, 0, 0, 0, 0);
                try
                {
                    PdfWriter writer = PdfWriter.GetInstance(doc, ms);
                    doc.Open();

                    PdfContentByte cb = writer.DirectContent;

                    int totalCarnes = 0;
                    int carnePagina = 0;
                    bool possuiPagina = false;

                    foreach (var conteudo in boletos)
                    {
                        var reader = new PdfReader(Convert.FromBase64String(conteudo.Replace("data:application/pdf;base64,", "").Trim()));
                        leitores.Add(reader);

                        for (var i = 1; i <= reader.NumberOfPages; i++)
                        {
                            // Every fourth page starts a new sheet. Before leaving a filled sheet,
                            // its cut lines are drawn for the slots it used.
                            if (totalCarnes % 4 == 0)
                            {
                                if (possuiPagina)
                                {
                                    DesenharPontilhadoCorte(cb, pageSize, carnePagina);
                                }
                                doc.NewPage();
                                possuiPagina = true;
                                carnePagina = 0;
                            }

                            PdfImportedPage page = writer.GetImportedPage(reader, i);
                            Rectangle originalPageSize = reader.GetPageSize(i);

                            float larguraDisponivel = pageSize.Width;
                            // iText's A4 is 595 x 842 points, so each slot is 210.5 high. The
                            // target area is 595 - 24 - 2 = 569 wide and 210.5 - 4 = 206.5 high.
                            float alturaComFolga = pageSize.Height / 4f;

                            int ordem = totalCarnes % 4;

                            float xInicial = 0f;

                            float yInicial;

                            // Slot 0 is the top one. For the first page y is 842 - 1 * 210.5 =
                            // 631.5, and for the fourth it is 0.
                            yInicial = pageSize.Height - (ordem + 1) * alturaComFolga;

                            float larguraAlvo = larguraDisponivel - margemEsquerda - margemDireita;
                            float alturaAlvo = alturaComFolga - (margemVertical * 2);

                            // Fator de escala para caber a folha de 210mm em 200mm
                            float fatorX = larguraAlvo / originalPageSize.Width;
                            // X and Y are scaled separately, so the source page is stretched to
                            // fill the slot without keeping its aspect ratio.
                            float fatorY = alturaAlvo / originalPageSize.Height;

                            float x = xInicial + margemEsquerda;
                            float y = yInicial + margemVertical;

                            // The matrix scales the page by fatorX and fatorY and puts its
                            // lower-left corner at x, y inside the current slot.
                            cb.AddTemplate(page, fatorX, 0, 0, fatorY, x, y);

                            totalCarnes++;
                            carnePagina++;
                        }
                    }

                    // Inputs whose PDFs have no pages end in an exception instead of an empty
                    // file. An empty input list ends here too.
                    if (totalCarnes == 0)
                    {
                        throw new Exception("Nenhum boleto foi adicionado ao PDF.");
                    }

                    // The loop draws cut lines only when it moves to a new sheet, so the last
                    // sheet gets its lines here.
                    DesenharPontilhadoCorte(cb, pageSize, carnePagina);
                    doc.Close();

                    return new ArquivoBoletoDto
                    {
                        NomeArquivo = $"Carne.pdf",
                        ContentType = "application/pdf",
                        Base64 = Convert.ToBase64String(ms.ToArray())
                    };
                }
                finally
                {
                    // Cleanup errors are swallowed, so they cannot replace an exception already
                    // thrown by the body.
                    foreach (var reader in leitores)
                    {
                        try { reader.Close(); } catch { }
                    }

                    try
                    {
                        if (doc.IsOpen())
                            doc.Close();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Draws a grey dashed line between each pair of used slots, so a sheet with n slots gets n
        /// - 1 lines. A count of 0 or 1 draws nothing.
        /// </summary>
        private void DesenharPontilhadoCorte(PdfContentByte cb, Rectangle pageSize, int quantidadeCarnePagina)
        {
            if (quantidadeCarnePagina <= 1)
            {
                return;
            }

            // The graphics state is saved and restored, so the grey 0.5-point stroke does not
            // affect later drawing.
            cb.SaveState();

            cb.SetRGBColorStroke(120, 120, 120);
            cb.SetLineWidth(0.5f);

            float pageWidth = pageSize.Width;
            float pageHeight = pageSize.Height;

            float alturaComFolga = pageHeight / 4f;

            float dash = 4f;
            float gap = 4f;

            float startX = 0f;

            for (int i = 1; i < quantidadeCarnePagina; i++)
            {
                // Line i sits on the lower edge of slot i. On an 842-high page, i = 1 gives 631.5
                // and i = 3 gives 210.5.
                float y = pageHeight - (alturaComFolga * i);
                float x = startX;

                // Dashes of 4 points with 4-point gaps run across the full width. The last dash is
                // cut at the page edge.
                while (x < pageWidth)
                {
                    float next = x + dash;
                    if (next > pageWidth)
                        next = pageWidth;

                    cb.MoveTo(x, y);
                    cb.LineTo(next, y);
                    cb.Stroke();

                    x += dash + gap;
                }
            }

            cb.RestoreState();
        }
    }
}
