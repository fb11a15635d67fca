using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Infraestrutura.ViewModels
{
    /// <summary>
    /// Um classe abstrata para manter atualizada uma <see cref="TService"/>.
    /// </summary>
    /// <typeparam name="TDto"></typeparam>
    /// <typeparam name="TViewModel"></typeparam>
    /// <typeparam name="TService"></typeparam>
    /// <typeparam name="TModulo"></typeparam>
    public abstract class ListaEntityService<TDto, TViewModel, TService, TModulo> : ListaManutencaoBase<TDto, TViewModel, TModulo>
        where TDto : class
        where TViewModel : class, IViewModelPrincipal, new()
        where TService : ICrudService<TDto>
    {
        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="sessao"></param>
        /// <param name="viewAdicionarFicha"></param>
        /// <param name="viewAtualizarFicha"></param>
        /// <param name="service"></param>
        /// <param name="ativos"></param>
        /// <param name="inativos"></param>
        protected ListaEntityService(ISessao sessao, string viewAdicionarFicha, string viewAtualizarFicha, IWService service, IEntityAtivos<TDto, TService> ativos, IEntityInativos<TDto, TService> inativos)
            : base(sessao, viewAdicionarFicha, viewAtualizarFicha)
        {
            // Both options are added to the same search, active first. Each must derive from
            // OpcaoBase, or the "as" cast passes null instead.
            Pesquisa.AdicionarOpcao(ativos as OpcaoBase);
            Pesquisa.AdicionarOpcao(inativos as OpcaoBase);
        }
    }
}
