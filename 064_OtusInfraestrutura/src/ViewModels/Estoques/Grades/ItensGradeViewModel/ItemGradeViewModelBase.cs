/*
 * Shared state for one grid item view model: barcode, quantity, the Estoque object it edits, and
 * flags derived from the concrete type. The non-generic base loads these from a GradeDto and
 * writes them into another in AtualizarDto. The generic base adds the command parameter that opens
 * a serial editor built by the subclass. When that editor returns, the callback replaces Estoque
 * with the serial stock and takes its quantity.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using System.Windows;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades.ItensGradeViewModel
{
    public abstract class ItemGradeViewModelBase : ViewModelDtoBase<GradeDto>
    {
        protected ItemGradeViewModelBase(GradeDto dto) : base(dto)
        {
        }

        public string CodigoBarras
        {
            get { return GetProperty(() => CodigoBarras); }
            set { SetProperty(() => CodigoBarras, value); }
        }

        public virtual decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        public string[] InformacoesPesquisa
        {
            get
            {
                // Search terms are accent-stripped and lower-cased so matching ignores accents and
                // case.
                return new[]
                {
                    Dto.Linha.Descricao.RemoveDiacritics().ToLower(),
                    Dto.Coluna.Descricao.RemoveDiacritics().ToLower(),
                    CodigoBarras.RemoveDiacritics().ToLower()
                };
            }
        }

        public EstoqueDto Estoque { get; protected set; }

        public bool IsReadOnly
        {
            // Only ItemGradeCadastroViewModel and its subclasses are editable; all other items are
            // read-only.
            get { return !(this is ItemGradeCadastroViewModel); }
        }

        public Visibility QuantidadeDisponivelVisivel
        {
            // Available quantity is hidden on registration items and shown on the rest.
            get { return this is ItemGradeCadastroViewModel ? Visibility.Collapsed : Visibility.Visible; }
        }

        public virtual bool QuantidadeReadOnly
        {
            get { return Estoque is EstoqueSerialDto; }
        }

        public override void ProjectedAsViewModel()
        {
            // An EstoqueDtoNull stock is swapped for a new EstoqueDto so Estoque is an object that
            // can be written into; Quantidade still reads Dto.Estoque.
            Estoque = Dto.Estoque.Is<EstoqueDtoNull>() ? new EstoqueDto() : Dto.Estoque;
            CodigoBarras = Dto.CodigoBarras;
            Quantidade = Dto.Estoque.Quantidade;
            RaisePropertyChanged(() => QuantidadeReadOnly);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var itemGrade = dto as GradeDto;
            if (itemGrade.IsNull())
                return;
            itemGrade.Linha = Dto.Linha;
            itemGrade.Coluna = Dto.Coluna;
            itemGrade.CodigoBarras = CodigoBarras;
            // The quantity is stored in Estoque before that same object is handed to the target,
            // so the target ends up sharing this view model's Estoque.
            Estoque.Quantidade = Quantidade;
            itemGrade.Estoque = Estoque;
        }
    }

    public abstract class ItemGradeViewModelBase<T> : ItemGradeViewModelBase where T : SerialViewModelBase
    {
        protected abstract T CriarSerialViewModel(EstoqueSerialDto estoqueSerialDto);

        protected ItemGradeViewModelBase(GradeDto dto)
            : base(dto)
        { }

        public SelecaoCommandParameter<EstoqueSerialDto> SerialCommandParameter
        {
            // Each read builds a new parameter and a new serial view model from the current
            // Estoque.
            get { return SerialCommand(); }
        }

        private SelecaoCommandParameter<EstoqueSerialDto> SerialCommand()
        {
            // A non-serial Estoque is replaced by a new EstoqueSerialDto carrying only the product
            // stock's Id.
            var estoqueSerial = Estoque as EstoqueSerialDto ??
                                new EstoqueSerialDto { Id = Dto.Estoque.Id };
            return new SelecaoViewModelCommandParameter<EstoqueSerialDto>("SerialFichaView", CallbackEstoqueSerial,
                                                   "SerialViewModelBase",
                                                   CriarSerialViewModel(estoqueSerial),
                                                   PodeNavegarSerialViewModel());
        }

        protected virtual bool PodeNavegarSerialViewModel()
        {
           // Navigation is allowed for serial product stock, or when initial stock may be added.
           return Dto.Estoque is EstoqueSerialDto || Dto.Estoque.PodeAdicionarEstoqueInicial;
        }

        private void CallbackEstoqueSerial(EstoqueSerialDto estoqueSerialDto)
        {
            Estoque = estoqueSerialDto;
            Quantidade = estoqueSerialDto.Quantidade;
            // These notifications make bindings rebuild the serial parameter around the new serial
            // Estoque and re-read QuantidadeReadOnly, which the shown rules now report as true.
            RaisePropertyChanged(() => SerialCommandParameter);
            RaisePropertyChanged(() => QuantidadeReadOnly);
        }
    }
}
