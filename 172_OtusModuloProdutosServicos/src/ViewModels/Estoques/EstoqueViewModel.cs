/*
 * Builds the stock editor for a non-medicine product. It creates the stock-kind combo from the
 * DTO. When the DTO is exactly a lot, grade or serial stock, it selects the combo entry whose
 * Descricao equals the DTO's ToText, then hands over to the base projection.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Estoques
{
    public class EstoqueViewModel : EstoqueBaseViewModel
    {
        public EstoqueViewModel(EstoqueDto estoqueDto, TipoProdutoServico tipo)
            : base(estoqueDto, tipo)
        {
        }

        public override void ProjectedAsViewModel()
        {
            TiposEstoque = new TipoEstoqueLoteComboBoxViewModel(Dto);
            // These are exact-type checks; for any other stock DTO no entry is positioned here.
            if (HelperObject.IsExactlyObject<EstoqueLoteDto>(Dto))
                TiposEstoque.Posicionar(x => x.Descricao.Equals(Dto.ToText));

            if (HelperObject.IsExactlyObject<EstoqueGradeDto>(Dto))
                TiposEstoque.Posicionar(x => x.Descricao.Equals(Dto.ToText));

            if (HelperObject.IsExactlyObject<EstoqueSerialDto>(Dto))
                TiposEstoque.Posicionar(x => x.Descricao.Equals(Dto.ToText));

            base.ProjectedAsViewModel();
        }
    }
}
