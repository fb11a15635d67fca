/*
 * Offers every TipoItemValueObject.Dados entry except code 9 as a TipoItemDto and picks the
 * starting item from the product DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposItem;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using System.Linq;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class TipoItemComboBoxViewModel : MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<TipoItemDto>
    {
        public TipoItemComboBoxViewModel(ProdutoServicoEmpresaDto dto)
        {
            // ToListEmptyWhenNull is called on the projected sequence before the result is passed
            // to Adicionar.
            Adicionar(TipoItemValueObject.Dados.Where(x => x.Codigo.IsNot(9)).Select(item => new TipoItemDto { Codigo = item.Codigo, Descricao = item.Descricao }).ToListEmptyWhenNull());

            // A positive stored TipoItem.Codigo is used first. Failing that, a new Produzido
            // product targets code 4; otherwise the first entry is used. Example: a transient
            // Produzido product with Codigo 0 is positioned on code 4.
            if (dto.ProdutoServico.TipoItem.Codigo > 0)
                Posicionar(x => x.Codigo == dto.ProdutoServico.TipoItem.Codigo);
            else if (dto.IsTransient() && dto.ProdutoServico.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Produzido)
                Posicionar(x => x.Codigo == 4);
            else
                PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Copies Codigo and Descricao of ItemSelecionado into a new DTO, so a selection must
        /// exist.
        /// </summary>
        public TipoItemDto Dto()
        {
            return new TipoItemDto { Codigo = ItemSelecionado.Codigo, Descricao = ItemSelecionado.Descricao };
        }
    }
}
