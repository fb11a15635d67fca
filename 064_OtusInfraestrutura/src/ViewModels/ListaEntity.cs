/*
 * Maintenance list whose search offers an active-records option and an inactive-records option;
 * the add and update view names go to the base class.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaEntity<TDto, TViewModel, TService, TModulo> : ListaManutencaoBase<TDto, TViewModel, TModulo>
        where TDto : class
        where TViewModel : class, IViewModelPrincipal, new()
        where TService : IAdicionar<TDto>, IAtualizar<TDto>
    {
        protected ListaEntity(ISessao sessao, string viewAdicionarFicha, string viewAtualizarFicha, IEntityAtivos<TDto, TService> ativos, IEntityInativos<TDto, TService> inativos) : 
            base(sessao, viewAdicionarFicha, viewAtualizarFicha)
        {
            // Options are cast with as; one not deriving from OpcaoBase is passed as null.
            Pesquisa.AdicionarOpcao(ativos as OpcaoBase);
            Pesquisa.AdicionarOpcao(inativos as OpcaoBase);
        }
    }
}
