/*
 * Base service for movements received from mobile: it publishes a notification about a received
 * order, assigns the next number from the configured DAV sequence, and records an external request
 * with PAF-ECF D records for companies in SC. Derived services call these protected virtual steps
 * and share the injected write repositories and event publisher. GerarRequisicaoExterna stores
 * whatever Numero the movement holds when it runs, so it should follow Numerar.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RequisicoesExternas;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using System;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public class DocumentoAuxiliarMobileServiceBase
    {
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IRequisicaoExternaRepositoryWrite _requisicaoExternaRepositoryWrite;
        private readonly IRegistroPafEcfRepositoryWrite _registroPafEcfRepositoryWrite;
        private readonly IEventPublisher _eventPublisher;

        public DocumentoAuxiliarMobileServiceBase(ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IRequisicaoExternaRepositoryWrite requisicaoExternaRepositoryWrite,
            IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite,
            IEventPublisher eventPublisher)
        {
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _requisicaoExternaRepositoryWrite = requisicaoExternaRepositoryWrite;
            _registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;
            _eventPublisher = eventPublisher;
        }

        /// <summary>
        /// Builds the notification title in priority order: OrigemPedirMenu wins even for edits,
        /// then the edited flag picks "Edição" over "Novo". For example, an edited Força de Vendas
        /// movement whose type description is D gets the title "Força de Vendas - Edição de D" and
        /// the subject "Edição de D recebido".
        /// </summary>
        protected virtual void NotificarPedido(Movimentacao movimentacao, bool movimentacaoEditada = false)
        {
            var notificacao = new NotificacaoMensagem(movimentacao.Id.ToStringEmptyWhenDefault(),
                movimentacao.OrigemPedirMenu ? $"Pedir Menu - Novo {movimentacao.Tipo.RetornarDescricao()}" : movimentacaoEditada ? $"Força de Vendas - Edição de {movimentacao.Tipo.RetornarDescricao()}" : $"Força de Vendas - Novo {movimentacao.Tipo.RetornarDescricao()}",
                 movimentacaoEditada ? $"Edição de {movimentacao.Tipo.RetornarDescricao()} recebido" : $"Novo {movimentacao.Tipo.RetornarDescricao()} recebido",
                $"Número do {movimentacao.Tipo.RetornarDescricao()}: {movimentacao.Numero}", movimentacao.DataHoraEmissao, movimentacao.Empresa.PessoaReferencia.ToStringEmptyWhenDefault(), Infrastructure.Crosscutting.Enum.TipoMensagemNotificacao.Alerta, string.Empty, "", "MovimentacaoSaidaListaView", "", false);
            // The notification travels as a MensagemRequest through the event publisher rather
            // than being sent directly.
            _eventPublisher.Publish(new MensagemRequest(notificacao));
        }

        protected virtual void Numerar(Movimentacao movimentacao, Aggregates.AuxiliaresAgg.Configuracoes.Configuracao configuracao)
        {
            // A null or empty DAV sequence reference stops numbering with an exception before any
            // sequence value is taken.
            if (string.IsNullOrEmpty(configuracao.Saida.SequenciaMovimentacaoDav.Referencia))
            {
                throw new Exception("Sequência de numeração para DAV não encontrada!");
            }
            else
            {
                // The reference string is parsed into an id, and the repository's next value for
                // that sequence becomes the movement number.
                movimentacao.SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo(HelperObjectId.TryParseReferencia(configuracao.Saida.SequenciaMovimentacaoDav.Referencia)));
            }
        }

        protected virtual void GerarRequisicaoExterna(Movimentacao movimentacao)
        {
            // The comparison is exact and case-sensitive, and it runs before the try block, so any
            // exception here reaches the caller instead of being logged.
            if (!movimentacao.Empresa.EnderecoPrincipal.Municipio.Uf.Sigla.Equals("SC"))
            {
                return;
            }

            try
            {
                // The external request records the company, emission time, movement id, DAV
                // number, a "Mobile" origin and the total.
                _requisicaoExternaRepositoryWrite.Add(RequisicaoExterna.Criar()
                                                                                .ComEmpresaReferencia(movimentacao.EmpresaReferencia)
                                                                                .ComDataHora(movimentacao.DataHoraEmissao)
                                                                                .ComMovimentacaoReferencia(movimentacao.Id)
                                                                                .ComNumeroDav(movimentacao.Numero)
                                                                                .ComOrigem("Mobile")
                                                                                .ComTotal(movimentacao.Total));
                // Runs only after Add succeeds; if Add throws, no D records are generated.
                _registroPafEcfRepositoryWrite.GerarRegistrosD(movimentacao);
            }
            catch (Exception ex)
            {
                // The failure is logged and swallowed, so the caller continues as if both writes
                // had succeeded.
                LoggerFactory.CreateLog().LogError($"Falha ao gerar requisição externa: {ex.Message}", ex, new object[] { });
            }

        }
    }
}
