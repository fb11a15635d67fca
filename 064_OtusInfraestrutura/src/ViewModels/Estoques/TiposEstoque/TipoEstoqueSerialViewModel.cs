/*
 * Stock type for products tracked by serial. Its command parameter opens SerialFichaView as a
 * dialog over the view model. When the dialog returns, the stock's serials and quantity are
 * replaced with the dialog's, the stock is rechecked, and the description and command-parameter
 * bindings are notified.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dfe.Entities;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.EcfPaf.Entities;

namespace Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque
{
    public class TipoEstoqueSerialViewModel<TViewModel> : TipoEstoqueBaseViewModel<TViewModel> where TViewModel : SerialViewModelBase
    {
        public TipoEstoqueSerialViewModel(EstoqueSerialDto estoqueDto) : base(estoqueDto)
        {
        }

        private EstoqueSerialDto Estoque => Dto as EstoqueSerialDto;

        /// <summary>
        /// The count prefers the serials of _estoqueProdutoEmpresa when it is an EstoqueSerialDto;
        /// otherwise it counts this view model's own Dto.
        /// </summary>
        public override string Descricao => $"Seriais cadastrados: {((_estoqueProdutoEmpresa as EstoqueSerialDto)?.Seriais.Count() ?? Estoque.Seriais.Count())}";

        public override string Titulo => "Seriais";

        public override ISelecaoCommandParameter ObterCommandParameter()
        {
            return new SelecaoViewModelCommandParameter<EstoqueSerialDto>("SerialFichaView", estoqueSerialDto =>
            {
                // Unlike the lot type, this keeps every returned serial, with no validation and no
                // filtering by quantity.
                Estoque.Seriais = estoqueSerialDto.Seriais;

                Quantidade = estoqueSerialDto.Quantidade;

                VerificarEstoque((IEstoque)ViewModel);

                SetarQuantidade?.Invoke();

                // These are raised after Quantidade, VerificarEstoque and SetarQuantidade, so the
                // bindings reread values that are already updated.
                RaisePropertyChanged(() => Descricao);
                RaisePropertyChanged(() => EstoqueCommandParameter);
            }, nameof(SerialViewModelBase), ViewModel, isDialog: true);
        }
    }
}
