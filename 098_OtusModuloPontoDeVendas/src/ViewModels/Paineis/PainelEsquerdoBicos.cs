/*
 * Keeps a list of bico statuses in step with events from the event publisher and runs the selected
 * bico's command. The constructor subscribes to the connection response, adding or updating bicos
 * on the main thread. Load subscribes to status updates and UnLoad disposes that subscription, so
 * UnLoad needs Load to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelEsquerdoBicos : PainelBase<PainelEsquerdoBicos>, IPainelEsquerdo
    {
        private readonly IEventPublisher _eventPublisher;
        private IDisposable _statusBicosDisposable;
        public Lista<BicoStatusViewModel> Lista { get; set; } = new Lista<BicoStatusViewModel>();

        public PainelEsquerdoBicos()
        {
        }

        public PainelEsquerdoBicos(IEventPublisher eventPublisher, Seletor<IPainel> seletorEsquerdo) : base(seletorEsquerdo)
        {
            eventPublisher.GetEvent<ConnectPontoDeVendaPostoServiceResponse>(obj =>
                ThreadPrincipal.Executar(() => AdicionarBicos(obj)));
            _eventPublisher = eventPublisher;
            // The command runs only when a bico is selected and that bico reports it can execute.
            ReturnCommand = new DelegateCommand(TratarBico, PodeTratarBico);
        }

        private bool PodeTratarBico()
        {
            return Lista.PossuiItemSelecionado && Lista.ItemSelecionado.PodeExecutarComando();
        }

        private void TratarBico()
        {
            Lista.ItemSelecionado.ExecutarComando();
        }

        private void AdicionarBicos(ConnectPontoDeVendaPostoServiceResponse obj)
        {
            // Remembers the selected bico number so the selection survives the refresh. Zero
            // stands for "none", which assumes real numbers are positive.
            var bicoSelecionado = Lista.PossuiItemSelecionado ? Lista.ItemSelecionado.NumeroBico : 0;
            // Ordered by number so new bicos are added in ascending order; existing ones are
            // updated in place rather than replaced.
            foreach (var bicoStatus in obj.BicosStatus.OrderBy(x => x.BicoNoSoftware))
            {
                var bico = Lista.Itens.FirstOrDefault(x => x.NumeroBico == bicoStatus.BicoNoSoftware);
                if (bico.IsNull())
                {
                    Lista.Adicionar(new BicoStatusViewModel(bicoStatus, _eventPublisher));
                    continue;
                }
                bico.Atualizar(bicoStatus);
            }
            // Restores the previous selection, or selects the first bico when none was selected.
            if (bicoSelecionado > 0)
            {
                Lista.Posicionar(x => x.NumeroBico == bicoSelecionado);
                return;
            }
            Lista.PosicionarNoPrimeiro();
        }

        public override void Load()
        {
            _statusBicosDisposable= _eventPublisher.GetEvent<StatusBicosResponse>(AtualizarListaBicos);
        }

        /// <summary>
        /// Only updates bicos already in the list, matched by number; new bicos arrive only through
        /// the connection response.
        /// </summary>
        private void AtualizarListaBicos(StatusBicosResponse obj)
        {
            foreach (var bico in obj.Bicos)
            {
                Lista.Itens.FirstOrDefault(x => x.NumeroBico == bico.BicoNoSoftware)
                    .Atualizar(bico);
            }
        }

        public override void UnLoad()
        {
            // Set only in Load, so UnLoad must follow a Load.
            _statusBicosDisposable.Dispose();
        }

        public void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento)
        {
            
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }

        public string Titulo => "Status dos bicos";
        public IReadOnlyCollection<string> Atalhos => new List<string>();
        public IEnumerable<ItemMenuAtalho> MenuRibbon { get; protected set; }
        public System.Windows.Input.ICommand ReturnCommand { get; set; }
    }
}
