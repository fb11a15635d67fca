/*
 * Lets the user pick a Mercado Livre warranty type and warranty time for an ad, with the options
 * fetched from the category's sale terms through MercadoLivreApi. ObterOpcoesGarantia reloads both
 * option lists; it runs when the view model is projected and whenever AlterouCategoria reports a
 * new category. Picking a type in TiposGarantia flows through a subscription into TipoGarantia and
 * the visibility of the time field. AtualizarDto writes the selected names and the count back into
 * AnuncioDto.Garantia, and Dispose releases the lists and the subscription.
 */
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Distributed.Wcf.Main.Contracts.MercadosLivresModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Categorias;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreGarantiaViewModel : ViewModelDtoBase<AnuncioDto>
    {
        /// <summary>
        /// Created in the constructor and given an access token there, before any request is made.
        /// </summary>
        private readonly MercadoLivreApi _api;
        /// <summary>
        /// Holds subscriptions taken in the constructor so DesassinarEventos can release them
        /// during Dispose.
        /// </summary>
        private readonly IList<IDisposable> _disposables = new List<IDisposable>();

        public AnuncioMercadoLivreGarantiaViewModel(AnuncioDto dto) : base(dto)
        {
            TiposGarantia = new Lista<WarrantyOption>();
            TiposTempoGarantia = new Lista<WarrantyOption>();
            _api = new MercadoLivreApi(DadosSistema.ObterProxy());
            // The token is read from IMercadoLivreModuleService over the service channel and must
            // be set before GetAsync is used.
            _api.SetarToken(DadosSistema.GetService().Canal<IMercadoLivreModuleService, TokenDto>(service => service.ObterToken()).TokenAcesso);
            // Every selection change reported by TiposGarantia passes the chosen option's name to
            // AlterouTipoGarantia.
            _disposables.Add(TiposGarantia.WhenAlterouItemSelecionado.Subscribe(x => AlterouTipoGarantia(x.name)));
        }

        private void AlterouTipoGarantia(string tipoGarantia)
        {
            TipoGarantia = tipoGarantia;
            // A type whose name starts with "Sem", or an empty type, hides the time field; any
            // other type shows it.
            TempoGarantiaVisibility = tipoGarantia.StartsWith("Sem") ||
                                      string.IsNullOrEmpty(TipoGarantia)
                ? Visibility.Collapsed
                : Visibility.Visible;
        }

        public Lista<WarrantyOption> TiposGarantia
        {
            get { return GetProperty(() => TiposGarantia); }
            set { SetProperty(() => TiposGarantia, value); }
        }

        public Lista<WarrantyOption> TiposTempoGarantia
        {
            get { return GetProperty(() => TiposTempoGarantia); }
            set { SetProperty(() => TiposTempoGarantia, value); }
        }

        public Visibility TempoGarantiaVisibility
        {
            get { return GetProperty(() => TempoGarantiaVisibility); }
            set { SetProperty(() => TempoGarantiaVisibility, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Tipo da garantia' é obrigatório.")]
        public string TipoGarantia
        {
            get { return GetProperty(() => TipoGarantia); }
            set { SetProperty(() => TipoGarantia, value); }
        }

        public int TempoGarantia
        {
            get { return GetProperty(() => TempoGarantia); }
            set { SetProperty(() => TempoGarantia, value); }
        }

        /// <summary>
        /// Replaces both option lists with the warranty sale terms of the given category and
        /// selects the first entry in each.
        /// </summary>
        private async Task ObterOpcoesGarantia(string categoryId)
        {
            // Any failure from the request or the list updates is caught and ignored below,
            // leaving the lists in whatever state they had reached.
            try
            {
                if (string.IsNullOrEmpty(categoryId))
                {
                    TipoGarantia = string.Empty;
                    TempoGarantiaVisibility = Visibility.Collapsed;
                    TempoGarantia = 0;
                    TiposGarantia.Limpar();
                    TiposTempoGarantia.Limpar();
                }
                // Only the WARRANTY_TYPE and WARRANTY_TIME terms are kept from the category's sale
                // terms.
                var warrantyOptions = (await _api.GetAsync<IEnumerable<Warranty>>($"/categories/{categoryId}/sale_terms")).Where(
                    option => option.id.Equals("WARRANTY_TYPE") || option.id.Equals("WARRANTY_TIME"));
                TiposGarantia.Limpar();
                // Types come from the values of WARRANTY_TYPE; a category without that term yields
                // an empty list.
                TiposGarantia.AdicionarSemPosicionar(warrantyOptions.FirstOrDefault(option => option.id.Equals("WARRANTY_TYPE"))?.values ?? Enumerable.Empty<WarrantyOption>());
                TiposGarantia.PosicionarNoPrimeiro();
                TiposTempoGarantia.Limpar();
                // Time units come from allowed_units of WARRANTY_TIME, again an empty list when
                // the term is absent.
                TiposTempoGarantia.AdicionarSemPosicionar(warrantyOptions.FirstOrDefault(option => option.id.Equals("WARRANTY_TIME"))?.allowed_units ?? Enumerable.Empty<WarrantyOption>());
                TiposTempoGarantia.PosicionarNoPrimeiro();
                // The count is reset so a number entered under the previous category is not
                // carried over.
                TempoGarantia = 0;
            }
            catch (Exception)
            {
                //ignore
            }
        }

        /// <summary>
        /// Loads the options for the ad's category first, then selects the stored type and time
        /// unit by name; positioning before the load finishes would search lists that are still
        /// empty.
        /// </summary>
        public override async void ProjectedAsViewModel()
        {
            await ObterOpcoesGarantia(Dto.CategoriaId).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
            });
            TiposGarantia.Posicionar(x => x.name.Equals(Dto.Garantia.TipoGarantia));
            TempoGarantia = Dto.Garantia.TempoGarantia;
            TiposTempoGarantia.Posicionar(x => x.name.Equals(Dto.Garantia.TipoTempoGarantia));
        }

        /// <summary>
        /// Replaces the whole Garantia object with the selected type name, time unit name and
        /// count, then hands the DTO to the base.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            AnuncioDto anuncioDto = dto as AnuncioDto;
            anuncioDto.Garantia = new GarantiaAnuncioDto()
            {
                TempoGarantia = TempoGarantia,
                TipoGarantia = TiposGarantia.ItemSelecionado.name,
                TipoTempoGarantia = TiposTempoGarantia.ItemSelecionado.name
            };
            base.AtualizarDto(ref anuncioDto);
        }

        /// <summary>
        /// Reloads the warranty options for a newly chosen category; a faulted task is shown
        /// through HelperException.
        /// </summary>
        public async void AlterouCategoria(string categoryId)
        {
            await ObterOpcoesGarantia(categoryId).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
            });
        }

        /// <summary>
        /// Disposes both option lists, then the subscriptions, then the base.
        /// </summary>
        public override void Dispose()
        {
            TiposGarantia.Dispose();
            TiposTempoGarantia.Dispose();

            DesassinarEventos();

            base.Dispose();
        }

        private void DesassinarEventos()
        {
            foreach (var item in _disposables)
                item.Dispose();

            _disposables.Clear();
        }
	}
}
