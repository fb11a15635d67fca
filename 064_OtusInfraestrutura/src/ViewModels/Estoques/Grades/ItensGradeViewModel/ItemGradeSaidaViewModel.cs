/*
 * Grid item for a stock output, whose serial editor is a SerialSaidaViewModel tied to the
 * product's serial stock. Opening that editor also requires product stock above zero. Each change
 * to a non-serial quantity is checked against the product stock. When negative stock is not
 * allowed, an excess shows a warning and resets the quantity to zero.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades.ItensGradeViewModel
{
    public class ItemGradeSaidaViewModel : ItemGradeViewModelBase<SerialSaidaViewModel>
    {
        public ItemGradeSaidaViewModel(GradeDto dto, EstoqueDto estoque)
            : base(dto)
        {
            Estoque = estoque ?? (!Dto.Estoque.IsNormal
                                      ? new EstoqueSerialDto { Id = Dto.Estoque.Id }
                                      : new EstoqueDto { Id = Dto.Estoque.Id });
        }

        protected override SerialSaidaViewModel CriarSerialViewModel(EstoqueSerialDto estoqueSerialDto)
        {
            var serialSaidaViewModel = new SerialSaidaViewModel(estoqueSerialDto);
            // The cast yields null when the product stock is not serial.
            serialSaidaViewModel.SetarEstoqueProdutoEmpresa(Dto.Estoque as EstoqueSerialDto);
            return serialSaidaViewModel;
        }

        protected override bool PodeNavegarSerialViewModel()
        {
            return base.PodeNavegarSerialViewModel() && Dto.Estoque.Quantidade > 0;
        }

        public override decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value, ValidarQuantidade); }
        }

        private void ValidarQuantidade()
        {
            // Serial quantities come from the serial editor callback and are not checked here.
            if (Estoque is EstoqueSerialDto)
                return;

            // Example: product stock 5, entered 7, negative stock off: a warning is shown and
            // Quantidade becomes 0; that change reruns this method, which stops at the zero check.
            if (DadosSistema.ConfiguracaoDto.Saida.PermitirEstoqueNegativo.Valor ||
                Quantidade == 0 ||
                Quantidade <= Dto.Estoque.Quantidade)
                return;

            var estoqueReferencia = Dto.CodigoBarras;
            DialogoFactory.MostrarDialogoConfirma(string.Format("O item da grade '{0}' atingiu estoque negativo!", estoqueReferencia), true);
            Quantidade = 0;
        }

        public override void ProjectedAsViewModel()
        {
            CodigoBarras = Dto.CodigoBarras;
            // Setting Quantidade here also passes through ValidarQuantidade.
            Quantidade = Estoque.Quantidade;
            RaisePropertyChanged(() => QuantidadeReadOnly);
        }
    }
}
