/*
 * Lot view model for registering stock lots. It allows adding while the DTO permits initial stock
 * or has no Id yet. Before saving, it checks the detail list for a lot with the same number and
 * asks the user whether to continue.
 */
using System.Linq;
using System.Windows;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesListaDetalhe;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesFichaDetalhe;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel
{
    public class LoteCadastroViewModel : LoteViewModelBase<LoteListaCadastroDetalhe, LoteFichaCadastroDetalhe,
        LoteCadastroViewModel>
    {
        public LoteCadastroViewModel()
            : base(new EstoqueLoteDto())
        {
        }

        public LoteCadastroViewModel(EstoqueLoteDto estoqueLoteDto)
            : base(estoqueLoteDto)
        {
        }

        /// <summary>
        /// True for a new record (null or empty Id), or when the DTO allows initial stock.
        /// </summary>
        protected override bool PodeAdicionar()
        {
            return EstoqueLoteDto.PodeAdicionarEstoqueInicial || string.IsNullOrEmpty(EstoqueLoteDto.Id);
        }

        /// <summary>
        /// A duplicate number does not block saving, but it needs a Yes from the dialog; any other
        /// answer leaves the lot unsaved.
        /// </summary>
        protected override void Gravar()
        {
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
