using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;
using System;

namespace Otus.Modulo.Cotacoes.ViewModels.Itens
{
    /// <summary>
    ///   Abre a grade de um produto a partir da ficha da cotação.
    ///
    ///   Quando a entrada atual da navegação é a lista de produtos, a abertura é
    ///   adiada até que a navegação seguinte termine; nos demais casos a grade
    ///   abre na hora.
    /// </summary>
    public class NavegacaoGradeItem
    {
        private const string ProdutoServicoListaView = "ProdutoServicoListaView";

        private readonly NavigationBase _ficha;
        private ISelecaoCommandParameter _pendente;

        public NavegacaoGradeItem(NavigationBase ficha)
        {
            _ficha = ficha;
        }

        public void Abrir(ISelecaoCommandParameter commandParameter)
        {
            // Without a target, a navigation service or a request there is nothing to open, and no
            // handler is attached.
            if (commandParameter == null || _ficha == null || _ficha.NavigationService == null)
            {
                return;
            }

            // Only the latest request is kept; a second call before the deferred navigation ends
            // replaces the first.
            _pendente = commandParameter;

            if (NavegandoNaListaDeProdutos())
            {
                // The handler stays attached until a navigation away from the product list
                // arrives, then detaches itself.
                _ficha.NavigationService.Navigated += AoTerminarNavegacao;
                return;
            }

            NavegarParaGrade();
        }

        private bool NavegandoNaListaDeProdutos()
        {
            var entrada = _ficha.NavigationService.Journal.CurrentEntry;

            // Compares the whole entry text with the view name, so an entry carrying parameters or
            // a longer path does not match.
            return entrada != null && entrada.Uri.ToString() == ProdutoServicoListaView;
        }

        private void AoTerminarNavegacao(object sender, RegionNavigationEventArgs e)
        {
            // ainda chegando na lista
            if (e.Uri.ToString() == ProdutoServicoListaView)
            {
                return;
            }

            // Detach before navigating so the grid's own navigation does not trigger this handler
            // again.
            _ficha.NavigationService.Navigated -= AoTerminarNavegacao;

            NavegarParaGrade();
        }

        private void NavegarParaGrade()
        {
            // Take and clear the pending request first, so a repeated call never opens the same
            // grid twice.
            var pendente = _pendente;
            _pendente = null;

            if (pendente == null)
            {
                return;
            }

            _ficha.Navegar(pendente.View, o => { }, pendente.Parametros);
        }
    }
}
