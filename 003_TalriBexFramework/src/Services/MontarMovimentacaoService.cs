/*
 * Converts source movement records into domain Movimentacao objects and saves them in batches by
 * id range. The public entry point first loads the shared lookup data, then reads the highest
 * movement id. It then runs two batch passes, saving those without references before those with
 * references, and finally updates stock. Each pass fetches a window of ids and hands it to a
 * background task that projects and saves it, keeping at most four such tasks in flight.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.DomainUtil.Repositories.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using TalriBex.Framework.Projections.Movimentacoes;

namespace TalriBex.Framework.Services
{
    public class MontarMovimentacaoService : IMontarMovimentacaoService
    {
        private readonly IMovimentacaoAppService _movimentacaoAppService;
        private readonly IProdutoServicoEmpresaConversorRepositoryWrite _produtoServicoEmpresaConversorRepositoryWrite;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IRepositoryRead<Objeto> _objetoRepositoryRead;

        public MontarMovimentacaoService(IMovimentacaoAppService movimentacaoAppService,
            IProdutoServicoEmpresaConversorRepositoryWrite produtoServicoEmpresaConversorRepositoryWrite,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IRepositoryRead<Objeto> objetoRepositoryRead,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite)
        {
            _movimentacaoAppService = movimentacaoAppService;
            _produtoServicoEmpresaConversorRepositoryWrite = produtoServicoEmpresaConversorRepositoryWrite;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _objetoRepositoryRead = objetoRepositoryRead;
        }

        /// <summary>
        /// Fills the static holders InformacaoPadrao and InformacaoSalva through their fluent
        /// chains, passing the flag on to the reload of payments and receipts; it runs before any
        /// batch is fetched.
        /// </summary>
        private void InicializarDados(bool usarIdMovimentacao)
        {
            InformacaoPadrao.Init()
                .SetarRepository(_operacaoFiscalRepositoryRead, _objetoRepositoryRead)
                .CarregarOperacoesFiscais()
                .CarregarObjetos()
                .CarregarUfs();

            InformacaoSalva.Init()
                .RecarregarProdutoServicoEmpresa()
                .RecarregarPagamentosRecebimentos(usarIdMovimentacao);
        }

        private Movimentacao RetornaObjetoMovimentacao(MovimentacaoConversao movimentacaoConversao) =>
            MovimentacaoProjection.RetornaObjetoMovimentacao(movimentacaoConversao);

        public async Task MontarSalvarListaMovimentacoes(bool usarIdMovimentacao)
        {
            InicializarDados(usarIdMovimentacao);

            // This highest id bounds both passes; when it is 0, both passes return at once and
            // only the stock update runs.
            var maxIdMovimentacao = await _movimentacaoAppService.ObterMaiorIdMovimentacaoDaBase();

            // Each pass waits for all of its tasks before returning, so every movement without
            // references is saved before the pass with references starts.
            await MontarSalvarListaMovimentacoesSemReferencias(maxIdMovimentacao);
            await MontarSalvarListaMovimentacoesComReferencias(maxIdMovimentacao);

            await AtualizarEstoques();
        }

        /// <summary>
        /// Until four tasks are queued, this returns at once; at four it waits on each and empties
        /// the list, so no fifth batch starts before those finish. With finalizar set, it waits for
        /// whatever remains. Wait rethrows a task's failure.
        /// </summary>
        private void AguardarTerminoTasks(ICollection<Task> tasksParaProcessar, bool finalizar = false)
        {
            if (!finalizar && tasksParaProcessar.Count != 4) return;

            foreach (var task in tasksParaProcessar)
                task.Wait();

            tasksParaProcessar.Clear();
        }

        private async Task MontarSalvarListaMovimentacoesSemReferencias(int maxIdMovimentacao)
        {
            if (maxIdMovimentacao == 0)
                return;

            // Example with maxIdMovimentacao 1200: the fetches are 1..500, then 501..1001, then
            // 1002..1502 clamped to 1200; next idInicial is 1201, which exceeds idFinal 1200, so
            // the loop ends.
            var qtdRegistros = 500;
            var idInicial = 1;

            var idFinal = qtdRegistros;

            var maxIdProcessadoOuFaltante = 0;

            var tasksParaProcessar = new List<Task>();
            
            while (maxIdProcessadoOuFaltante <= maxIdMovimentacao && idInicial <= idFinal)
            {
                var movimentacoes = await _movimentacaoAppService.ObterListaDeMovimentacoesSemReferencias(idInicial, idFinal);

                idInicial = idFinal + 1;
                idFinal = idInicial + qtdRegistros;
                idFinal = idFinal <= maxIdMovimentacao ? idFinal : maxIdMovimentacao;

                // An empty range falls back to the clamped window end, which never exceeds the
                // maximum, so only a returned id above maxIdMovimentacao ends the loop through
                // this value.
                maxIdProcessadoOuFaltante = movimentacoes.Any() ? movimentacoes.Max(m => m.Id) : idFinal;

                // Called before adding, so the current fetch overlaps with up to four running
                // tasks.
                AguardarTerminoTasks(tasksParaProcessar);

                // Each iteration declares its own movimentacoes, so this closure works on exactly
                // this batch while the loop fetches the next.
                var task = Task.Factory.StartNew(() =>
                {
                    var movimentacoesMontadasDomain = MontarListaMovimentacoes(movimentacoes);

                    SalvarListaMovimentacoes(movimentacoesMontadasDomain);
                }).ContinueWith(t =>
                {
                    // Rethrowing fails the continuation, which is the task kept in the list, so
                    // the later Wait raises the error.
                    if (t.Exception != null)
                        throw new Exception(t.Exception.Message, t.Exception.InnerException);
                });

                tasksParaProcessar.Add(task);
            }

            AguardarTerminoTasks(tasksParaProcessar, true);
        }

        private async Task MontarSalvarListaMovimentacoesComReferencias(int maxIdMovimentacao)
        {
            if (maxIdMovimentacao == 0)
                return;

            // Same windowing as the first pass, but with 2500 ids per window: for a maximum of
            // 6000 the fetches are 1..2500, 2501..5001 and 5002..6000.
            var qtdRegistros = 2500;
            var idInicial = 1;

            var idFinal = qtdRegistros;

            var maxIdProcessadoOuFaltante = 0;
            var tasksParaProcessar = new List<Task>();

            while (maxIdProcessadoOuFaltante <= maxIdMovimentacao && idInicial <= idFinal)
            {
                var movimentacoes = await _movimentacaoAppService.ObterListaDeMovimentacoesComReferencias(idInicial, idFinal);

                idInicial = idFinal + 1;
                idFinal = idInicial + qtdRegistros;
                idFinal = idFinal <= maxIdMovimentacao ? idFinal : maxIdMovimentacao;
                
                maxIdProcessadoOuFaltante = movimentacoes.Any() ? movimentacoes.Max(m => m.Id) : idFinal;

                AguardarTerminoTasks(tasksParaProcessar);

                var task = Task.Factory.StartNew(() =>
                {
                    var movimentacoesMontadasDomain = MontarListaMovimentacoes(movimentacoes);

                    SalvarListaMovimentacoes(movimentacoesMontadasDomain);
                }).ContinueWith(t =>
                {
                    if (t.Exception != null)
                        throw new Exception(t.Exception.Message, t.Exception.InnerException);
                });

                tasksParaProcessar.Add(task);
            }

            AguardarTerminoTasks(tasksParaProcessar, true);
        }

        /// <summary>
        /// Drops records whose projection is null and pairs each remaining result with its source
        /// Id; ToList runs the projection once, inside the calling task.
        /// </summary>
        private IEnumerable<Persistent<Movimentacao>> MontarListaMovimentacoes(IEnumerable<MovimentacaoConversao> movimentacoes) =>
            movimentacoes.Select(movimentacaoConversao => new {movimentacaoConversao, movimentacaoProjetada = RetornaObjetoMovimentacao(movimentacaoConversao)})
                .Where(b => b.movimentacaoProjetada.IsNotNull()).Select(b => new Persistent<Movimentacao>(b.movimentacaoConversao.Id, b.movimentacaoProjetada)).ToList();

        /// <summary>
        /// Adds each movement individually; up to four tasks call this at once on the same
        /// repository.
        /// </summary>
        private void SalvarListaMovimentacoes(IEnumerable<Persistent<Movimentacao>> movimentacoes)
        {
            if (!movimentacoes.Any())
                return;

            foreach (var persistent in movimentacoes.Select(g => g.Obj))
                _movimentacaoRepositoryWrite.Add(persistent);
        }

        private async Task AtualizarEstoques() => await _produtoServicoEmpresaConversorRepositoryWrite.AtualizarEstoquesAsync();
    }
}
