/*
 * Sends movements, PAF-ECF records and PBM transactions from a date window to a remote sync
 * service, one call per record with the record serialized as JSON. The caller sets DataInicial and
 * DataFinal and then awaits Processar. The calls run concurrently, and each one records its
 * outcome in shared concurrent queues: an error message when it fails, or one entry in Registros
 * when it succeeds. After Processar returns, Erros and Registros hold the results of that run.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pbms;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MongoDB.Bson;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public class SincronizacaoService
    {
        public System.DateTime DataInicial;
        public System.DateTime DataFinal;
        private readonly IRepositoryRead<Movimentacao> _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<RegistroPafEcf> _registroPafEcfRepositoryRead;
        private readonly IRepositoryRead<TransacaoPbm> _transacaoPbmRepositoryRead;
        private readonly IWService _service;
        /// <summary>
        /// These queues are created again by each Processar, and Sincronizar writes to them, so
        /// Sincronizar depends on Processar having created them.
        /// </summary>
        public ConcurrentQueue<string> Erros;
        /// <summary>
        /// One entry is added for each record that synced successfully, so Count gives the success
        /// total.
        /// </summary>
        public ConcurrentQueue<int> Registros;

        public SincronizacaoService(IRepositoryRead<Movimentacao> movimentacaoRepositoryRead,
            IRepositoryRead<RegistroPafEcf> registroPafEcfRepositoryRead,
            IRepositoryRead<TransacaoPbm> transacaoPbmRepositoryRead, IWService service)
        {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            _transacaoPbmRepositoryRead = transacaoPbmRepositoryRead;
            _service = service;
        }

        public async Task Processar()
        {
            Erros = new ConcurrentQueue<string>();
            Registros = new ConcurrentQueue<int>();
            var tasks = new ConcurrentQueue<Task>();
            // Movements are filtered by whole days, from the start of DataInicial to the end of
            // DataFinal, while the other two collections get the raw values. Each callback only
            // queues the call without awaiting it, so calls run while reading goes on.
            await _movimentacaoRepositoryRead.ForEachAsync(
                MovimentacaoSpecification.PorDataHoraEmissao(DataInicial.Date, DataFinal.ToFinalDia()),
                movimentacao =>
                {
                    tasks.Enqueue(
                        Sincronizar("Movimentacoes", movimentacao.Id.ToString(), movimentacao.ToJson(),
                            movimentacao.Numero));
                });
            await _registroPafEcfRepositoryRead.ForEachAsync(
                RegistroPafEcfSpecifications.PorDataInclusao(DataInicial, DataFinal),
                registroPafEcf =>
                {
                    tasks.Enqueue(Sincronizar("RegistrosPafEcf", registroPafEcf.Id.ToString(), registroPafEcf.ToJson()));
                });
            await _transacaoPbmRepositoryRead.ForEachAsync(
                TransacaoPbmSpecification.PorDataInclusao(DataInicial, DataFinal), transacaoPbm =>
                {
                    tasks.Enqueue(Sincronizar("TransacoesPbm", transacaoPbm.Id.ToString(), transacaoPbm.ToJson()));
                });
            // Blocks until every queued call ends. Remote failures are caught by the continuation
            // in Sincronizar, so they land in Erros instead of making this wait throw.
            Task.WaitAll(tasks.ToArray());
        }

        public async Task Sincronizar(string colecao, string id, string dados, long numero = 0)
        {
            await _service.Canal<ISincronizacaoModuleService, Task>(s => s.Sincronizar(colecao, id, dados))
                .ContinueWith(task =>
                {
                    // A movement with a positive number is reported by that number; for example,
                    // 42 gives "Número: 42 Erro: …". Any other record is reported by collection
                    // and id.
                    if (task.IsFaulted)
                    {
                        Erros.Enqueue(numero > 0
                            ? $"Número: {numero} Erro: {task.Exception.GetLastException().Message}"
                            : $"{colecao}-Id:{id} Erro: {task.Exception.GetLastException().Message}");
                        return;
                    }

                    Registros.Enqueue(1);
                });
        }
    }
}
