/*
 * Generic base for the sale-price formation screen. At construction it subscribes to
 * ParametroInformado; the handler reads the "dto" navigation parameter as TDto, stores it in Dto
 * and then calls the subclass's ProjectedAsViewModel. Errors from that step are shown through
 * HelperException instead of propagating. Dispose unsubscribes before the base cleanup.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;
using System;

namespace Otus.Modulo.Composicoes.ViewModels
{
    public abstract class ComposicaoFormacaoPrecoVendaFichaViewModel<TDto> : NavigationBase
        where TDto : class
    {
        protected readonly IWService _service;
        public TDto Dto { get; private set; }
        public abstract void ProjectedAsViewModel();

        protected ComposicaoFormacaoPrecoVendaFichaViewModel(IWService service) : base($"Formação de preço de venda")
        {
            _service = service;
            ParametroInformado += OnParametroInformado;
        }

        private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            try
            {
                // A value that is not a TDto becomes null through the as cast, and
                // ProjectedAsViewModel then runs with a null Dto.
                var dto = navigationParameters["dto"] as TDto;
                Dto = dto;
                ProjectedAsViewModel();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        public override void Dispose()
        {
            ParametroInformado -= OnParametroInformado;
            base.Dispose();
        }
    }
}
