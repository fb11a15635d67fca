/*
 * Edits the SAT service settings. These are the server address, device IP, brand, activation code,
 * start-minimized flag and start-with-Windows flag. ProjectedAsViewModel loads the fields from the
 * injected ConfiguracaoSat and from the task scheduler. Atualizar writes the start-with-Windows
 * choice back to the scheduler and returns a new ConfiguracaoSat built from the current fields.
 * TestarConexaoCommand sends a ConnectRequest to a client actor. The ConnectResponse comes back as
 * an event and is shown on the UI thread.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Akka.Actor;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Windows;
using MelriRa.Other.SatService.Infraestrutura;
using MelriRa.Other.SatService.Main;

namespace MelriRa.Other.SatService.Modulo.Sat.ViewModels.Paineis
{
    public class ConfiguracaoViewModel : ViewModelValidationBase, IViewModelBase
    {
        private readonly ConfiguracaoSat _configuracaoSat;
        private readonly IAgendadorDeTarefas _agendadorDeTarefas;
        public Lista<KeyValuePair<string, MarcaSat>> Marcas { get; protected set; } = new Lista<KeyValuePair<string, MarcaSat>>();

        public ConfiguracaoViewModel(
            IClientActorSystem clientActorSystem,
            IEventPublisher eventPublisher,
            ConfiguracaoSat configuracaoSat,
            IAgendadorDeTarefas agendadorDeTarefas)
        {
            _configuracaoSat = configuracaoSat;
            _agendadorDeTarefas = agendadorDeTarefas;
            // A new ConexaoClientActor is created on every click and is told to connect to the
            // current IpServidor.
            TestarConexaoCommand = new DelegateCommand(() => clientActorSystem.Criar<ConexaoClientActor>().Tell(new ConnectRequest { Ip = IpServidor }), PodeTestarConexao);

            // FromCurrentSynchronizationContext throws if no synchronization context exists. The
            // constructor must therefore run on the UI thread. The captured scheduler lets the
            // dialog open there even when the response arrives on an actor thread.
            var taskUi = TaskScheduler.FromCurrentSynchronizationContext();
            eventPublisher.GetEvent<ConnectResponse>(response =>
            {
                Task.Factory.StartNew(() => DialogoFactory.MostrarDialogoConfirma(response.Message), CancellationToken.None, TaskCreationOptions.None, taskUi);
            });
        }

        private bool PodeTestarConexao()
        {
            return !string.IsNullOrWhiteSpace(IpServidor) && IpServidor != "127.0.0.1";
        }

        public bool IniciarMinimizado
        {
            get { return GetProperty(() => IniciarMinimizado); }
            set { SetProperty(() => IniciarMinimizado, value); }
        }

        public bool IniciarComWindows
        {
            get { return GetProperty(() => IniciarComWindows); }
            set { SetProperty(() => IniciarComWindows, value); }
        }

        [CustomValidation(typeof(ConfiguracaoViewModel), nameof(ValidarValor), ErrorMessage = "O endereço 'IP ou nome do servidor' informado não é válido.")]
        public string IpServidor
        {
            get { return GetProperty(() => IpServidor); }
            set { SetProperty(() => IpServidor, value); }
        }

        public static ValidationResult ValidarValor(object value, ValidationContext context)
        {
            var texto = value as string ?? string.Empty;
            return texto != string.Empty && texto != "127.0.0.1" ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        public string Ip
        {
            get { return GetProperty(() => Ip); }
            set { SetProperty(() => Ip, value); }
        }

        /// <summary>
        /// Length must be 8 to 32 characters. A 7-character code fails, and so does a 33-character
        /// code.
        /// </summary>
        [StringLength(32, MinimumLength = 8, ErrorMessage = "O 'Código de ativação' deve ter entre 8 e 32 caracteres")]
        public string CodigoAtivacao
        {
            get { return GetProperty(() => CodigoAtivacao); }
            set { SetProperty(() => CodigoAtivacao, value); }
        }

        public void ProjectedAsViewModel()
        {
            // The scheduled-task name must match the one used in Atualizar. Otherwise the checkbox
            // would not reflect the real task.
            IniciarComWindows = _agendadorDeTarefas.Existe("S@T CF-e G6");
            // The brand pairs are added before Posicionar so that the saved Marca can be matched
            // against the filled list.
            Marcas.Adicionar(HelperEnum.ObterParDeValores<MarcaSat>());
            Marcas.Posicionar(a => a.Value == _configuracaoSat.Marca);

            IpServidor = _configuracaoSat.IpServidor;
            Ip = _configuracaoSat.Ip;
            CodigoAtivacao = _configuracaoSat.CodigoAtivacao;
            IniciarMinimizado = _configuracaoSat.IniciarMinimizado;
        }

        public void ProjectedAsListaViewModel()
        {
        }

        public ConfiguracaoSat Atualizar()
        {
            // The scheduler is changed immediately, before the returned configuration is saved by
            // the caller.
            if (IniciarComWindows)
            {
                _agendadorDeTarefas.Adicionar("S@T CF-e G6", "SatG6.exe", ConstantesDeNomes.DiretorioServidorSat);
            }
            else
            {
                _agendadorDeTarefas.Remover("S@T CF-e G6");
            }
            // Builds a new configuration from the fields rather than changing the injected
            // _configuracaoSat. The brand comes from the selected list item.
            return ConfiguracaoSat.Criar()
                .ComIpServidor(IpServidor)
                .ComMarca(Marcas.ItemSelecionado.Value)
                .ComIp(Ip)
                .ComIniciarMinimizado(IniciarMinimizado)
                .ComCodigoAtivacao(CodigoAtivacao);
        }

        public ICommand TestarConexaoCommand { get; set; }
    }

}
