using System;
using System.ComponentModel;
using DevExpress.Mvvm;
using MelriRa.Distributed.Wcf.Main;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Input;

namespace Otus.Infraestrutura.ViewModels
{
    /// <summary>
    /// Classe abstrata para tela com grid com associação de itens.
    /// </summary>
    /// <typeparam name="TDto">Tipo de dto que a classe vai organizar.</typeparam>
    /// <typeparam name="TViewModel">Tipo de <see cref="IViewModelPrincipal"/> que a classe vai organizar.</typeparam>
    public abstract class ListaManutencaoBase<TDto, TViewModel, TModulo> : ListaSelecaoBase<TDto, TViewModel, TModulo>
        where TDto : class
        where TViewModel : class, IViewModelPrincipal, new()
    {
        /// <summary>
        /// These hold the Prism view names to navigate to. They are set once in the constructor and
        /// never change.
        /// </summary>
        protected readonly string ViewAdicionarFicha;
        protected readonly string ViewAtualizarFicha;

        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="sessao"></param>
        /// <param name="viewAdicionarFicha"></param>
        /// <param name="viewAtualizarFicha"></param>
        protected ListaManutencaoBase(ISessao sessao, string viewAdicionarFicha, string viewAtualizarFicha)
            : base(sessao)
        {
            ViewAdicionarFicha = viewAdicionarFicha;
            ViewAtualizarFicha = viewAtualizarFicha;
            // The true flag ties CanExecute to the WPF CommandManager, so PodeAdicionar is checked
            // again whenever WPF requeries commands.
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar, true);
            // Multiple execution is disabled, so edit cannot start again while one edit navigation
            // is still running. The CommandManager requeries PodeEditar.
            EditarCommand = new AsyncCommand(Editar, PodeEditar, false, true);
            // This handler is detached in Dispose, so Itens no longer refers to this view model.
            Itens.PropertyChanged += SelecionadoOnPropertyChanged;
        }

        /// <summary>
        /// Evento do item selecionado alterado.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="propertyChangedEventArgs"></param>
        protected virtual void SelecionadoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            propertyChangedEventArgs.PropertyName.Equals(nameof(Itens.Selecionado));
        }

        /// <summary>
        /// Navega para tela de adicionar.
        /// </summary>
        protected virtual void Adicionar()
        {
            // The new empty view model is keyed by the TViewModel type name. The target view must
            // read the parameter under that same key.
            Navegar(ViewAdicionarFicha,
                navigationResult =>
                {
                    // Result is a bool?. Only true switches to adding, so a false or null result
                    // leaves the state as it was.
                    if (navigationResult.Result == true) Itens.Estado.AlterarAdicao();
                },
                new NavigationParameters { { typeof(TViewModel).Name, Activator.CreateInstance<TViewModel>() } });
        }

        /// <summary>
        /// Navega para tela de adicionar passando um objeto preenchido.
        /// </summary>
        /// <param name="dto"></param>
        public virtual void Adicionar(TDto dto)
        {
            // Activator needs a public TViewModel constructor that takes the dto. Without one,
            // this throws before navigation starts.
            Navegar(ViewAdicionarFicha,
                navigationResult =>
                {
                    if (navigationResult.Result == true) Itens.Estado.AlterarAdicao();
                },
                new NavigationParameters { { typeof(TViewModel).Name, Activator.CreateInstance(typeof(TViewModel), dto) as IViewModelPrincipal } });
        }

        /// <summary>
        /// Verifica se pode adicionar passando pelo sistema de permissões.
        /// </summary>
        /// <returns></returns>
        protected virtual bool PodeAdicionar()
        {
            // Permission is checked against the TModulo module type, not against the dto.
            return DadosSistema.VerificarPermissao<TModulo, MelriRa.Infrastructure.Crosscutting.Right.Adicionar>();
        }

        /// <summary>
        /// Navega para tela de edição.
        /// </summary>
        protected virtual Task Editar()
        {
            // FromCurrentSynchronizationContext is captured when Editar runs, so it must be called
            // on the UI thread. Navigation then runs there too.
            return Task.Factory.StartNew(() =>
            {
                Navegar(ViewAtualizarFicha,
                    navigationResult =>
                    {
                        if (navigationResult.Result == true)
                        {
                            Itens.Estado.AlterarEdicao();
                        }
                    },
                    new NavigationParameters { { typeof(TViewModel).Name, Itens.Selecionado } });
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Verifica se pode editar passando pelo sistema de permissões.
        /// </summary>
        /// <returns></returns>
        public virtual bool PodeEditar()
        {
            // The && operator short-circuits, so SelecionadoValido is read only when permission
            // exists and Itens is not null.
            return DadosSistema.VerificarPermissao<TModulo, MelriRa.Infrastructure.Crosscutting.Right.Atualizar>() && Itens != null && Itens.SelecionadoValido;
        }

        /// <summary>
        /// Command para adicionar novo item.
        /// </summary>
        public ICommand AdicionarCommand { get; set; }

        /// <summary>
        /// Comando para atualizar/editar um item.
        /// </summary>
        public ICommand EditarCommand { get; set; }

        /// <summary>
        /// Limpa os dados da tela e todos os itens da memória para liberar o GC fazer a coleta dos objetos em memória que não está sendo utilizado.
        /// </summary>
        public override void Dispose()
        {
            AdicionarCommand = null;
            EditarCommand = null;
            // Unsubscribe before the base dispose runs, while Itens is still available.
            Itens.PropertyChanged -= SelecionadoOnPropertyChanged;
            base.Dispose();
        }
    }
}
