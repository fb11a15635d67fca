/*
 * Provides list view models that get DTOs through a service channel and navigate to add or edit
 * forms. ListaReferenciaBase stores the IWService, registers the search options and implements
 * adding. ListaReferencia adds editing on top of it, while ListaReferenciaAtualizar offers editing
 * alone on top of ListaManutencaoBase. In each flow the service returns a DTO, which is wrapped in
 * a new TViewModel created by reflection and passed under that view model's type name as a
 * navigation parameter; a true navigation result switches the item list state.
 * ListaReferenciaHybrid limits editing to editable items, and ListaResultado builds its own item
 * list with an unpaged search.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;


namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaReferencia<TDto, TViewModel, TService, TModulo> : ListaReferenciaBase<TDto, TViewModel, TService, TModulo>
        where TDto : class
        where TViewModel : class, IViewModelPrincipal, new()        
        where TService : IReferenciaAdicionarService<TDto>, IReferenciaAtualizarService<TDto>
    {
        protected ListaReferencia(ISessao sessao, string viewAdicionarFicha, string viewAtualizarFicha, IWService service, params IEntityBase<TDto, TService>[] opcoesPesquisa) :
            base(sessao, viewAdicionarFicha, viewAtualizarFicha, service, opcoesPesquisa)
        {
        }

        protected override async Task Editar()
        {
            // Sends the selected item's DTO to AtualizarDtoAsync through the service channel; the
            // form receives the returned DTO, not the copy held in the list.
            var dto = await _service.Canal<TService, Task<TDto>>(service => service.AtualizarDtoAsync(Itens.ObterDtoItemSelecionado()));

            // Activator.CreateInstance looks for a TViewModel constructor that takes the DTO. The
            // new() constraint does not guarantee such a constructor, and when none exists the
            // call throws at run time.
            Navegar(ViewAtualizarFicha, navigationResult =>
            {
                // Only a non-null true result counts as success; a null or false result leaves the
                // list state unchanged.
                if (navigationResult.Result != null && (bool)navigationResult.Result)
                {
                    Itens.Estado.AlterarEdicao();
                }
            }, new NavigationParameters
            {
                {
                    typeof(TViewModel).Name, Activator.CreateInstance(typeof(TViewModel), dto) as IViewModelPrincipal
                }
            });
        }
    }

    /// <summary>
    /// Edit-only counterpart of ListaReferencia. It needs only IReferenciaAtualizarService and
    /// keeps its own private service reference.
    /// </summary>
    public abstract class ListaReferenciaAtualizar<TDto, TViewModel, TService, TModulo> : ListaManutencaoBase<TDto, TViewModel, TModulo>
        where TDto : class
        where TViewModel : class, IViewModelPrincipal, new()        
        where TService : IReferenciaAtualizarService<TDto>
    {
        private readonly IWService _service;

        protected ListaReferenciaAtualizar(ISessao sessao, string viewAdicionarFicha, string viewAtualizarFicha, IWService service, params IEntityBase<TDto, TService>[] opcoesPesquisa) :
            base(sessao, viewAdicionarFicha, viewAtualizarFicha)
        {
            _service = service;
            AdicionarOpcoesPesquisa(opcoesPesquisa);
        }

        /// <summary>
        /// Adds each option to the search in the given order, cast to OpcaoBase; when no options
        /// are passed, nothing is added.
        /// </summary>
        private void AdicionarOpcoesPesquisa(params IEntityBase<TDto, TService>[] opcoesPesquisa)
        {
            foreach (var opcao in opcoesPesquisa)
            {
                Pesquisa.AdicionarOpcao(opcao as OpcaoBase);
            }
        }

        protected override async Task Editar()
        {
            var dto = await _service.Canal<TService, Task<TDto>>(service => service.AtualizarDtoAsync(Itens.ObterDtoItemSelecionado()));

            Navegar(ViewAtualizarFicha, navigationResult =>
            {
                if (navigationResult.Result != null && (bool)navigationResult.Result)
                {
                    Itens.Estado.AlterarEdicao();
                }
            }, new NavigationParameters
            {
                {
                    typeof(TViewModel).Name, Activator.CreateInstance(typeof(TViewModel), dto) as IViewModelPrincipal
                }
            });
        }

        /// <summary>
        /// Replaces the local lookup, so every caller receives the DTO returned by
        /// AtualizarDtoAsync instead of the list's copy.
        /// </summary>
        protected override async Task<TDto> ObterDtoItemSelecionado() =>
            await _service.Canal<TService, Task<TDto>>(service => service.AtualizarDtoAsync(Itens.ObterDtoItemSelecionado()));
    }

    public abstract class ListaReferenciaBase<TDto, TViewModel, TService, TModulo> : ListaManutencaoBase<TDto, TViewModel, TModulo>
        where TDto : class
        where TViewModel : class, IViewModelPrincipal, new()
        where TService : IReferenciaAdicionarService<TDto>
    {
        /// <summary>
        /// Protected so that ListaReferencia can use the same channel for editing.
        /// </summary>
        protected IWService _service;

        protected ListaReferenciaBase(ISessao sessao, string viewAdicionarFicha, string viewAtualizarFicha, IWService service, params IEntityBase<TDto, TService>[] opcoesPesquisa) :
            base(sessao, viewAdicionarFicha, viewAtualizarFicha)
        {
            _service = service;
            AdicionarOpcoesPesquisa(opcoesPesquisa);
        }

        private void AdicionarOpcoesPesquisa(params IEntityBase<TDto, TService>[] opcoesPesquisa)
        {
            foreach (var opcao in opcoesPesquisa)
            {
                Pesquisa.AdicionarOpcao(opcao as OpcaoBase);
            }
        }

        /// <summary>
        /// Because the method is async void, its caller cannot await it or observe its exceptions.
        /// Failures in fetching or navigating are therefore caught here and their message is shown
        /// in a dialog.
        /// </summary>
        protected override async void Adicionar()
        {
            try
            {
                // ObterDtoAsync supplies the starting DTO for the add form.
                var dto = await _service.Canal<TService, Task<TDto>>(async service => await service.ObterDtoAsync());

                Navegar(ViewAdicionarFicha, navigationResult =>
                {
                    if (navigationResult.Result != null && (bool)navigationResult.Result)
                    {
                        Itens.Estado.AlterarAdicao();
                    }
                }, new NavigationParameters
                {
                    {
                        typeof(TViewModel).Name, Activator.CreateInstance(typeof(TViewModel), dto) as IViewModelPrincipal
                    }
                });
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }
    }

    /// <summary>
    /// DTOs must implement IHybridObject and view models must derive from ViewModelHybridObject;
    /// the search options are exactly the active and inactive sets.
    /// </summary>
    public abstract class ListaReferenciaHybrid<TDto, TViewModel, TService, TModulo> :
     ListaReferenciaBase<TDto, TViewModel, TService, TModulo>
        where TDto : class, IHybridObject, new()
        where TViewModel : ViewModelHybridObject<TDto>, IViewModelPrincipal, new()
        where TService : IReferenciaAdicionarService<TDto>
    {
        protected ListaReferenciaHybrid(ISessao sessao, string viewAdicionarFicha, string viewAtualizarFicha, IWService service
         , IEntityAtivos<TDto, TService> ativos, IEntityInativos<TDto, TService> inativos) :
            base(sessao, viewAdicionarFicha, viewAtualizarFicha, service, new IEntityBase<TDto, TService>[] { ativos, inativos })
        {
        }

        public override bool PodeEditar()
        {
            // The && short-circuits, so Selecionado.Editavel is read only after the base check
            // passes.
            return base.PodeEditar() && Itens.Selecionado.Editavel;
        }
    }

    /// <summary>
    /// A result list that needs only an IResultado service, takes no IWService and creates its own
    /// Itens.
    /// </summary>
    public abstract class ListaResultado<TDto, TViewModel, TService, TModulo> : ListaManutencaoBase<TDto, TViewModel, TModulo>
        where TDto : class
        where TViewModel : class, IViewModelPrincipal, new()
        where TService : IResultado<TDto>
    {
        protected ListaResultado(ISessao sessao, string viewAdicionarFicha, string viewAtualizarFicha, params IEntityBase<TDto, TService>[] opcoesPesquisa) :
            base(sessao, viewAdicionarFicha, viewAtualizarFicha)
        {
            // Itens is created first because the unpaged search is built over it.
            Itens = new Itens<TDto, TViewModel>();
            SetarTipoPesquisa(new PesquisaSemPaginacao(Itens));
            AdicionarOpcoesPesquisa(opcoesPesquisa);
        }

        private void AdicionarOpcoesPesquisa(params IEntityBase<TDto, TService>[] opcoesPesquisa)
        {
            foreach (var opcao in opcoesPesquisa)
            {
                Pesquisa.AdicionarOpcao(opcao as OpcaoBase);
            }
        }
    }
}
