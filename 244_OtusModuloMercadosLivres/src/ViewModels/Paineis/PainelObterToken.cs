/*
 * Takes the authorization code the user types and exchanges it through the API service.
 * Authentication runs only when Codigo is non-empty, and the panel switches to PainelUsuario only
 * after it succeeds. A failure is shown to the user and the panel stays in place. Load clears the
 * code on each visit.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.MercadosLivres.ViewModels.Paineis
{
    public class PainelObterToken : UpdateViewBindableBase, IPainel
    {
        private readonly Seletor<IPainel> _seletor;
        private readonly IMercadoLivreApiService _mercadoLivreApiService;

        public PainelObterToken( Seletor<IPainel> seletor, IMercadoLivreApiService mercadoLivreApiService)
        {
            _seletor = seletor;
            _mercadoLivreApiService = mercadoLivreApiService;
            // PodeObterToken is the CanExecute check, so the command stays disabled while Codigo
            // is null or empty.
            ObterTokenCommand = new AsyncCommand(ObterToken, PodeObterToken);
        }

        private bool PodeObterToken()
        {
            return !string.IsNullOrEmpty(Codigo);
        }

        private async Task ObterToken()
        {
            try
            {
                await _mercadoLivreApiService.AutenticarAsync(Codigo);
                // Runs only if the await completed without throwing, so a failed exchange never
                // reaches the user panel.
                _seletor.Selecionar<PainelUsuario>();
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        public string Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value); }
        }

        public void Load()
        {
            // Clearing on Load stops a code from an earlier visit from being sent again.
            Codigo = string.Empty;
        }

        public void UnLoad()
        {
        }

        public void FecharMethod()
        {
        }

        public bool PodeVoltar()
        {
            // Always false: this panel offers no way back.
            return false;
        }

        public ICommand ObterTokenCommand { get; set; }
    }
}
