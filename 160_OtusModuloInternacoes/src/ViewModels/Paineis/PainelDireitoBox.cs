/*
 * View model for a right-hand panel that changes the box of an InternacaoDto. Preencher fills a
 * box list from the admission and preselects its current box. F7, after a Yes, assigns the
 * selected box and saves through the service channel. It then leaves the panel and passes the
 * returned admission to the left-hand PainelEsquerdoInternacao, while closing passes the local
 * Internacao instead.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.Boxes;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using System.Windows.Input;

namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
    public class PainelDireitoBox : UpdateViewBindableBase, IPainel
    {
        #region Atributos
        /// <summary>
        /// Used only by Gravar, to reach IInternacaoModuleService.
        /// </summary>
        private readonly IWService _service;
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;

        #endregion
        #region Construtor
        public PainelDireitoBox(IWService service, Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo)
        {
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            Titulo = "Alteração de box";
            // No can-execute check, so F7 is enabled even when no box is selected.
            F7Command = new AsyncCommand(Gravar);
            FecharCommand = new DelegateCommand(FecharMethod);
        }

        #endregion
        #region Metodos
        private async Task Gravar()
        {
            try
            {
                // Any answer but Yes leaves the panel with Internacao unchanged and the left panel
                // not refreshed.
                if (DialogoFactory.MostrarDialogoSimNao("Confirma a alteração do box?") != MessageBoxResult.Yes)
                {
                    _seletorDireito.Voltar();
                    return;
                }
                // Writes the selection into the held admission before the call, so if saving fails
                // the local copy already carries the new box, and FecharMethod passes it on.
                Internacao.Box = Boxes.ItemSelecionado;
                // The returned InternacaoDto, not the edited local one, is what the left panel
                // receives.
                InternacaoDto internacao = await _service.Canal<IInternacaoModuleService, Task<InternacaoDto>>((service) => service.AtualizarAsync(Internacao));
                _seletorDireito.Voltar();
                _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(internacao);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "");
            }
        }

        public void FecharMethod()
        {
            _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(Internacao);
            _seletorDireito.Voltar();
        }

        #endregion
        #region InterfacePainel
        /// <summary>
        /// Ao carregar o painel
        /// </summary>
        public void Preencher(InternacaoDto internacaoDto)
        {
            Internacao = internacaoDto;
            Boxes = new Lista<BoxDto>();
            Boxes.Adicionar(internacaoDto.Boxes);
            // Preselects the admission's current box by Id; internacaoDto.Box must not be null
            // here.
            Boxes.Posicionar(x => x.Id.Equals(internacaoDto.Box.Id));
        }
        #endregion

        #region Propriedades

        public InternacaoDto Internacao
        {
            get { return GetProperty(() => Internacao); }
            set { SetProperty(() => Internacao, value); }
        }

        public Lista<BoxDto> Boxes
        {
            get { return GetProperty(() => Boxes); }
            set { SetProperty(() => Boxes, value); }
        }

        public SelecaoCommandParameter<BoxDto> BoxCommandParameter
        {
            // Built anew on each read; each box chosen in BoxListaView is added to Boxes.
            get { return new SelecaoCommandParameter<BoxDto>("BoxListaView", boxDto => Boxes.Adicionar(boxDto), true); }
        }


        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }
        #endregion

        #region InterfacePainel
        public void Load() { }

        public void UnLoad() { }

        /// <summary>
        /// Always true, so this panel never blocks going back.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }
        public ICommand F7Command { get; set; }
        public ICommand FecharCommand { get; set; }

        #endregion
    }

}
