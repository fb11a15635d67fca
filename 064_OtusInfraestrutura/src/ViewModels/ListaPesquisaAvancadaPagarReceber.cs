/*
 * Builds a list view model whose search offers active and inactive options plus an advanced
 * payables and receivables filter, all working over the same item list.
 */
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;


namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaPesquisaAvancadaPagarReceber<TDto, TViewModel, TService, TModulo> : ListaReferencia<TDto, TViewModel, TService, TModulo>
        where TDto : class
        where TViewModel : class, IViewModelPrincipal, new()
        where TService : IReferenciaAdicionarService<TDto>,
        IReferenciaAtualizarService<TDto>
    {
        protected ListaPesquisaAvancadaPagarReceber(ISessao sessao, string viewAdicionarFicha, string viewAtualizarFicha, IWService service, IEntityAtivos<TDto, TService> ativos, IEntityInativos<TDto, TService> inativos, IEntityFiltroAvancadoPagarReceber<TDto, TService> filtroAvancado) : 
            base(sessao, viewAdicionarFicha, viewAtualizarFicha, service, new IEntityBase<TDto, TService>[] { ativos, inativos })
        {
            // Sets the search type to an advanced search bound to Itens. The base constructor has
            // already registered ativos and inativos as search options, and they are handed again
            // here as the options the advanced search shows. Each argument is cast with as, so one
            // of another concrete type arrives as null.
            SetarTipoPesquisa(new PesquisaAvancadaViewModel(Itens,
            filtroAvancado as FiltroAvancadoPagarReceber,
            new OpcaoBase[] { ativos as OpcaoBase, inativos as OpcaoBase }));
        }
    }
}
