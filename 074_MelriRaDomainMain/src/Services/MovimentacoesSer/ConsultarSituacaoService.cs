/*
 * Reconciles a stored movimentação with the situation reported by the fiscal-document service, and
 * re-transmits consumer notes with refreshed data. ConsultarSituacao loads or reuses the record,
 * queries the consumer-note service, stores the consult date, then passes the result through a
 * fixed chain of Tratar handlers. The first handler that returns a non-null record ends the chain,
 * and only the duplicity handler may replace the query result with a fresh one. Handlers append
 * histories, effectivate or persist the record, and several throw to report that nothing needed
 * syncing. PreencherRepositorios is the only place the collaborators are set, so it must run
 * before any method that uses them.
 */
#region Usings
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
#endregion

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    /// <summary>
    /// Instances hold no state besides the six collaborators assigned in PreencherRepositorios;
    /// until then each field is null.
    /// </summary>
    [DoNotVirtualize]
    public class ConsultarSituacaoService : IConsultarSituacaoService
    {

        #region Repositorios - Write e Read
        /// <summary>
        /// The read side only loads a record by id; the write side persists every change made by
        /// the handlers and by the pre-document flow.
        /// </summary>
        protected IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        protected IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        #endregion

        #region Serviços
        /// <summary>
        /// Used only in EfetivarPreDocumentoComAtualizacao, to reload both the customer and the
        /// company by reference.
        /// </summary>
        private IPessoaRepositoryRead _pessoaRepositoryRead;
        /// <summary>
        /// Used only to fetch the current products of the items before a pre-document is
        /// transmitted.
        /// </summary>
        private IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        /// <summary>
        /// Serves the situation query and transmission, and is the XML service for every
        /// movimentação type other than NFe and NFeEntrada.
        /// </summary>
        private INotaFiscalConsumidorEletronicaService _notaFiscalConsumidorEletronicaService;
        #endregion

        #region Propriedades de Negócio
        /// <summary>
        /// Chosen in RecriarArquivoXml only when Tipo is NFe or NFeEntrada.
        /// </summary>
        private INotaFiscalEletronicaService _notaFiscalEletronicaService;
        #endregion

        #region Funções de negócio

        #region Situacao
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Movimentacao ConsultarSituacao(string movimentacaoReferencia, IUsuarioIdentity usuarioIdentity, Movimentacao movimentacaoDaBase = null)
        {
            var gerarLog = new GerarLog();
            Movimentacao movimentacaoEfetivar;
            Movimentacao movimentacaoTratada;

            #region Consultar a situacao

            // A caller-supplied record skips the database read; otherwise movimentacaoReferencia
            // must be a valid ObjectId string or ObjectId.Parse throws.
            movimentacaoEfetivar = movimentacaoDaBase;
            if (HelperObject.IsNull(movimentacaoEfetivar))
            {
                movimentacaoEfetivar = this._movimentacaoRepositoryRead
                    .GetOneBy(x => x.Id, ObjectId.Parse(movimentacaoReferencia));
            }

            // The record is viewed as IDocumentoFiscalEletronico, and the returned CodigoStatus
            // decides which handler below acts.
            var retorno = ((IDocumentoFiscalEletronicoService)this._notaFiscalConsumidorEletronicaService).ConsultarSituacao(
                HelperObject.To<IDocumentoFiscalEletronico>(movimentacaoEfetivar), usuarioIdentity);

            gerarLog.GravarLog(string.Format("Retorno da consulta situação: {0}", retorno.CodigoStatus));

            // The consult date is saved before any handler runs, so it stays persisted even when a
            // later handler throws.
            movimentacaoEfetivar.SetarDataUltimaConsultaSituacao();
            this._movimentacaoRepositoryWrite.Update(movimentacaoEfetivar);
            gerarLog.GravarLog(string.Format("Gravou data da última consulta situação {0} na movimentação {1}", DateTime.Now, movimentacaoEfetivar.Numero));

            #endregion

            // Status 217 is checked before everything else, so it returns before any duplicity,
            // cancel, denial or authorisation handling.
            movimentacaoTratada = this.TratarNaoConstaReceita(usuarioIdentity, retorno, movimentacaoEfetivar);
            if (movimentacaoTratada != null)
            {
                return movimentacaoTratada;
            }

            // Unlike the other handlers this one returns a status result, the original or one from
            // a second query, which replaces retorno for the remaining checks.
            retorno = this.TratarDuplicidadeComDiferencaChaveAcesso(this._notaFiscalConsumidorEletronicaService, usuarioIdentity, retorno, movimentacaoEfetivar);

            // código de cancelado
            movimentacaoTratada = this.TratarCancelamento(usuarioIdentity, retorno, movimentacaoEfetivar);
            if (movimentacaoTratada != null)
            {
                return movimentacaoTratada;
            }

            // código de uso denegado
            movimentacaoTratada = this.TratarDenegada(usuarioIdentity, retorno, movimentacaoEfetivar);
            if (movimentacaoTratada != null)
            {
                return movimentacaoTratada;
            }

            movimentacaoTratada = this.TratarAutorizada(usuarioIdentity, retorno, movimentacaoEfetivar);
            if (movimentacaoTratada != null)
            {
                return movimentacaoTratada;
            }

            // Reached when no handler recognised the status; the record comes back with only its
            // consult date changed.
            return movimentacaoEfetivar;
        }

        /// <summary>
        /// Acts only on status 217: removes the Transmitido history, appends a rejection-event
        /// history with situação 6 whose observation joins code and motive as "217-motivo", and
        /// saves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Movimentacao TratarNaoConstaReceita(IUsuarioIdentity usuarioIdentity, IRetornoConsultaSituacaoFacade retorno, Movimentacao movimentacao)
        {
            if (retorno.CodigoStatus != 217)
            {
                return null;
            }

            movimentacao.RemoverHistoricoTransmitido();
            movimentacao.AdicionarHistorico(FluentFactory<HistoricoFactory>.Init().RejeicaoEvento(true).SetarNomeUsuario(usuarioIdentity.NomeUsuario).SetarObservacao(string.Format("{0}-{1}", retorno.CodigoStatus, retorno.Motivo)).SetarSituacaoMovimentacao(6).Criar());
            this._movimentacaoRepositoryWrite.Update(movimentacao);
            return movimentacao;
        }

        /// <summary>
        /// Acts on statuses 613, 562 and 539 by taking a new access key from the returned motive,
        /// saving it, rebuilding the processing XML and querying again; any other status returns
        /// the original result untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IRetornoConsultaSituacaoFacade TratarDuplicidadeComDiferencaChaveAcesso<T>(T service, IUsuarioIdentity usuarioIdentity, IRetornoConsultaSituacaoFacade retorno, Movimentacao movimentacao)
        {
            var notaFiscalService = service as IDocumentoFiscalEletronicoService;
            if (retorno.CodigoStatus != 613 &&
                retorno.CodigoStatus != 562 &&
                retorno.CodigoStatus != 539)
            {
                return retorno;
            }

            // Only the first Rejeitado history is inspected; if its observation contains "539" the
            // original result is returned without re-keying.
            var historico = movimentacao.Historicos.FirstOrDefault(x => HelperObject.Is<Rejeitado>(x.SituacaoMovimentacao));
            if (HelperObject.IsNotNull(historico) && historico.Observacao.Contains("539"))
            {
                return retorno;
            }

            // The authorised XML is deleted while ObterChaveAcesso still yields the old key, since
            // the next line overwrites it.
            new GeradorArquivos(movimentacao.Empresa?.CpfCnpj).RemoverXmlPastaAutorizado(movimentacao.ObterChaveAcesso());
            // Non-digits are stripped from the motive and the text copied from position 0 with
            // length 44 becomes the access key.
            HelperObject.To<IDocumentoFiscalEletronico>(movimentacao).SetarChaveAcesso(HelperString.CopiarTexto(HelperString.ApenasNumeros(retorno.Motivo), 0, 44, true));
            this._movimentacaoRepositoryWrite.Update(movimentacao);

            // The processing XML is rebuilt under the new key before the second query, whose
            // result the caller uses instead of the first.
            notaFiscalService.RecriarXmlProcessamento(HelperObject.To<IDocumentoFiscalEletronico>(movimentacao), usuarioIdentity);

            return notaFiscalService.ConsultarSituacao(HelperObject.To<IDocumentoFiscalEletronico>(movimentacao), usuarioIdentity);
        }

        /// <summary>
        /// Acts only on status 101 and only when at least one event return carries 135 or 155;
        /// otherwise it returns null and the chain continues.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Movimentacao TratarCancelamento(IUsuarioIdentity usuarioIdentity, IRetornoConsultaSituacaoFacade retorno, Movimentacao movimentacao)
        {
            if (retorno.CodigoStatus != 101)
            {
                return null;
            }

            // This exception is not caught in ConsultarSituacao, so a record that is already
            // Cancelado ends the whole consult with it.
            if (movimentacao.Situacao is Cancelado)
            {
                throw new Exception("Nenhuma ação foi necessária para sincronizar a situação da movimentação");
            }

            // All is also true for an empty event list, so a 101 with no event returns falls
            // through to the later handlers.
            if (retorno.RetornoEnvioEventoFacade.All(x => x.CodigoStatus != 135 && x.CodigoStatus != 155)) // nenhum retorno é de cancelamento
            {
                return null;
            }

            if (HelperObject.To<DocumentoFiscal>(movimentacao).PagamentoRecebimento.Parcelas.Any(x => HelperObject.Is<Aguardando>(x.Situacao)))
            {
                // atualiza os valores nas parcelas para executar o cancelamento do recebimento correto
                HelperObject.To<DocumentoFiscal>(movimentacao).EfetivarPagamentoRecebimento(usuarioIdentity.NomeUsuario);
            }

            // Cannot be null here, because the All check above guaranteed at least one event with
            // 135 or 155; the first one's protocol goes into the situação 4 history.
            var retornoConhecimento = retorno.RetornoEnvioEventoFacade.FirstOrDefault(x => x.CodigoStatus == 135 || x.CodigoStatus == 155);

            movimentacao.AdicionarHistorico(FluentFactory<HistoricoFactory>.Init().RejeicaoEvento(false).SetarNomeUsuario(usuarioIdentity.NomeUsuario).SetarObservacao("Movimentação cancelada pela confirmação da situação").SetarSituacaoMovimentacao(4).SetarNumeroProtoloco(retornoConhecimento.Protocolo).Criar());
            this._movimentacaoRepositoryWrite.Update(movimentacao);

            return movimentacao;
        }

        /// <summary>
        /// Acts only on status 110: throws when the record is already Denegado, otherwise appends a
        /// situação 7 history and returns the record.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Movimentacao TratarDenegada(IUsuarioIdentity usuarioIdentity, IRetornoConsultaSituacaoFacade retorno, Movimentacao movimentacao)
        {
            if (retorno.CodigoStatus != 110)
            {
                return null;
            }

            if (movimentacao.Situacao is Denegado)
            {
                throw new Exception("Nenhuma ação foi necessária para sincronizar a situação da movimentação");
            }

            movimentacao.AdicionarHistorico(FluentFactory<HistoricoFactory>.Init().RejeicaoEvento(false).SetarNomeUsuario(usuarioIdentity.NomeUsuario).SetarObservacao("Movimentação denegada pela confirmação da situação").SetarSituacaoMovimentacao(7).Criar());
            return movimentacao;
        }

        /// <summary>
        /// Handles statuses 100 and 150. The branches below run in sequence on the same record, so
        /// one call may execute several, and salvar records whether any of them ran.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Movimentacao TratarAutorizada(IUsuarioIdentity usuarioIdentity, IRetornoConsultaSituacaoFacade retorno, Movimentacao movimentacao)
        {
            var gerarLog = new GerarLog();
            var salvar = false;

            // código de autorizado caso ainda não tenha passado a movimentação como autorizado
            if (retorno.CodigoStatus != 100 && retorno.CodigoStatus != 150)
            {
                gerarLog.GravarLog("Não é autorizada");
                return null;
            }

            // An already concluded record with a Transmitido history only gets its XML rebuilt,
            // then the exception tells the caller that nothing changed.
            if (movimentacao.Situacao is Concluido && movimentacao.Historicos.Any(x => HelperObject.Is<Transmitido>(x.SituacaoMovimentacao)))
            {
                gerarLog.GravarLog("Movimentação concluída e possui histórico Transmitido");
                this.RecriarArquivoXml(usuarioIdentity, movimentacao, false);
                throw new Exception("O documento fiscal está autorizado e concluído no sistema. Realizado o download do XML");
            }

            // Only status 100 adds the Autorizado history; errors inside are swallowed, but salvar
            // is set first so the record is still saved.
            if (!(movimentacao.Situacao is Concluido) && retorno.CodigoStatus == 100)
            {
                gerarLog.GravarLog("Movimentação NÃO concluída e código de status 100");
                try
                {
                    salvar = true;
                    this.AdicionarHistoricoAutorizado(usuarioIdentity, retorno, movimentacao);
                    this.RecriarArquivoXml(usuarioIdentity, movimentacao, false);
                }
                catch (Exception) { }
            }

            // This check and the next split non-concluded records on whether a Transmitido history
            // exists; both re-read Situacao and Historicos, so they see any change made by the
            // branch above.
            if (!(movimentacao.Situacao is Concluido) && movimentacao.Historicos.Any(x => HelperObject.Is<Transmitido>(x.SituacaoMovimentacao)))
            {
                gerarLog.GravarLog("Movimentação NÃO concluída e possui histórico Transmitido");
                movimentacao.Efetivar(usuarioIdentity.NomeUsuario);
                salvar = true;
            }

            if (!(movimentacao.Situacao is Concluido) && !movimentacao.Historicos.Any(x => HelperObject.Is<Transmitido>(x.SituacaoMovimentacao)))
            {
                gerarLog.GravarLog("Movimentação NÃO concluída e NÃO possui histórico Transmitido");
                try
                {
                    salvar = true;

                    // deve converter para XML autorizado
                    movimentacao.Efetivar(usuarioIdentity.NomeUsuario);
                    this.RecriarArquivoXml(usuarioIdentity, movimentacao, false);
                }
                catch (Exception) { }
            }

            // salvar stays false, for example, when the record is Concluido and has no Transmitido
            // history.
            if (!salvar)
            {
                throw new Exception("Nenhuma ação foi necessária para sincronizar a situação da movimentação");
            }

            // Saving and event publishing share one try, so a failure in either is logged with the
            // innermost exception message and the record is still returned.
            try
            {
                this._movimentacaoRepositoryWrite.Update(movimentacao);

                // The effectivation event is published only when the record converts to a
                // NotaFiscalConsumidorEletronica.
                var notaFiscalConsumidorEletronica = HelperObject.To<NotaFiscalConsumidorEletronica>(movimentacao);
                if (notaFiscalConsumidorEletronica != null)
                {
                    notaFiscalConsumidorEletronica.PublicarEventoDeEfetivacao();
                }
            }
            catch (Exception ex)
            {
                gerarLog.GravarLog(string.Format("ERRO: {0}", HelperException.GetLastException(ex).Message));
            }

            return movimentacao;
        }

        /// <summary>
        /// For status 100 adds one Autorizado history with the first non-empty protocol and the
        /// access key in its observation. It does nothing if an HistoricoAutorizado already exists
        /// or no protocol came back, and any failure is swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AdicionarHistoricoAutorizado(IUsuarioIdentity usuarioIdentity, IRetornoConsultaSituacaoFacade retorno, Movimentacao movimentacao)
        {
            try
            {
                if (retorno.CodigoStatus == 100)
                {
                    if (movimentacao.Historicos.Any(x => x is HistoricoAutorizado))
                    {
                        // já possui histórico de autorizado
                        return;
                    }
                    // All is true for an empty protocol list too, so when this passes the
                    // FirstOrDefault below always finds a protocol.
                    if (retorno.ProtocolosConsultaSituacaoNfeFacade.All(x => string.IsNullOrEmpty(x.NumeroProtocolo)))
                    {
                        // nenhum protocolo retornado
                        return;
                    }

                    var historico = FluentFactory<HistoricoFactory>.Init()
                        .SetarNumeroProtoloco(retorno.ProtocolosConsultaSituacaoNfeFacade.FirstOrDefault(x => !string.IsNullOrEmpty(x.NumeroProtocolo)).NumeroProtocolo)
                        .SetarSituacaoMovimentacao(new Autorizado())
                        .SetarObservacao(string.Format("{0} - Autorizado o uso da NF-e\nChave: {1} (Autorizado através da Consulta de Situação)", retorno.CodigoStatus, HelperObject.To<DocumentoFiscalEletronico>(movimentacao).ChaveAcesso))
                        .SetarNomeUsuario(usuarioIdentity.NomeUsuario).Criar();
                    movimentacao.AdicionarHistorico(historico);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Picks the NF-e service for NFe and NFeEntrada and the consumer-note service otherwise. A
        /// full situation XML is built when the record was never transmitted, already has an
        /// Autorizado history, or recriarXml is true. Otherwise the recibo path runs. Every caller
        /// in this class passes false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RecriarArquivoXml(IUsuarioIdentity usuarioIdentity, Movimentacao movimentacao, bool recriarXml)
        {
            GeradorArquivos geradorArquivos;
            IDocumentoFiscalEletronicoService notaFiscalEletronicaService;

            // The file generator is used only by the recibo path in the else branch.
            geradorArquivos = new GeradorArquivos(movimentacao.Empresa.CpfCnpj);

            if (movimentacao.Tipo == TipoMovimentacao.NFe || movimentacao.Tipo == TipoMovimentacao.NFeEntrada)
            {
                notaFiscalEletronicaService = this._notaFiscalEletronicaService;
            }
            else
            {
                notaFiscalEletronicaService = this._notaFiscalConsumidorEletronicaService;
            }

            if (!movimentacao.Historicos.Any(x => HelperObject.Is<Transmitido>(x.SituacaoMovimentacao)) ||
                movimentacao.Historicos.Any(x => HelperObject.Is<Autorizado>(x.SituacaoMovimentacao)) ||
                recriarXml)
            {
                this.CriarXmlMovimentacaoConsultaSituacao(notaFiscalEletronicaService, movimentacao, usuarioIdentity);
            }
            else
            {
                // transmitida e ainda sem autorização: busca o retorno pelo recibo
                this.CriarArquivoXmlConsultaRecibo(notaFiscalEletronicaService, usuarioIdentity, movimentacao, geradorArquivos);
            }
        }

        /// <summary>
        /// Accepts either service field through T, casts it to IDocumentoFiscalEletronicoService
        /// and delegates the situation-XML build for this record.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CriarXmlMovimentacaoConsultaSituacao<T>(T service, Movimentacao movimentacao, IUsuarioIdentity usuarioIdentity)
        {
            var locService = service as IDocumentoFiscalEletronicoService;
            locService.CriarXmlMovimentacaoConsultaSituacao(HelperObject.To<IDocumentoFiscalEletronico>(movimentacao), usuarioIdentity);
        }

        /// <summary>
        /// Rebuilds the processing XML, queries the recibo for this single document, then deletes
        /// the processing file; the order matters because the file is removed only after the recibo
        /// query.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CriarArquivoXmlConsultaRecibo<T>(T service, IUsuarioIdentity usuarioIdentity, Movimentacao movimentacao, GeradorArquivos geradorArquivos)
        {
            var locService = service as IDocumentoFiscalEletronicoService;
            locService.RecriarXmlProcessamento(HelperObject.To<IDocumentoFiscalEletronico>(movimentacao), usuarioIdentity);
            locService.ConsultarRecibo(new List<IDocumentoFiscalEletronico>() { HelperObject.To<IDocumentoFiscalEletronico>(movimentacao) }, usuarioIdentity);
            // The file name comes from the access key as it stands after ConsultarRecibo has run.
            string nomeArquivoNovo = (new NFe()).ObterNomeDoArquivo(HelperObject.To<IDocumentoFiscalEletronico>(movimentacao).ChaveAcesso);
            geradorArquivos.RemoverArquivoProcessamento(nomeArquivoNovo);
        }
        #endregion

        /// <summary>
        /// Loads an NFC-e by id, refreshes its customer, company and item snapshots from current
        /// registrations, transmits and saves it, then effectivates it only if the transmission
        /// left it Autorizado.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EfetivarPreDocumentoComAtualizacao(string movimentacaoReferencia, ConfiguracaoServidor configuracaoServidor, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(movimentacaoReferencia)) as NotaFiscalConsumidorEletronica;

            var pessoaReferencia = movimentacao.Pessoa.PessoaReferencia;
            var pessoa = _pessoaRepositoryRead.GetById(pessoaReferencia);

            // The company comes from the user's IdEmpresa, not from the stored record, and its
            // history is cast to EmpresaHistorico.
            var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));

            var referencias = movimentacao.Itens.Select(x => x.ProdutoServicoEmpresaReferencia).ToListEmptyWhenNull();
            var listaProdutos = _produtoServicoEmpresaRepositoryRead.AggregateInSync(referencias);

            movimentacao.AtualizarPessoa(pessoa.ObterPessoaHistorico());
            movimentacao.AtualizarEmpresa((EmpresaHistorico)empresa.ObterPessoaHistorico());
            movimentacao.AtualizarItens(listaProdutos);

            this.TransmitirNotaFiscal(movimentacao, configuracaoServidor, usuarioIdentity);
            // Saved right after transmission, so the transmission outcome persists even when
            // effectivation later fails.
            _movimentacaoRepositoryWrite.Update(movimentacao);

            // só efetiva a movimentação quando a transmissão a deixou autorizada
            if (!(movimentacao.Situacao is Autorizado))
            {
                return;
            }

            // The finally block saves whatever Efetivar changed even if it or the event raise
            // throws; the exception still propagates to the caller.
            try
            {
                movimentacao.Efetivar(usuarioIdentity.NomeUsuario);
                DomainEvent.Raise<EfetivouNotaFiscalConsumidorEletronicaContingenciaEvent>(new EfetivouNotaFiscalConsumidorEletronicaContingenciaEvent(movimentacao));
            }
            finally
            {
                _movimentacaoRepositoryWrite.Update(movimentacao);
            }
        }

        /// <summary>
        /// Sets emission type 1 on configuracaoServidor.NFe, then transmits the record as a
        /// one-item list through the NFC-e service.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TransmitirNotaFiscal(Movimentacao movimentacao, ConfiguracaoServidor configuracaoServidor, IUsuarioIdentity usuarioIdentity)
        {
            configuracaoServidor.NFe.SetarTipoEmissaoNFCe(new TipoEmissaoNFCe(1));
            var documentos = new List<IDocumentoFiscalEletronico>() { HelperObject.To<IDocumentoFiscalEletronico>(movimentacao) };
            ((IDocumentoFiscalEletronicoService)_notaFiscalConsumidorEletronicaService).Transmitir(documentos, usuarioIdentity, configuracaoServidor);
        }

        /// <summary>
        /// The only place these six collaborators are assigned; a repeat call replaces all of them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PreencherRepositorios(IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
             INotaFiscalConsumidorEletronicaService notaFiscalConsumidorEletronicaService,
            INotaFiscalEletronicaService notaFiscalEletronicaService)
        {
            this._pessoaRepositoryRead = pessoaRepositoryRead;
            this._movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            this._produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            this._movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            this._notaFiscalConsumidorEletronicaService = notaFiscalConsumidorEletronicaService;
            this._notaFiscalEletronicaService = notaFiscalEletronicaService;
        }

        #endregion
    }
}
