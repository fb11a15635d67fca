/*
 * Lot view model for stock entry. It creates lot detail sheets and falls back to a registration
 * sheet when the lot's stock is an EstoqueDtoNull. It saves only after a confirmation when the lot
 * number is already listed.
 */
using System.Linq;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesListaDetalhe;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesFichaDetalhe;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel
{
    public class LoteEntradaViewModel :
        LoteMovimentacaoViewModelBase<LoteListaEntradaDetalhe, LoteFichaEntradaDetalhe, LoteEntradaViewModel>,
        IEstoqueEntrada
    {
        public LoteEntradaViewModel()
            : base(new EstoqueLoteDto())
        {
        }

        public LoteEntradaViewModel(EstoqueLoteDto estoqueLoteDto)
            : base(estoqueLoteDto)
        {
        }

        /// <summary>
        /// A lot whose Estoque is an EstoqueDtoNull gets a LoteFichaCadastroDetalhe instead of the
        /// base sheet. ProjectedAsViewModel is called on that sheet before it is returned.
        /// </summary>
        protected override LoteFichaManutencaoDetalhe Instanciar(LoteDto dto)
        {
            if (!dto.Estoque.Is<EstoqueDtoNull>())
                return base.Instanciar(dto);


            var itemEstoqueDto = new LoteFichaCadastroDetalhe(dto);
            itemEstoqueDto.ProjectedAsViewModel();
            return itemEstoqueDto;
        }

        protected override void Gravar()
        {
            // Saving goes ahead directly when no listed lot shares the sheet's number; otherwise
            // it waits for a Yes.
            if (ListaDetalheViewModel.Itens.Any(x => x.Numero.Equals(FichaDetalheViewModel.Numero)))
            {
                var query =
                    DialogoFactory.MostrarDialogoSimNao("Lote já cadastrado. Continuar?");
                if (query == MessageBoxResult.Yes)
                    base.Gravar();
            }
            else
            {
                base.Gravar();
            }
        }
    }
}
