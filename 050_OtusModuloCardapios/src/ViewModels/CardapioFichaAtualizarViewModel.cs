/*
 * Update form for menus, taking all behaviour from FichaBaseAtualizar typed with CardapioDto,
 * CardapioViewModel and ICardapioModuleService; the constructor only passes the service on.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.Cardapios.ViewModels
{
    public class CardapioFichaAtualizarViewModel : FichaBaseAtualizar<CardapioDto, CardapioViewModel, ICardapioModuleService>
    {
        #region Constructor

        public CardapioFichaAtualizarViewModel(IWService service)
            : base(service)
        {

        }

        #endregion
    }
}
