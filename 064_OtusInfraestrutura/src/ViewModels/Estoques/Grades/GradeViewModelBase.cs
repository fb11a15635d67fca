/*
 * Abstract grade view model whose subclass supplies the item view models through CriarItensGrade;
 * ProjectedAsViewModel loads them into ItensGrade and projects each one. Searching hides items by
 * removing them from ItensGrade into a private list, and the next search or a clear adds them
 * back. The sort commands rebuild ItensGrade in a new order. AtualizarDto clears any search first,
 * then writes every item into a new GradeDto.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Otus.Infraestrutura.ViewModels.Estoques.Grades.ItensGradeViewModel;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades
{
    public abstract class GradeViewModelBase : ViewModelDtoBase<EstoqueGradeDto>
    {
        /// <summary>
        /// Items removed by the last search; it is null before any search and after LimparPesquisa.
        /// </summary>
        private IEnumerable<ItemGradeViewModelBase> _itensGradeNaoPesquisados;

        /// <summary>
        /// This constructor creates no commands, so every ICommand property stays unset; only the
        /// dto constructor wires them.
        /// </summary>
        protected GradeViewModelBase() : base(new EstoqueGradeDto())
        {
        }

        protected GradeViewModelBase(EstoqueGradeDto dto) : base(dto)
        {
            PesquisarCommand = new DelegateCommand(Pesquisar, PodePesquisar);
            LimparCommand = new DelegateCommand(LimparPesquisa, () => Pesquisando);
            OrdenarLinhaCommand = new DelegateCommand(OrdenarLinha, () => PodeOrdenar());
            OrdenarColunaCommand = new DelegateCommand(OrdenarColuna, () => PodeOrdenar());
            OrdenarCodigoBarrasCommand = new DelegateCommand(OrdenarCodigoBarras, () => PodeOrdenar());
        }

        /// <summary>
        /// Search is enabled when a list exists and it is Valido, or when a previous search has
        /// hidden items, whatever Valido is.
        /// </summary>
        private bool PodePesquisar()
        {
            return ItensGrade.IsNotNull() &&
                   (ItensGrade.Valido ||
                    _itensGradeNaoPesquisados.ToListEmptyWhenNull().Any());
        }

        /// <summary>
        /// Sorting needs at least one item, and Dto.PodeAdicionarEstoqueInicial must be true.
        /// </summary>
        private bool PodeOrdenar()
        {
            return (ItensGrade?.Itens?.Any()).GetValueOrDefault() && Dto.PodeAdicionarEstoqueInicial;
        }

        private void Pesquisar()
        {
            // Hidden items are put back first, so each search filters the full set and not just
            // what the last search left.
            if (_itensGradeNaoPesquisados.ToListEmptyWhenNull().Any())
            {
                ItensGrade.Adicionar(_itensGradeNaoPesquisados);
            }

            // ToList captures the matches before any Remover call, so the removal loop does not
            // enumerate a query over the collection it changes.
            _itensGradeNaoPesquisados =
                ItensGrade.Itens.Where(
                    x =>
                    {
                        // An item is hidden only when none of its InformacoesPesquisa strings
                        // contains the text; for example "Azul" becomes "azul", so an item with
                        // "azul claro" stays and one with only "verde" is hidden.
                        var informacaoDigitada = InformacaoPesquisa.RemoveDiacritics().ToLower();
                        return !x.InformacoesPesquisa.Any(i => i.StartsWith(informacaoDigitada)) &&
                               !x.InformacoesPesquisa.Any(i => i.Contains(informacaoDigitada));
                    })
                    .ToList();

            foreach (var itemGradeViewModelBase in _itensGradeNaoPesquisados)
            {
                ItensGrade.Remover(itemGradeViewModelBase);
            }
            ItensGrade.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Restores every hidden item and resets the search text and flag.
        /// </summary>
        private void LimparPesquisa()
        {
            InformacaoPesquisa = string.Empty;
            Pesquisando = false;
            ItensGrade.Adicionar(_itensGradeNaoPesquisados);
            ItensGrade.PosicionarNoPrimeiro();
            _itensGradeNaoPesquisados = null;
        }

        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }

        public bool Pesquisando
        {
            get { return GetProperty(() => Pesquisando); }
            set { SetProperty(() => Pesquisando, value); }
        }

        public Visibility QuantidadeDisponivelVisivel {
            // Collapsed when ItensGrade is null or every item is an ItemGradeCadastroViewModel;
            // one item of any other type makes it visible.
            get { return (ItensGrade?.Itens.All(x => x.Is<ItemGradeCadastroViewModel>()) ?? true) ? Visibility.Collapsed : Visibility.Visible; }
        }

        public Lista<ItemGradeViewModelBase> ItensGrade
        {
            get { return GetProperty(() => ItensGrade); }
            set { SetProperty(() => ItensGrade, value); }
        }

        /// <summary>
        /// The sort builds a new Lista and assigns it, so bindings get a new instance instead of a
        /// reordered one.
        /// </summary>
        public void OrdenarLinha()
        {
            Lista<ItemGradeViewModelBase> itensAntigo = ItensGrade;
            ItensGrade = new Lista<ItemGradeViewModelBase>();
            ItensGrade.Adicionar(itensAntigo.Itens.OrderBy(x => x.Dto.Linha.Descricao).ToListEmptyWhenNull());
            RaisePropertyChanged(() => ItensGrade);
        }

        public void OrdenarColuna()
        {
            Lista<ItemGradeViewModelBase> itensAntigo = ItensGrade;
            ItensGrade = new Lista<ItemGradeViewModelBase>();
            ItensGrade.Adicionar(itensAntigo.Itens.OrderBy(x => x.Dto.Coluna.Descricao).ToListEmptyWhenNull());
            RaisePropertyChanged(() => ItensGrade);
        }

        public void OrdenarCodigoBarras()
        {
            Lista<ItemGradeViewModelBase> itensAntigo = ItensGrade;
            ItensGrade = new Lista<ItemGradeViewModelBase>();
            ItensGrade.Adicionar(itensAntigo.Itens.OrderBy(x => x.Dto.CodigoBarras).ToListEmptyWhenNull());
            RaisePropertyChanged(() => ItensGrade);
        }

        /// <summary>
        /// Must run before the search, sort or save members, which all read ItensGrade.Itens.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            ItensGrade = new Lista<ItemGradeViewModelBase>();
            var itensGradeViewModelBase = CriarItensGrade();
            ItensGrade.Adicionar(itensGradeViewModelBase.ToListEmptyWhenNull());
            ProdutosGradeProjectedAsViewModel();
        }

        protected void ProdutosGradeProjectedAsViewModel()
        {
            foreach (var item in ItensGrade.Itens)
            {
                item.ProjectedAsViewModel();
            }
        }

        /// <summary>
        /// The search is cleared first so hidden items are back in ItensGrade and are saved too;
        /// without it they would be dropped from Grades.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            LimparPesquisa();

            EstoqueGradeDto estoqueGradeDto = dto as EstoqueGradeDto;

            if (estoqueGradeDto.IsNull())
            {
                return;
            }

            // Grades is replaced wholesale, with one GradeDto per item in the current list order.
            estoqueGradeDto.Grades = ItensGrade.Itens.Select(gradeViewModelBase =>
                                                             {
                                                                 GradeDto gradeDto = new GradeDto();
                                                                 gradeViewModelBase.AtualizarDto(ref gradeDto);
                                                                 return gradeDto;
                                                             })
                                               .ToListEmptyWhenNull();
        }

        public ICommand PesquisarCommand { get; set; }
        public ICommand LimparCommand { get; set; }
        public ICommand OrdenarLinhaCommand { get; set; }
        public ICommand OrdenarColunaCommand { get; set; }
        public ICommand OrdenarCodigoBarrasCommand { get; set; }
        protected abstract IEnumerable<ItemGradeViewModelBase> CriarItensGrade();
    }
}
