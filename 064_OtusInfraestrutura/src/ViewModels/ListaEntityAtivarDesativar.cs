/*
 * Selection list whose commands activate or deactivate an entity through a service channel and
 * then rerun the search. This way the list reflects the new state. Both active and inactive search
 * options are registered. Service errors are shown in a dialog instead of propagating, and in that
 * case the search is not rerun.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaEntityAtivarDesativar<TDto, TViewModel, TService, TModulo> : ListaSelecaoBase<TDto, TViewModel, TModulo>
        where TDto : class
        where TViewModel : class, IViewModelPrincipal, new()
        where TService : IEntityAtivarDesativarService<TDto>
    {
        protected readonly IWService Service;

        protected ListaEntityAtivarDesativar(ISessao sessao, IWService service, IEntityAtivos<TDto, TService> ativos, IEntityInativos<TDto, TService> inativos) : base(sessao)
        {
            Service = service;
            Pesquisa.AdicionarOpcao(ativos as OpcaoBase);
            Pesquisa.AdicionarOpcao(inativos as OpcaoBase);

            DesativarCommand = new DelegateCommand<object>(Desativar);
            AtivarCommand = new DelegateCommand<object>(Ativar);
        }

        /// <summary>
        /// async void returns nothing a caller could await, so every failure must be caught here.
        /// </summary>
        public virtual async void Ativar(object obj)
        {
            try
            {
                // The command parameter is expected to be the DTO; any other object sends null to
                // the service.
                var dto = obj as TDto;
                await Service.Canal<TService, Task<TDto>>(service => service.AtivarDtoAsync(dto));

                // Runs only after the service call completes without throwing.
                Pesquisar();
            }
            catch (Exception e)
            {
                e.Message.MostrarDialogoConfirma(false);
            }
        }

        public virtual async void Desativar(object obj)
        {
            try
            {
                var dto = obj as TDto;
                await Service.Canal<TService, Task<TDto>>(service => service.DesativarDtoAsync(dto));
                Pesquisar();
            }
            catch (Exception e)
            {
                e.Message.MostrarDialogoConfirma(false);
            }
        }

        private void Pesquisar()
        {
            // Runs the search context's own command with argument 1, the same path as a
            // user-triggered search.
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
        }

        public ICommand<object> DesativarCommand { get; set; }
        public ICommand<object> AtivarCommand { get; set; }
    }
}
