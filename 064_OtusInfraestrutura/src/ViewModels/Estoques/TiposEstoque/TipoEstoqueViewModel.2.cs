/*
 * Chooses and builds the stock type for a product from two stock records. The product-company
 * stock decides the kind (lot, grade, serial or normal), and the movement stock supplies the data.
 * ObterEstoqueDto copies that data into a new DTO of the matching kind that carries the
 * product-company Id. ObterTipoEstoque wraps that DTO in the matching TipoEstoque, built with the
 * generic view model types. ObterComboBox projects that single type and returns it in a one-item
 * list.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;

namespace Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque
{
    public abstract class TipoEstoqueViewModel<TViewModelSerial, TViewModelGrade, TViewModelLote>
        where TViewModelSerial : SerialViewModelBase
        where TViewModelGrade : GradePrincipalViewModelBase
        where TViewModelLote : LoteViewModelBase
    {
        protected readonly EstoqueDto EstoqueMovimentacaoDto;
        /// <summary>
        /// This record decides the stock kind and supplies the Id, and its IsNormal and Id are read
        /// directly, so it must be non-null.
        /// </summary>
        protected readonly EstoqueDto EstoqueProdutoEmpresa;

        protected TipoEstoqueViewModel(EstoqueDto estoqueMovimentacaoDto, EstoqueDto estoqueProdutoEmpresa)
        {
            EstoqueMovimentacaoDto = estoqueMovimentacaoDto;
            EstoqueProdutoEmpresa = estoqueProdutoEmpresa;
        }

        public virtual TipoEstoque ObterTipoEstoque()
        {
            var estoque = ObterEstoqueDto(EstoqueProdutoEmpresa, EstoqueMovimentacaoDto);

            // The checks run in a fixed order: lot, then grade, then serial, then normal.
            TipoEstoque tipoEstoque = null;
            if (HelperObject.Is<EstoqueLoteDto>(EstoqueProdutoEmpresa))
                tipoEstoque = new Lote<TViewModelLote>(estoque as EstoqueLoteDto);

            else if (HelperObject.Is<EstoqueGradeDto>(EstoqueProdutoEmpresa))
                tipoEstoque = new Grade<TViewModelGrade>(estoque as EstoqueGradeDto);

            else if (HelperObject.Is<EstoqueSerialDto>(EstoqueProdutoEmpresa))
                tipoEstoque = new Serial<TViewModelSerial>(estoque as EstoqueSerialDto);

            else if (EstoqueProdutoEmpresa.IsNormal)
                tipoEstoque = new Normal(estoque);

            tipoEstoque.SetarEstoqueProdutoEmpresa(EstoqueProdutoEmpresa);
            return tipoEstoque;
        }

        protected EstoqueDto ObterEstoqueDto(EstoqueDto estoqueProdutoEmpresa, EstoqueDto estoqueMovimentacaoDto)
        {
            // A null movement stock is treated as an empty EstoqueDto, so the kind-specific casts
            // below return null and each list falls back to a new empty one.
            var estoque = HelperObject.IsNull(estoqueMovimentacaoDto) ? new EstoqueDto() : estoqueMovimentacaoDto;

            // The new DTO takes its kind and Id from the product-company stock. If the movement
            // stock is of another kind, its items are dropped; for example, a serial product with
            // a plain movement gets an empty serial list.
            if (HelperObject.Is<EstoqueSerialDto>(estoqueProdutoEmpresa))
                return new EstoqueSerialDto()
                {
                    Id = estoqueProdutoEmpresa.Id,
                    Seriais = (estoque as EstoqueSerialDto)?.Seriais ?? new System.Collections.Generic.List<SerialDto>()
                };

            if (HelperObject.Is<EstoqueGradeDto>(estoqueProdutoEmpresa))
                return new EstoqueGradeDto()
                {
                    Id = estoqueProdutoEmpresa.Id,
                    Grades = (estoque as EstoqueGradeDto)?.Grades ?? new System.Collections.Generic.List<GradeDto>(),
                    LinhasColunas = (estoque as EstoqueGradeDto)?.LinhasColunas ?? new System.Collections.Generic.List<MelriRa.Application.Main.Dto.Cadastros.Grades.LinhaColunaDto>()
                };

            if (HelperObject.Is<EstoqueLoteDto>(estoqueProdutoEmpresa))
                return new EstoqueLoteDto
                {
                    Id = estoqueProdutoEmpresa.Id,
                    Lotes = (estoque as EstoqueLoteDto)?.Lotes ?? new System.Collections.Generic.List<LoteDto>()
                };

            // Only normal stock carries Quantidade; the lot, grade and serial DTOs built above do
            // not copy it.
            return new EstoqueDto()
            {
                Id = estoqueProdutoEmpresa.Id,
                Quantidade = estoque.Quantidade
            };
        }

        public Lista<TipoEstoque> ObterComboBox()
        {
            var lista = new Lista<TipoEstoque>();
            var tipoEstoque = ObterTipoEstoque();
            // The type is projected before it is added, just as
            // TipoEstoqueNormalComboBoxViewModel.AdicionarProjetar does.
            tipoEstoque.ViewModelBase.ProjectedAsViewModel();
            lista.Adicionar(tipoEstoque);
            return lista;
        }
    }
}
