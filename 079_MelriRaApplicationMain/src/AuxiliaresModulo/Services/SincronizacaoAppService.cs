/*
 * Applies records sent by a client to the server's collections. It picks a handler by collection
 * name and deserializes the text into the matching domain type. Both public entry points run the
 * same dispatch on a thread-pool task. ReplaceOne logs and swallows failures, while Sincronizar
 * wraps and rethrows them, so its task faults. PAF-ECF records are saved directly, but movements
 * are merged against the stored copy. The id argument appears only in error messages, since the
 * handlers use the Id inside the deserialized data.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pbms;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using System;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class SincronizacaoAppService : ISincronizacaoAppService
    {
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRegistroPafEcfRepositoryWrite _registroPafEcfRepositoryWrite;
        private readonly IRepositoryWrite<TransacaoPbm> _transacaoPbmRepositoryWrite;
        private readonly IRepositoryRead<TransacaoPbm> _transacaoPbmRepositoryRead;

        public SincronizacaoAppService(IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite,
            IRepositoryWrite<TransacaoPbm> transacaoPbmRepositoryWrite,
            IRepositoryRead<TransacaoPbm> transacaoPbmRepositoryRead)
        {
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;
            _transacaoPbmRepositoryWrite = transacaoPbmRepositoryWrite;
            _transacaoPbmRepositoryRead = transacaoPbmRepositoryRead;

            // Sets the logger factory that LoggerFactory.CreateLog in ReplaceOne relies on; this
            // runs again on each construction.
            LoggerFactory.SetCurrent(new TraceSourceLogFactory());
        }

        #region Sincronizar Old
        public Task ReplaceOne(string collectionName, string id, string data)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    ReplaceOneSync(collectionName, data);
                }
                catch (Exception err)
                {
                    // The error is only logged, so the returned task completes normally even when
                    // the record was not applied.
                    LoggerFactory.CreateLog()
                        .LogError(string.Format("Falha ao Sincronizar Collection: {0} Id: {1}", collectionName, id),
                            err);
                }
            });
        }

        private void ReplaceOneSync(string collectionName, string data)
        {
            // An unknown collection name throws. ReplaceOne logs it, and Sincronizar rethrows it
            // wrapped.
            switch (collectionName)
            {
                case "RegistrosPafEcf":
                    SincronizarRegistroPafEcf(BsonSerializer.Deserialize<RegistroPafEcf>(data));
                    break;
                case "TransacoesPbm":
                    SincronizarTransacaoPbm(BsonSerializer.Deserialize<TransacaoPbm>(data));
                    break;
                case "Movimentacoes":
                    SincronizarMovimentacao(BsonSerializer.Deserialize<Movimentacao>(data));
                    break;
                // LastTs is accepted and ignored, so it does not fall through to the exception.
                case "LastTs":

                    break;
                default:
                    throw new Exception($"Collection '{collectionName}' não implementada para sincronizar com o servidor.");
            }
        }

        private void SincronizarRegistroPafEcf(RegistroPafEcf registroPafEcf)
        {
            _registroPafEcfRepositoryWrite.Salvar(registroPafEcf);
        }

        private void SincronizarTransacaoPbm(TransacaoPbm transacaoPbm)
        {
            if (_transacaoPbmRepositoryRead.GetById(transacaoPbm.Id).IsNull())
            {
                _transacaoPbmRepositoryWrite.Update(transacaoPbm);    
            }
        }

        private void SincronizarMovimentacao(Movimentacao movimentacaoCliente)
        {
            // The stored movement with the client's Id decides whether this is a merge or an
            // insert.
            var movimentacaoBase = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, movimentacaoCliente.Id);

            if (movimentacaoBase.IsNotNull())
            {
                // The only change applied to a stored movement is a cancellation. The stored copy
                // must be Concluido and the client copy Cancelado, and any other pair leaves the
                // stored record unchanged.
                if (movimentacaoBase.Situacao is SituacoesMovimentacao.Concluido &&
                    movimentacaoCliente.Situacao is SituacoesMovimentacao.Cancelado)
                {
                    movimentacaoBase.Cancelar(movimentacaoCliente);
                    _movimentacaoRepositoryWrite.Update(movimentacaoBase);
                }
            }
            else
            {
                if (movimentacaoCliente.Situacao is SituacoesMovimentacao.Cancelado)
                {
                    // The cast selects the Cancelar overload that takes an Autorizacao, so the
                    // movement is cancelled without an authorization before it is added.
                    movimentacaoCliente.Cancelar((Autorizacao)null);
                }
                else
                {
                    // A new movement that is not cancelled gets its payments and receipts filled,
                    // with the flag set to true, and is made effective before insertion.
                    _movimentacaoRepositoryRead.PreencherPagamentosRecebimentos(true, movimentacaoCliente);
                    movimentacaoCliente.Efetivar(string.Empty);
                }


                // Either branch inserts the client's movement, cancelled or effective.
                _movimentacaoRepositoryWrite.Add(movimentacaoCliente);
            }
        }
        #endregion

        #region Sincronizar New
        public Task Sincronizar(string colecao, string id, string dados)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    ReplaceOneSync(colecao, dados);
                }
                catch (Exception error)
                {
                    // Unlike ReplaceOne, the failure is rethrown with the collection and id in the
                    // message, so a caller awaiting the task sees it.
                    throw new Exception($"Falha ao sincronizar coleção: {colecao} Id: {id}", error);
                }
            });
        }
        #endregion
    }
}
