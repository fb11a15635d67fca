/*
 * Selection list whose search offers only the active-records option, for services implementing
 * IPesquisarAtivos.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
using MelriRa.Distributed.Wcf.Main.Contracts;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaEntitySelecao<TDto, TViewModel, TService, TModulo> : ListaSelecaoBase<TDto, TViewModel, TModulo> 
        where TDto : class
        where TViewModel : class, MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelBase, new()
        where TService : IPesquisarAtivos
    {
        protected ListaEntitySelecao(ISessao sessao, IEntityAtivos<TDto, TService> ativos) : base(sessao)
        {
            // Cast with as; an option not deriving from OpcaoBase is passed as null.
            Pesquisa.AdicionarOpcao(ativos as OpcaoBase);
        }
    }
}
