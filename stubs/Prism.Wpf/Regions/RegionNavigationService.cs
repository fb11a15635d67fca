// Stand-in for Prism 6's Prism.Regions.INavigateAsync, IRegionNavigationService and
// RegionNavigationService, with its content loading (Prism.Wpf): navigation in one region. The active
// views may refuse; they are told they are left; the target is an existing view of that name that
// accepts the navigation, or a new one built by the container under that name; it is activated,
// recorded in the journal and told it is shown.
using System;
using System.Linq;
using System.Windows;
using Microsoft.Practices.ServiceLocation;

namespace Prism.Regions
{
    public interface INavigateAsync
    {
        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);
    }

    /// <summary>
    /// Prism's IRegionNavigationService also declares a Navigating event; this stub has none, so
    /// nothing can subscribe to it.
    /// </summary>
    public interface IRegionNavigationService : INavigateAsync
    {
        IRegion Region { get; set; }

        IRegionNavigationJournal Journal { get; }

        event EventHandler<RegionNavigationEventArgs> Navigated;

        event EventHandler<RegionNavigationFailedEventArgs> NavigationFailed;
    }

    public class RegionNavigationService : IRegionNavigationService
    {
        private NavigationContext _navegacaoAtual;

        /// <summary>
        /// Prism's RegionNavigationService takes its service locator, content loader and journal
        /// through its constructor. This stub has only a parameterless constructor, builds its own
        /// journal here, and reaches the container through ServiceLocator.Current.
        /// </summary>
        public RegionNavigationService()
        {
            Journal = new RegionNavigationJournal { NavigationTarget = this };
        }

        public IRegion Region { get; set; }

        public IRegionNavigationJournal Journal { get; }

        public event EventHandler<RegionNavigationEventArgs> Navigated;

        public event EventHandler<RegionNavigationFailedEventArgs> NavigationFailed;

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            if (navigationCallback == null)
            {
                throw new ArgumentNullException(nameof(navigationCallback));
            }
            var contexto = new NavigationContext(this, target, navigationParameters);
            try
            {
                if (Region == null)
                {
                    throw new InvalidOperationException("O serviço de navegação não tem região.");
                }
                _navegacaoAtual = contexto;
                Confirmar(contexto, navigationCallback, AlvosConfirmacao(), 0);
            }
            catch (Exception e)
            {
                Falhou(contexto, navigationCallback, e);
            }
        }

        /// <summary>The active views and their DataContexts, in order, each asked in turn.</summary>
        private object[] AlvosConfirmacao()
        {
            return Region.ActiveViews.SelectMany(v => new[] { v, (v as FrameworkElement)?.DataContext }).Where(a => a != null).ToArray();
        }

        private void Confirmar(NavigationContext contexto, Action<NavigationResult> callback, object[] alvos, int indice)
        {
            while (indice < alvos.Length && !(alvos[indice] is IConfirmNavigationRequest))
            {
                indice++;
            }
            if (indice == alvos.Length)
            {
                Executar(contexto, callback);
                return;
            }
            ((IConfirmNavigationRequest)alvos[indice]).ConfirmNavigationRequest(contexto, podeNavegar =>
            {
                // A navigation asked for since then takes the place of this one.
                if (contexto != _navegacaoAtual)
                {
                    return;
                }
                try
                {
                    if (podeNavegar)
                    {
                        Confirmar(contexto, callback, alvos, indice + 1);
                    }
                    else
                    {
                        Falhou(contexto, callback, null);
                    }
                }
                catch (Exception e)
                {
                    Falhou(contexto, callback, e);
                }
            });
        }

        private void Executar(NavigationContext contexto, Action<NavigationResult> callback)
        {
            foreach (var view in Region.ActiveViews.ToArray())
            {
                Avisar(view, n => n.OnNavigatedFrom(contexto));
            }

            var alvo = Conteudo(contexto);
            Region.Activate(alvo);
            Journal.RecordNavigation(new RegionNavigationJournalEntry { Uri = contexto.Uri, Parameters = contexto.Parameters });
            Avisar(alvo, n => n.OnNavigatedTo(contexto));

            callback(new NavigationResult(contexto, true));
            Navigated?.Invoke(this, new RegionNavigationEventArgs(contexto));
        }

        private object Conteudo(NavigationContext contexto)
        {
            var nome = contexto.Uri.OriginalString.Split('?')[0].TrimStart('/');
            var existente = Region.Views
                .Where(v => v.GetType().Name == nome || v.GetType().FullName == nome)
                .FirstOrDefault(v => Aceita(v, contexto) && Aceita((v as FrameworkElement)?.DataContext, contexto));
            if (existente != null)
            {
                return existente;
            }
            var view = ServiceLocator.Current.GetInstance(typeof(object), nome);
            Region.Add(view);
            return view;
        }

        private static bool Aceita(object alvo, NavigationContext contexto)
        {
            return !(alvo is INavigationAware navigationAware) || navigationAware.IsNavigationTarget(contexto);
        }

        /// <summary>Calls the action on the view and then on its DataContext, where they take part in navigation.</summary>
        private static void Avisar(object view, Action<INavigationAware> acao)
        {
            if (view is INavigationAware naView)
            {
                acao(naView);
            }
            if ((view as FrameworkElement)?.DataContext is INavigationAware naViewModel)
            {
                acao(naViewModel);
            }
        }

        private void Falhou(NavigationContext contexto, Action<NavigationResult> callback, Exception erro)
        {
            callback(erro != null ? new NavigationResult(contexto, erro) : new NavigationResult(contexto, false));
            NavigationFailed?.Invoke(this, new RegionNavigationFailedEventArgs(contexto, erro));
        }
    }
}
