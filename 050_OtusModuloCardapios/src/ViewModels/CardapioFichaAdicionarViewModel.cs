/*
 * Add form for menus, taking all behaviour from FichaBaseAdicionar typed with CardapioDto,
 * CardapioViewModel and ICardapioModuleService; the constructor only passes the service on.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.Cardapios.ViewModels
{
    public class CardapioFichaAdicionarViewModel : FichaBaseAdicionar<CardapioDto, CardapioViewModel, ICardapioModuleService>
    {
        #region Construtores

        public CardapioFichaAdicionarViewModel(IWService service)
            : base(service)
        {

        }

        #endregion
    }
}
