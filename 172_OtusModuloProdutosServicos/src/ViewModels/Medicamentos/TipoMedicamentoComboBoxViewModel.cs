/*
 * Offers three medicine types in fixed order and preselects the one whose code matches the given
 * DTO, falling back to the first, Similar, when the DTO is the null-object; Dto() turns the
 * selection back into a new TipoMedicamentoDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamento;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Medicamentos
{
    public class TipoMedicamentoComboBoxViewModel : Lista<TipoMedicamento>
    {
        public TipoMedicamentoComboBoxViewModel(TipoMedicamentoDto tipoMedicamentoDto)
        {
            Adicionar(new Similar());
            Adicionar(new Generico());
            Adicionar(new EticoOuMarca());

            if(tipoMedicamentoDto.Is<TipoMedicamentoDtoNull>())
                PosicionarNoPrimeiro();
            else
                Posicionar(x => x.Codigo.Equals(tipoMedicamentoDto.Codigo));
        }

        /// <summary>
        /// Copies code and description of the selected item into a new DTO.
        /// </summary>
        public TipoMedicamentoDto Dto()
        {
            return new TipoMedicamentoDto
            {
                Codigo = ItemSelecionado.Codigo,
                Descricao = ItemSelecionado.Descricao
            };
        }
    }
}
