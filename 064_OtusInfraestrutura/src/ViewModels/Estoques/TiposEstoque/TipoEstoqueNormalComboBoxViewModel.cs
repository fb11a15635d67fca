/*
 * Combo-box list that offers at most one normal stock type. An EstoqueDtoNull gets an editable
 * Normal, a stock flagged IsNormal gets a read-only NormalReadOnly, and any other stock gets
 * nothing. The first entry is then selected, and Dto() returns that entry's EstoqueDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque
{
    public class TipoEstoqueNormalComboBoxViewModel : Lista<TipoEstoque>
    {
        public TipoEstoqueNormalComboBoxViewModel(EstoqueDto estoqueDto)
        {
            if (HelperObject.Is<EstoqueDtoNull>(estoqueDto))
                AdicionarProjetar(new Normal(HelperObject.IsNot<EstoqueDtoNull>(estoqueDto) ? estoqueDto : new EstoqueDto()));
            else
                if (estoqueDto.IsNormal)
                    AdicionarProjetar(new NormalReadOnly(estoqueDto));

            PosicionarNoPrimeiro();
        }

        public void AdicionarProjetar(TipoEstoque tipoEstoque)
        {
            tipoEstoque.ViewModelBase.ProjectedAsViewModel();
            Adicionar(tipoEstoque);
        }

        public EstoqueDto Dto()
        {
            return ItemSelecionado.EstoqueDto;
        }
    }
}
