/*
 * Backs a form that builds one new grid item for an EstoqueGradeDto: the user picks a row and a
 * column from two lists seeded with the same LinhasColunas entries, may type new entries, and sets
 * a barcode. Typed entries are refused when blank or when they duplicate an existing description,
 * ignoring accents and case. An accepted entry is added to both lists as one shared object. Save
 * and cancel run delegates supplied by the caller and are enabled only when mostrarBotoes is true.
 * AtualizarDto writes the selections into Grade and appends Grade to the DTO's Grades.
 */
using System;
using System.Windows.Input;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Collections.Generic;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades
{
    public class ItemGradeFichaViewModel : ViewModelDtoBase<EstoqueGradeDto>
    {
        public ItemGradeFichaViewModel(EstoqueGradeDto estoque,
                                       Action<GradeDto> salvarItemGrade,
                                       Action cancelar,
                                       bool mostrarBotoes = true,
                                       string codigoBarras = null,
                                       string descricaoFornecedor = null)
            : base(estoque)
        {
            // Grade has to exist before CodigoBarras is set below, because the CodigoBarras setter
            // copies the value into Grade.CodigoBarras.
            Grade = new GradeDto();
            // mostrarBotoes is captured here, so the enabled state of save and cancel is fixed for
            // the life of the view model.
            SalvarItemGradeCommand = new DelegateCommand<GradeDto>(salvarItemGrade, o => mostrarBotoes);
            AdicionarLinhaColunaCommand = new DelegateCommand<string>(AdicionarLinhaColuna, PodeAdicionarLinhaColuna);
            CancelarCommand = new DelegateCommand(cancelar, () => mostrarBotoes);
            CodigoBarras = codigoBarras.ToStringEmptyWhenNull();
            DescricaoFornecedor = descricaoFornecedor.ToStringEmptyWhenNull();
        }

        private bool PodeAdicionarLinhaColuna(string arg)
        {
            // Blank text is refused, and so is any text matching a row or column description once
            // accents are removed and case is lowered; for example "Médio" is rejected when
            // "medio" exists.
            return !string.IsNullOrWhiteSpace(arg) &&
                   !Linhas.Itens.Union(Colunas.Itens)
                          .Any(x => x.Descricao.RemoveDiacritics().ToLower()
                                     .Equals(arg.RemoveDiacritics().ToLower()));
        }

        private void AdicionarLinhaColuna(string textLinhaColuna)
        {
            // The same instance goes into both lists, so a typed entry can be chosen as a row and
            // as a column and stays a single object.
            var linhaColunaDto = new LinhaColunaDto { Descricao = textLinhaColuna };
            Linhas.Adicionar(linhaColunaDto);
            Colunas.Adicionar(linhaColunaDto);
            // Resets the typed text so the input is ready for the next entry.
            DescricaoLinhaColuna = string.Empty;
        }

        public ICommand SalvarItemGradeCommand { get; set; }
        public ICommand AdicionarLinhaColunaCommand { get; set; }
        public ICommand CancelarCommand { get; set; }

        public GradeDto Grade
        {
            get { return GetProperty(() => Grade); }
            set { SetProperty(() => Grade, value); }
        }

        public string CodigoBarras
        {
            get { return GetProperty(() => CodigoBarras); }
            // The change callback keeps Grade.CodigoBarras in step with this property whenever it
            // changes.
            set { SetProperty(() => CodigoBarras, value, () => Grade.CodigoBarras = CodigoBarras); }
        }

        public string DescricaoFornecedor
        {
            get { return GetProperty(() => DescricaoFornecedor); }
            set { SetProperty(() => DescricaoFornecedor, value); }
        }

        public string DescricaoLinhaColuna
        {
            get { return GetProperty(() => DescricaoLinhaColuna); }
            set { SetProperty(() => DescricaoLinhaColuna, value); }
        }

        public Lista<LinhaColunaDto> Linhas
        {
            get { return GetProperty(() => Linhas); }
            set { SetProperty(() => Linhas, value); }
        }

        public Lista<LinhaColunaDto> Colunas
        {
            get { return GetProperty(() => Colunas); }
            set { SetProperty(() => Colunas, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Rows and columns are both built from Dto.LinhasColunas, so every existing entry is
            // offered on both axes.
            Linhas = new Lista<LinhaColunaDto>();
            Linhas.Adicionar(Dto.LinhasColunas);
            Linhas.PosicionarNoPrimeiro();

            Colunas = new Lista<LinhaColunaDto>();
            Colunas.Adicionar(Dto.LinhasColunas);
            Colunas.PosicionarNoPrimeiro();

            Grade.Estoque = new EstoqueDto();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var estoqueGrade = dto as EstoqueGradeDto;
            if (estoqueGrade.IsNull())
                return;

            // Whatever is selected in each list at save time becomes the item's column and row.
            Grade.Coluna = Colunas.ItemSelecionado;
            Grade.Linha = Linhas.ItemSelecionado;
            // Linhas.Itens holds the seeded entries plus every typed one, the same additions
            // Colunas received.
            estoqueGrade.LinhasColunas = Linhas.Itens;
            // A new list is built from the current Grades with Grade appended, so Grades must not
            // be null; the List constructor throws on a null source.
            estoqueGrade.Grades = new List<GradeDto>(estoqueGrade.Grades) { Grade };
        }
    }
}
