/*
 * Application service for transactions that maps TransacaoDto to the Transacao aggregate through
 * TransacaoProjection. It uses a read repository for lookups and a write repository for saves. It
 * supports adding a new transaction, reading one by reference, and cancelling one. Cancelling
 * appends a history entry instead of removing data.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Transacoes;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;

// ReSharper disable once CheckNamespace
namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class TransacaoAppService : ITransacaoAppService
    {
        /// <summary>
        /// Lookups go through _transacaoRepositoryRead and saves through this repository; Cancelar
        /// reads with one and writes with the other.
        /// </summary>
        private readonly IRepositoryBaseWrite<Transacao> _transacaoRepositoryWrite;
        private readonly IRepositoryRead<Transacao> _transacaoRepositoryRead;

        public TransacaoAppService(IRepositoryBaseWrite<Transacao> transacaoRepositoryWrite, IRepositoryRead<Transacao> transacaoRepositoryRead)
        {
            _transacaoRepositoryWrite = transacaoRepositoryWrite;
            _transacaoRepositoryRead = transacaoRepositoryRead;
        }

        /// <summary>
        /// Rejects a null or non-transient DTO, then builds the aggregate with the caller's user
        /// name and adds it. Only the projection back to a DTO runs on the task.
        /// </summary>
        public async Task<TransacaoDto> Adicionar(TransacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "dto");
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), "dto");

            var transacao = TransacaoProjection.Morfar(dto, usuarioIdentity.NomeUsuario);

            _transacaoRepositoryWrite.Add(transacao);

            return await Task.Factory.StartNew(() => TransacaoProjection.ProjectedAsDto(transacao));
        }

        /// <summary>
        /// Parses the reference into an id and projects whatever the read repository returns for
        /// it, with no null check of its own.
        /// </summary>
        public Task<TransacaoDto> ConsultarSituacao(string transacaoReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                return TransacaoProjection.ProjectedAsDto(_transacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(transacaoReferencia)));
            });
        }

        /// <summary>
        /// Appends a Cancelada history entry with the user's name, saves the transaction, and
        /// returns its DTO. The task returns null when no transaction matches the reference.
        /// </summary>
        public Task<TransacaoDto> Cancelar(string transacaoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            return Task.Factory.StartNew(() =>
            {
                var transacaoDaBase = _transacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(transacaoReferencia));

                if (transacaoDaBase.IsNotNull())
                {
                    var historicoTransacao = FluentFactory<HistoricoTransacaoFactory>.Init()
                        .SetarSituacaoTransacao(new Cancelada())
                        .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                        .SetarObservacao("Transação cancelada pelo usuário")
                        .Criar();

                    transacaoDaBase.AdicionarHistorico(historicoTransacao);

                    _transacaoRepositoryWrite.Update(transacaoDaBase);

                    return TransacaoProjection.ProjectedAsDto(transacaoDaBase);
                }

                return null;
            });
        }
    }
}
