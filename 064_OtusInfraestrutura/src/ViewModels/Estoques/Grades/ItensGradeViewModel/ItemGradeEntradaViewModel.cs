/*
 * Grid item for a stock entry, with a SerialCadastroViewModel as serial editor. Its Estoque is the
 * one passed in, or a fresh stock object carrying only the product stock's Id.
 * ProjectedAsViewModel takes the quantity from that Estoque rather than from Dto.Estoque as the
 * base does.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades.ItensGradeViewModel
{
    using Seriais = Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel;

    public class ItemGradeEntradaViewModel : ItemGradeViewModelBase<SerialViewModelBase>, IItemGradeEntrada
    {
        public ItemGradeEntradaViewModel(GradeDto dto, EstoqueDto estoque = null)
            : base(dto)
        {
            // With no estoque given, a non-normal product stock gets an EstoqueSerialDto, which
            // makes QuantidadeReadOnly true and is reused by the serial command.
            Estoque = estoque ?? (!dto.Estoque.IsNormal
                                      ? new EstoqueSerialDto { Id = dto.Estoque.Id }
                                      : new EstoqueDto { Id = dto.Estoque.Id });
        }

        protected override SerialViewModelBase CriarSerialViewModel(EstoqueSerialDto estoqueSerialDto)
        {
            return new Seriais.SerialCadastroViewModel(estoqueSerialDto);
        }

        public void SetarLinhaColuna(IEnumerable<LinhaColunaDto> linhasColunas)
        {
            // As on registration, an unsaved row or column is replaced by the first entry with
            // equal Descricao, or null if none matches.
            Dto.Linha = Dto.Linha.IsTransient() ? linhasColunas.FirstOrDefault(x => x.Descricao == Dto.Linha.Descricao) : Dto.Linha;
            Dto.Coluna = Dto.Coluna.IsTransient() ? linhasColunas.FirstOrDefault(x => x.Descricao == Dto.Coluna.Descricao) : Dto.Coluna;
        }

        public override void ProjectedAsViewModel()
        {
            CodigoBarras = Dto.CodigoBarras;
            Quantidade = Estoque.Quantidade;
            RaisePropertyChanged(() => QuantidadeReadOnly);
        }
    }
}
