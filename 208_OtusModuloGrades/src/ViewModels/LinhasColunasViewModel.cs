/*
 * Base view model for editing the rows or columns of a grid: it keeps a list of registered entries
 * and a list of selected entries inside LinhasColunas, whose storage subclasses supply.
 * ProjectedAsViewModel fills the registered list from the GradeDto; the commands search, sort and
 * add entries; AjustarGrade removes from the registered list whatever is already selected.
 * AtualizarDto writes the union of both lists back into the GradeDto. Any change raised by
 * LinhasColunas is raised again as a change of the LinhasColunas property itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Grades.ViewModels
{
    public abstract class LinhasColunasViewModel : ViewModelDtoBase<GradeDto>
    {
        #region Fields
        protected readonly Action<string, Action<LinhaColunaDto>> PesquisarLinhaColuna;
        /// <summary>
        /// False at start, so the first sort is ascending by Descricao; OrdenarItens flips it after
        /// each run, so successive calls alternate ascending and descending.
        /// </summary>
        private bool _ordernarInverter;
        #endregion

        #region Constructors
        protected LinhasColunasViewModel(GradeDto dto, Action<string, Action<LinhaColunaDto>> pesquisarLinhaColuna)
            : base(dto)
        {
            PesquisarLinhaColuna = pesquisarLinhaColuna;
            // The abstract property is set here, so the subclass's storage is used already during
            // construction; the subscription re-raises inner changes as LinhasColunas changes.
            LinhasColunas = new LinhasColunas();
            LinhasColunas.PropertyChanged += LinhasColunasOnPropertyChanged;

            PesquisarCommand = new DelegateCommand(PesquisarItens);
            LimparCommand = new DelegateCommand(LimparPesquisa);

            OrdenarItensCommand = new DelegateCommand(OrdenarItens);
        }
        #endregion

        #region Methods
        #region Ordenar
        private void OrdenarItens()
        {
            // ToList takes a sorted copy before Limpar empties the registered list, so the refill
            // does not read from the list being cleared; reversing the ascending copy gives
            // descending order.
            var itensOrdenados = LinhasColunas.LinhasColunasCadastradas.Itens.OrderBy(x => x.Descricao).ToList();

            if (_ordernarInverter)
                itensOrdenados.Reverse();

            LinhasColunas.LinhasColunasCadastradas.Limpar();
            LinhasColunas.LinhasColunasCadastradas.Adicionar(itensOrdenados);
            RaisePropertyChanged(() => LinhasColunas);
            LinhasColunas.LinhasColunasCadastradas.PosicionarNoPrimeiro();
            _ordernarInverter = !_ordernarInverter;
        }
        #endregion
        #region Pesquisar
        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }
        #endregion

        public string LinhaColuna
        {
            get { return GetProperty(() => LinhaColuna); }
            set { SetProperty(() => LinhaColuna, value); }
        }

        public string DescricaoLinhaColuna
        {
            get { return GetProperty(() => DescricaoLinhaColuna); }
            // Each change reruns the search, which reads InformacaoPesquisa and not this value.
            set { SetProperty(() => DescricaoLinhaColuna, value, ChangedCallback); }
        }

        private void ChangedCallback()
        {
            PesquisarItens();
        }

        #region Commands

        public System.Windows.Input.ICommand PesquisarCommand { get; }

        private void PesquisarItens()
        {
            // Null becomes empty, accents are stripped and case is lowered; an empty term matches
            // every description, since StartsWith with an empty string is true.
            var informacao = HelperString.RemoveDiacritics(HelperString.ToStringEmptyWhenNull(InformacaoPesquisa))
                .ToLowerInvariant();

            LinhasColunas.LinhasColunasCadastradas.Posicionar(x => x.Descricao.ToLower().StartsWith(informacao));
        }

        public System.Windows.Input.ICommand LimparCommand { get; }

        private void LimparPesquisa()
        {
            // Clearing the term and searching again with the empty string positions on the first
            // description that starts with it.
            InformacaoPesquisa = string.Empty;
            PesquisarItens();
        }

        #endregion

        public override void ProjectedAsViewModel()
        {
            LinhasColunas.LinhasColunasCadastradas.Adicionar(Dto.LinhasColunas);
        }

        private void LinhasColunasOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => LinhasColunas);
        }
        #endregion

        public abstract LinhasColunas LinhasColunas { get; set; }

        public System.Windows.Input.ICommand AdicionarCommand
        {
            // A new command object is built on each read; it runs only when
            // PodeAdicionarLinhaColuna accepts the text passed as parameter.
            get { return new DelegateCommand<string>(AdicionarLinhaColuna, PodeAdicionarLinhaColuna, true); }
        }

        private void AdicionarLinhaColuna(string descricao)
        {
            var linhaColunaDto = new LinhaColunaDto { Descricao = descricao };
            LinhasColunas.LinhasColunasCadastradas.Adicionar(linhaColunaDto);
            // Clearing the input also fires ChangedCallback, so the search runs again; the event
            // afterwards hands the new entry to any listeners.
            DescricaoLinhaColuna = string.Empty;
            OnCadastrouLinhaColuna(linhaColunaDto);
        }

        private bool PodeAdicionarLinhaColuna(string descricao)
        {
            // Rejects blank text and any description already present in the registered or selected
            // list when compared without accents and case; for example "Médio" is refused if
            // "medio" exists.
            return !string.IsNullOrWhiteSpace(descricao) &&
                   !ObterLinhasColunas().Any(x => HelperString.RemoveDiacritics(x.Descricao).ToLower().Equals(HelperString.RemoveDiacritics(descricao).ToLower()));
        }

        public void AjustarGrade()
        {
            // The loop enumerates this copy so Remover can change the registered list inside it;
            // matching against selected entries is exact and case-sensitive on Descricao.
            List<LinhaColunaDto> linhasCadastradas = new List<LinhaColunaDto>(LinhasColunas.LinhasColunasCadastradas.Itens);

            foreach (LinhaColunaDto linhaColunaDto in
                from selecionada in LinhasColunas.LinhasColunasSelecionadas.Itens
                from cadastrada in linhasCadastradas.Where(cadastrada => cadastrada.Descricao.Equals(selecionada.Dto.Descricao))
                select cadastrada)
            {
                LinhasColunas.LinhasColunasCadastradas.Remover(linhaColunaDto);
            }
            LinhasColunas.LinhasColunasCadastradas.PosicionarNoPrimeiro();
            // After the removals the cursor returns to the first item and the selected list
            // announces its current items.
            LinhasColunas.LinhasColunasSelecionadas.OnAlterouEvent(LinhasColunas.LinhasColunasSelecionadas.Itens);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var gradeDto = dto as GradeDto;
            if (HelperObject.IsNull(gradeDto)) return;
            // The DTO receives registered and selected entries together, as merged by
            // ObterLinhasColunas.
            gradeDto.LinhasColunas = ObterLinhasColunas();
        }

        #region Evento

        public event EventHandler<LinhaColunaDto> CadastrouLinhaColuna;
        #endregion

        private IEnumerable<LinhaColunaDto> ObterLinhasColunas()
        {
            // Union merges both lists and drops repeats under LinhaColunaDto equality.
            return LinhasColunas.LinhasColunasCadastradas.Itens.Union(LinhasColunas.LinhasColunasSelecionadas.Itens.Select(x => x.Dto));
        }

        protected virtual void OnCadastrouLinhaColuna(LinhaColunaDto e)
        {
            CadastrouLinhaColuna?.Invoke(this, e);
        }

        /// <summary>
        /// Its signature matches CadastrouLinhaColuna, so it can be attached as a handler; it adds
        /// the received entry to the registered list.
        /// </summary>
        public void SetarLinhaColunaCadastradaEvent(object sender, LinhaColunaDto linhaColunaDto)
        {
            LinhasColunas.LinhasColunasCadastradas.Adicionar(linhaColunaDto);
        }

        public override void Dispose()
        {
            LinhasColunas.PropertyChanged -= LinhasColunasOnPropertyChanged;
            // Removing a handler that was never attached has no effect in C#.
            CadastrouLinhaColuna -= SetarLinhaColunaCadastradaEvent;
            base.Dispose();
        }


        #region Commands

        public System.Windows.Input.ICommand OrdenarItensCommand { get; }

        #endregion
    }
}
