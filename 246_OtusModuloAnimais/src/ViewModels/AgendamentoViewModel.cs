/*
 * View model for an AnimalDto that loads the animal's AgendamentoDto records from
 * IAnimalModuleService into Itens and exposes command parameters that open the add, update and
 * recurrence views. Each parameter carries a callback that calls ObterAgendamentos with the animal
 * id when the opened view returns, so the list is reloaded after any change made there.
 * ProjectedAsViewModel has to run after the Dto constructor: it subscribes to selection changes so
 * bindings re-read the selection-dependent parameters, then does the first load. The WhatsApp
 * command is enabled only while the selected appointment has a phone number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraPrinting.Native;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels
{
    public class AgendamentoViewModel : ViewModelDtoBase<AnimalDto>
    {
        /// <summary>
        /// Subscription handle assigned in ProjectedAsViewModel and released in Dispose.
        /// </summary>
        private IDisposable _disposable;
    
        public AgendamentoViewModel()
        {
        }

        /// <summary>
        /// Itens and the WhatsApp command are created only in this constructor; the parameterless
        /// one leaves both unset.
        /// </summary>
        public AgendamentoViewModel(AnimalDto dto) : base(dto)
        {
            Itens = new Lista<AgendamentoDto>();
            CompartilharWhatsAppCommand = new AsyncCommand(IniciarConversaWhatsApp, PodeIniciarConversaWhatsApp);
        }

        public Lista<AgendamentoDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public ISelecaoCommandParameter AgendamentoAtualizarParameter
        {
            get
            {
                // A new parameter is built on every get, so it captures the Itens.ItemSelecionado
                // of that moment, and PodeEditarAgendamento is evaluated once, at build time.
                var parametro = new SelecaoCommandParameter<AgendamentoDto>("AgendamentoFichaAtualizarView", agendamento =>
                {
                    ObterAgendamentos(Dto.Id);
                }, PodeEditarAgendamento);
                parametro.AdicionarParametro("AgendamentoDto", Itens.ItemSelecionado);
                return parametro;
            }
        }
        
        public ISelecaoCommandParameter AgendamentoAdicionarCommandParameter
        {
            get
            {
                var parametro = new SelecaoCommandParameter<AgendamentoDto>("AgendamentoFichaAdicionarView", agendamento =>
                {
                    ObterAgendamentos(Dto.Id);
                }, PodeAdicionarAgendamento);
                // The add view receives the animal and its Proprietario instead of a selected
                // item, so this parameter does not depend on the selection.
                parametro.AdicionarParametro("AnimalDto", Dto);
                parametro.AdicionarParametro("PessoaDto", Dto.Proprietario);
                return parametro;
            }
        }
        
        public ISelecaoCommandParameter AgendamentoRecorrenciaParameter
        {
            get
            {
                // Depends on the selection twice: the selected item is passed as "Dto", and
                // PodeGerarRecorrencia is false without a selection.
                var parametro = new SelecaoCommandParameter<AgendamentoDto>("RecorrenciaFichaView", agendamento =>
                {
                    ObterAgendamentos(Dto.Id);
                }, PodeGerarRecorrencia);
                parametro.AdicionarParametro("Dto", Itens.ItemSelecionado);
                return parametro;
            }
        }

        public override void ProjectedAsViewModel()
        {
            // Raising PropertyChanged makes bindings fetch the getter again and receive a fresh
            // parameter holding the new selection.
            _disposable = Itens.WhenAlterouItemSelecionado.Subscribe(x =>
            {
                RaisePropertyChanged(() => AgendamentoAtualizarParameter);
            });
            
            _disposable = Itens.WhenAlterouItemSelecionado.Subscribe(x =>
            {
                RaisePropertyChanged(() => AgendamentoRecorrenciaParameter);
            });
           
            ObterAgendamentos(Dto.Id);
        }

        public void ObterAgendamentos(string id)
        {
            if (id.IsEmpty())
            {
                return;
            }
            // The DateTime.MinValue to DateTime.MaxValue range asks for every appointment of the
            // animal; .Result blocks the calling thread until the service task finishes.
            var agendamentosDtos = DadosSistema.GetService().Canal<IAnimalModuleService, Task<IEnumerable<AgendamentoDto>>>(service => service.PesquisarAgendamentoPorAnimal(DateTime.MinValue, DateTime.MaxValue, id)).Result;
            foreach (var agendamentoDto in agendamentosDtos)
            {
                // Fills the display texts by matching each Label against Rotulo.Itens codes and
                // each Status against Situacao.Itens codes.
                agendamentoDto.DescricaoMotivo = Rotulo.Itens.FirstOrDefault(x => x.Codigo.Equals(agendamentoDto.Label)).Descricao;
                agendamentoDto.DescricaoStatus = Situacao.Itens.FirstOrDefault(x => x.Codigo.Equals(agendamentoDto.Status)).Descricao;
            }
            SetarAgendamentos(agendamentosDtos);
            
        }
        
        public bool PodeEditarAgendamento => DadosSistema.VerificarPermissao<Agendamento, Atualizar>();
        public bool PodeAdicionarAgendamento => DadosSistema.VerificarPermissao<Agendamento, Adicionar>();
        /// <summary>
        /// Itens?. keeps this false when Itens was never created, as with the parameterless
        /// constructor.
        /// </summary>
        public bool PodeGerarRecorrencia => Itens?.ItemSelecionado != null && PodeAdicionarAgendamento;
      
        public void SetarAgendamentos(IEnumerable<AgendamentoDto> agendamentosDto)
        {
            // Clear, refill and move to the first item all run inside ThreadPrincipal.Executar, so
            // the list is replaced as one step on that thread.
            ThreadPrincipal.Executar(() =>
            {
                Itens.Limpar();
                Itens.Adicionar(agendamentosDto);
                Itens.PosicionarNoPrimeiro();
            });
        }
        
        private bool PodeIniciarConversaWhatsApp()
        {
            return !string.IsNullOrEmpty(Itens?.ItemSelecionado?.Telefone);
        }
        
        private async Task IniciarConversaWhatsApp()
        {
             // Builds the request from the proxy, the selected phone and the configured message; a
             // fault from IniciarConversa is shown through HelperException in the continuation, so
             // the awaited continuation itself completes without throwing to the command.
             await WhatsAppService.Criar()
                                  .ComProxy(DadosSistema.ObterProxy())
                                  .ComTelefone(Itens?.ItemSelecionado?.Telefone)
                                  .ComMensagemWhatsApp(DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor)
                                  .IniciarConversa()
                                  .ContinueWith(task =>
                                  {
                                      if (task.IsFaulted)
                                      {
                                          HelperException.ShowLastException(task.Exception);
                                      }
                                  });
        }

        public override void Dispose()
        {
            // Requires ProjectedAsViewModel to have run, since _disposable is assigned only there.
            _disposable.Dispose();
            _disposable = null;
            base.Dispose();
        }

        public ICommand EnviarEmailCommand { get; set; }
        public ICommand CompartilharWhatsAppCommand { get; set; }
    }
}
