using MelriRa.Distributed.Wcf.Main;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;

namespace Otus.Infraestrutura.ViewModels
{
    /// <summary>
    /// Um classe abstrata para manter atualizada uma <see cref="TService"/>.
    /// </summary>
    /// <typeparam name="TDto"></typeparam>
    /// <typeparam name="TViewModel"></typeparam>
    /// <typeparam name="TService"></typeparam>
    /// <typeparam name="TModulo"></typeparam>
    public abstract class ListaHybridObject<TDto, TViewModel, TService, TModulo> : ListaManutencaoBase<TDto, TViewModel, TModulo>
        where TDto : class, IHybridObject, new()
        where TViewModel : ViewModelHybridObject<TDto>, IViewModelPrincipal, new()
        where TService : IPesquisarAtivos
    {
        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="sessao"></param>
        /// <param name="viewAtualizarFicha"></param>
        /// <param name="ativos"></param>
        protected ListaHybridObject(ISessao sessao, string viewAtualizarFicha, IEntityAtivos<TDto, TService> ativos)
            : base(sessao, string.Empty, viewAtualizarFicha)
        {
            // Only the active option is offered. With adding disabled, the add view name is left
            // empty.
            Pesquisa.AdicionarOpcao(ativos as OpcaoBase);
        }

        /// <summary>
        /// Não pode adicionar <see cref="IHybridObject"/> pois são dados fixos.
        /// </summary>
        /// <returns></returns>
        protected override bool PodeAdicionar()
        {
            // Hybrid objects are fixed data, so the add command is always disabled.
            return false;
        }

        /// <inheritdoc />
        public override bool PodeEditar()
        {
            // The base check runs first and confirms a valid selection before Selecionado.Editavel
            // is read.
            return base.PodeEditar() && Itens.Selecionado.Editavel;
        }
    }
}
