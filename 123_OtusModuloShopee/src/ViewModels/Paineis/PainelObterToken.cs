/*
 * Panel where the user enters a code and a shop id, which are passed to AutenticarAsync to obtain
 * a token. Loading it clears both fields, so the command stays unavailable until both are filled
 * again. On success the shared selector moves to PainelUsuario.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

using DevExpress.Mvvm;

using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiMercadoLivre.Classe;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.Shopee.ViewModels.Paineis
{
    public class PainelObterToken : UpdateViewBindableBase, IPainel
    {
        private readonly Seletor<IPainel> _seletor;
        private readonly IShopeeApiService _shopeeApiService;
        public string Code { get => GetProperty(() => Code); set => SetProperty(() => Code, value); }
        public string ShopId { get => GetProperty(() => ShopId); set => SetProperty(() => ShopId, value); }


        public PainelObterToken(Seletor<IPainel> seletor, IShopeeApiService shopeeApiService)
        {
            _seletor = seletor;
            _shopeeApiService = shopeeApiService;
            
            ObterTokenCommand = new AsyncCommand(ObterToken, PodeObterToken);
        }

        private bool PodeObterToken()
        {
            // Null and empty both count as missing, but whitespace-only text still passes.
            return !string.IsNullOrEmpty(Code) && !string.IsNullOrEmpty(ShopId);
        }

        private async Task ObterToken()
        {
            try
            {
                // The selection below runs only if authentication completes. Any exception keeps
                // this panel on screen and is reported instead.
                await _shopeeApiService.AutenticarAsync(Code, ShopId);
                _seletor.Selecionar<PainelUsuario>();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        public void Load()
        {
            Code = string.Empty;
            ShopId = string.Empty;
        }

        public void UnLoad()
        {

        }

        public void FecharMethod()
        {

        }

        /// <summary>
        /// False, as in all three panels, so the panel does not allow going back.
        /// </summary>
        public bool PodeVoltar()
        {
            return false;
        }

        public ICommand ObterTokenCommand { get; set; }
    }
}
