/*
 * Offers two packaging units, Caixa and Frasco, and preselects the one matching the DTO's code, or
 * Caixa when the DTO is the null-object; Dto() rebuilds a UnidadeMedidaMedicamentoDto from the
 * selection.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Medicamentos
{
    public class UnidadeMedidaMedicamentoComboBoxViewModel : Lista<UnidadeMedidaMedicamento>
    {
        public UnidadeMedidaMedicamentoComboBoxViewModel(UnidadeMedidaMedicamentoDto unidadeMedidaMedicamentoDto)
        {
            Adicionar(new Caixa());
            Adicionar(new Frasco());

            if (unidadeMedidaMedicamentoDto.Is<UnidadeMedidaMedicamentoDtoNull>())
                PosicionarNoPrimeiro();
            else
                Posicionar(x => x.Codigo.Equals(unidadeMedidaMedicamentoDto.Codigo));
        }

        /// <summary>
        /// Called by MedicamentoViewModel.AtualizarDto to write the chosen unit back into the
        /// medicine.
        /// </summary>
        public UnidadeMedidaMedicamentoDto Dto()
        {
            return new UnidadeMedidaMedicamentoDto
            {
                Codigo = ItemSelecionado.Codigo,
                Descricao = ItemSelecionado.Descricao
            };
        }
    }
}
