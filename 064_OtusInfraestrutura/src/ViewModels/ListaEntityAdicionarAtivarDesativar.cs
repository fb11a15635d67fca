/*
 * Base for lists that can add entries and move entities between active and inactive. The
 * constructor registers search options for active and for inactive entities and wires two
 * commands. Each command sends the chosen item to the remote service through a channel, then
 * re-runs the current search so the list shows the new state. Any error is shown in a dialog.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaEntityAdicionarAtivarDesativar<TDto, TViewModel, TService, TModulo> : ListaAdicionar<TDto, TViewModel, TModulo>
        where TDto : class
        where TViewModel : class, IViewModelPrincipal, new()
        where TService : IEntityAdicionarAtivarDesativarService<TDto>
    {
        /// <summary>
        /// Channel provider for calls to TService; it is set once in the constructor and used by
        /// both Ativar and Desativar.
        /// </summary>
        private readonly IWService _service;

        protected ListaEntityAdicionarAtivarDesativar(IWService service, ISessao sessao, string viewAdicionarFicha,
            IEntityAtivos<TDto, TService> ativos, IEntityInativos<TDto, TService> inativos)
            : base(sessao, viewAdicionarFicha)
        {
            _service = service;
            Pesquisa.AdicionarOpcao(ativos as OpcaoBase);
            Pesquisa.AdicionarOpcao(inativos as OpcaoBase);
            // Both commands take the row object as their parameter; a value that is not a TDto
            // reaches the service as null.
            DesativarCommand = new DelegateCommand<object>(Desativar);
            AtivarCommand = new DelegateCommand<object>(Ativar);
        }

        /// <summary>
        /// It is async void so it can serve as a command handler. Nothing can await it, so failures
        /// from the service call or the follow-up search are caught here and shown to the user.
        /// </summary>
        private async void Ativar(object obj)
        {
            try
            {
                var dto = obj as TDto;
                await _service.Canal<TService, System.Threading.Tasks.Task<TDto>>(atc => atc.AtivarAsync(dto)); // ativa ou desativa o dto
                Pesquisar(); // repesquisa o resultado
            }
            catch (Exception err)
            {
                DialogoFactory.MostrarDialogoConfirma(err.Message, false);
            }
        }

        private async void Desativar(object obj)
        {
            try
            {
                var dto = obj as TDto;
                await _service.Canal<TService, System.Threading.Tasks.Task<TDto>>(atc => atc.DesativarAsync(dto)); // ativa ou desativa o dto
                Pesquisar(); // repesquisa o resultado
            }
            catch (Exception err)
            {
                DialogoFactory.MostrarDialogoConfirma(err.Message, false);
            }
        }

        /// <summary>
        /// Executes the search context's own search command, so the refresh follows the same path
        /// as a search the user starts.
        /// </summary>
        private void Pesquisar()
        {
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
        }

        public ICommand<object> DesativarCommand { get; set; }

        public ICommand<object> AtivarCommand { get; set; }
    }
}
