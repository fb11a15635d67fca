/*
 * Grid item for the product registration screen: editable, with SerialCadastroViewModel as its
 * serial editor, and quantity locked when the stock is serial or initial stock cannot be added.
 * SetarLinhaColuna swaps an unsaved row or column for the entry of the same description in a given
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades.ItensGradeViewModel
{
    public class ItemGradeCadastroViewModel : ItemGradeViewModelBase<SerialCadastroViewModel>, IItemGradeEntrada
    {
        public ItemGradeCadastroViewModel(GradeDto dto)
            : base(dto)
        {
        }

        protected override SerialCadastroViewModel CriarSerialViewModel(EstoqueSerialDto estoqueSerialDto)
        {
            return new SerialCadastroViewModel(estoqueSerialDto);
        }

        public override bool QuantidadeReadOnly
        {
            get { return Estoque is EstoqueSerialDto || !Dto.Estoque.PodeAdicionarEstoqueInicial; }
        }

        public void SetarLinhaColuna(IEnumerable<LinhaColunaDto> linhasColunas)
        {
            // When IsTransient() is true the row is replaced by the first entry with exactly the
            // same Descricao, or by null if none matches; otherwise it is kept.
            Dto.Linha = Dto.Linha.IsTransient() ? linhasColunas.FirstOrDefault(x => x.Descricao == Dto.Linha.Descricao) : Dto.Linha;
            Dto.Coluna = Dto.Coluna.IsTransient() ? linhasColunas.FirstOrDefault(x => x.Descricao == Dto.Coluna.Descricao) : Dto.Coluna;
        }
    }
}
