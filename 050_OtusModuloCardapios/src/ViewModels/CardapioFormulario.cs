/*
 * Builds the tab set of a menu form from its CardapioDto: a main tab and an items tab always, plus
 * an iFood tab when MostrarDeliveryOnline is set at construction or when the main tab later
 * reports delivery online switched on. The AlterouUsaDeliveryOnline event adds or removes that tab
 * at run time, and Dispose detaches the handler.
 */
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Linq;

namespace Otus.Modulo.Cardapios.ViewModels
{
    public class CardapioFormulario : FormularioEntity<CardapioDto>
    {
        #region Private Field

        private CardapioViewModel _cardapioViewModel;

        #endregion

        #region Constructor

        public CardapioFormulario(CardapioDto dto)
            : base(dto)
        {
            AdicionarAbas();
        }

        #endregion

        #region Methods

        private void AdicionarAbas()
        {
            // Kept in a field so Dispose can unsubscribe from its event.
            _cardapioViewModel = new CardapioViewModel(Dto);
            AdicionarProjetarAbas(
                new CardapioAbaViewModel(_cardapioViewModel),
                new ItensCardapioAbaViewModel(new ItensCardapioViewModel(Dto))
                );
            if (Dto.MostrarDeliveryOnline)
            {
                AdicionarProjetarAbas(new IfoodAbaViewModel(new IfoodViewModel(Dto)));
            }
            _cardapioViewModel.AlterouUsaDeliveryOnline += CardapioViewModelOnAlterouUsaDeliveryOnline;
        }

        private void CardapioViewModelOnAlterouUsaDeliveryOnline(object sender, bool usaDeliveryOnline)
        {
            if (usaDeliveryOnline)
            {
                AdicionarAbaIfood();
            }
            else
            {
                RemoverAbaIfood();
            }
        }

        private void AdicionarAbaIfood()
        {
            // Keeps at most one iFood tab, e.g. when the event reports true while the tab already
            // exists from construction.
            if (Abas.Any(aba => aba is IfoodAbaViewModel))
            {
                return;
            }

            AdicionarProjetarAbas(new IfoodAbaViewModel(new IfoodViewModel(Dto)));
        }

        private void RemoverAbaIfood()
        {
            // Nothing to remove if no iFood tab is open; otherwise the first one found is removed.
            if (!Abas.Any(aba => aba is IfoodAbaViewModel))
            {
                return;
            }

            RemoverAba(Abas.FirstOrDefault(aba => aba is IfoodAbaViewModel));
        }

        public override void Dispose()
        {
            _cardapioViewModel.AlterouUsaDeliveryOnline -= CardapioViewModelOnAlterouUsaDeliveryOnline;
        }

        #endregion
    }
}
