/*
 * Wraps the DTO in one CartaCorrecaoViewModel and builds the form's tab from that instance. The
 * tab and SetarMovimentacao share that view model, so a movimentacao set later reaches the tab.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.CartasCorrecao.ViewModels
{
    public class CartaCorrecaoFormulario : FormularioEntity<CartaCorrecaoDto>
    {
        private readonly CartaCorrecaoViewModel _cartaCorrecaoViewModel;

        public CartaCorrecaoFormulario(CartaCorrecaoDto dto) : base(dto)
        {
            _cartaCorrecaoViewModel = new CartaCorrecaoViewModel(Dto);

            AdicionarProjetarAbas(new CartaCorrecaoAbaViewModel(_cartaCorrecaoViewModel));
        }

        public void SetarMovimentacao(MovimentacaoDto movimentacao)
        {
            _cartaCorrecaoViewModel.Movimentacao = movimentacao;
        }
    }
}
