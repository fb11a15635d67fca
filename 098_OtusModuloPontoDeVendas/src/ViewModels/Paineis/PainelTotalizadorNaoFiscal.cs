/*
 * Lists the non-fiscal totalizers already registered on the ECF and registers any that are missing
 * from a fixed catalog. Load waits for the ECF, shows the registered totalizers whose description
 * is not blank and works out which catalog entries are still pending. F2 is enabled only while
 * entries are pending. It registers them on a background task, then hides the loader, reports any
 * fault and navigates back on the UI thread.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelTotalizadorNaoFiscal : PainelInteracao<PainelTotalizadorNaoFiscal>
    {
        private readonly IEcfService _ecfService;

        /// <summary>
        /// Empty until Load runs, so CanF2Method returns false before the first load.
        /// </summary>
        private IEnumerable<TotalizadorNaoFiscal> _totalizadoresNaoFiscaisACadastrar =
            new List<TotalizadorNaoFiscal>();

        /// <summary>
        /// Fixed catalog of totalizers the ECF should have; it holds one entry.
        /// </summary>
        private readonly IEnumerable<TotalizadorNaoFiscal> _totalizadoresNaoFiscais =
            new List<TotalizadorNaoFiscal>
            {
                TotalizadorNaoFiscal.Criar().ComDescricao("Recebimentos")
            };

        public PainelTotalizadorNaoFiscal()
        {
        }

        public PainelTotalizadorNaoFiscal(IEcfService ecfService, Seletor<IPainel> seletor) : base(seletor)
        {
            _ecfService = ecfService;
        }

        public override string Titulo => "Visualizar/Cadastrar totalizadores não fiscais";

        public override string DescricaoDoBotao => "Incluir";

        /// <summary>
        /// The loop runs on a worker task. The continuation uses the captured synchronization
        /// context, so the loader and the navigation are handled on the UI thread.
        /// </summary>
        protected override async void F2Method()
        {
            LoaderProcessoService.MostrarLoader("Cadastrando totalizadores não fiscais...");
            await Task.Factory.StartNew(() =>
            {
                // An exception ends the loop and faults the task; totalizers registered before it
                // stay registered.
                foreach (var totalizadorNaoFiscal in _totalizadoresNaoFiscaisACadastrar)
                {
                    _ecfService.CadastrarTotalizadorNaoFiscal(totalizadorNaoFiscal.Descricao);
                }
            }).ContinueWith((task) =>
            {
                LoaderProcessoService.EsconderLoader();
                if (task.IsFaulted)
                    HelperException.ShowLastException(task.Exception);
                // Goes back whether or not registration failed.
                Seletor.Voltar();
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        protected override bool CanF2Method()
        {
            return base.CanF2Method() && _totalizadoresNaoFiscaisACadastrar.Any();
        }

        public override void Load()
        {
            Campos.Clear();

            // Blocks until the ECF is loaded, so the totalizers read below are available.
            _ecfService.AguardarEcfCarregado();

            var lista = new Lista<TotalizadorNaoFiscal>();
            var totalizadoresCadastrados =
                _ecfService.TotalizadoresNaoFiscais.Where(x => !string.IsNullOrWhiteSpace(x.Descricao));
            lista.Adicionar(totalizadoresCadastrados);

            Campos.Insert(0,
                ItemInteracaoBase<ItemInteracaoListaTotalizadorNaoFiscal, Lista<TotalizadorNaoFiscal>>.Criar()
                    .ComDescricao("Totalizadores não fiscais cadastrados no ECF")
                    .ComValor(lista)
                    .Build());

            // This is a deferred query, evaluated again in CanF2Method and F2Method against the
            // ECF's current totalizers. Matching ignores case: if the ECF has "RECEBIMENTOS",
            // "Recebimentos" is skipped and nothing is pending.
            _totalizadoresNaoFiscaisACadastrar = _totalizadoresNaoFiscais.Where(x =>
                totalizadoresCadastrados.All(y =>
                    !string.Equals(y.Descricao, x.Descricao, System.StringComparison.CurrentCultureIgnoreCase)));
        }

        /// <summary>
        /// Clears the fields; the next Load rebuilds them.
        /// </summary>
        public override void UnLoad()
        {
            Campos.Clear();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }
    }
}
