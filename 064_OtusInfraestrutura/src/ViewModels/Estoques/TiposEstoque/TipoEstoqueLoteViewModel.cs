/*
 * Stock type for products tracked by lot. Its command parameter opens LoteFichaView as a dialog
 * over the view model. When the dialog returns, it copies the lots and quantity back into this
 * stock, rechecks the stock, and notifies the bindings. For a LoteSaidaViewModel, it first asks
 * the user whether to go on when expired lots still hold stock. Descricao shows the number of
 * lots.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dfe.Entities;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel;
using System.Linq;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.EcfPaf.Entities;

namespace Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque
{
    public class TipoEstoqueLoteViewModel<TViewModel> : TipoEstoqueBaseViewModel<TViewModel> where TViewModel : LoteViewModelBase
    {
        public TipoEstoqueLoteViewModel(EstoqueLoteDto estoqueDto) : base(estoqueDto)
        {
        }

        public override ISelecaoCommandParameter ObterCommandParameter()
        {
            return new SelecaoViewModelCommandParameter<EstoqueLoteDto>("LoteFichaView", estoqueLoteDto =>
            {
                // If the user declines to continue with expired lots, nothing is copied back and
                // this stock is left unchanged.
                if (!ValidarLotes(estoqueLoteDto)) return;

                // A LoteCadastroViewModel keeps every returned lot; any other view model keeps
                // only lots whose stock quantity is above zero.
                Estoque.Lotes = HelperObject.Is<LoteCadastroViewModel>(ViewModel)
                    ? estoqueLoteDto.Lotes
                    : estoqueLoteDto.Lotes.Where(x => x.Estoque.Quantidade > 0);

                Quantidade = estoqueLoteDto.Quantidade;

                VerificarEstoque((IEstoque)ViewModel);

                SetarQuantidade?.Invoke();

                // These are raised last so the bound description and command parameter are reread
                // after the lots and quantity have changed.
                RaisePropertyChanged(() => Descricao);
                RaisePropertyChanged(() => EstoqueCommandParameter);
            }, nameof(LoteViewModelBase), ViewModel, isDialog: true);
        }

        private bool ValidarLotes(EstoqueLoteDto estoqueLoteDto)
        {
            if (!HelperObject.Is<LoteSaidaViewModel>(ViewModel))
                return true;

            // A lot counts as expired only when DataValidade is strictly before today and stock
            // remains. A lot that expires today, or an expired lot with zero stock, is not listed.
            var lotes = estoqueLoteDto.Lotes.Where(l => l.DataValidade < System.DateTime.Today && l.Estoque.Quantidade > 0).Select(l => l.Numero);
            if (!lotes.Any())
                return true;

            return DialogoFactory.MostrarDialogoSimNao($"Os seguintes lotes estão vencidos: {string.Join("; ", lotes)}.\nDeseja continuar?") == MessageBoxResult.Yes;
        }

        private EstoqueLoteDto Estoque => Dto as EstoqueLoteDto;

        /// <summary>
        /// The count comes from _estoqueProdutoEmpresa when it is an EstoqueLoteDto; otherwise it
        /// comes from this view model's own Dto.
        /// </summary>
        public override string Descricao => $"Lotes cadastrados: {((_estoqueProdutoEmpresa as EstoqueLoteDto)?.Lotes.Count() ?? Estoque.Lotes.Count())}";

        public override string Titulo => "Lotes";
    }
}
