using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Medicamentos
{
    /// <summary>
    /// Offers Sim, Nao and Nulo and preselects the DTO's option by code. Unlike the other combos,
    /// the null-object DTO selects the last entry, Nulo.
    /// </summary>
    public class UsoProlongadoComboBoxViewModel : Lista<UsoProlongado>
    {
        public UsoProlongadoComboBoxViewModel(UsoProlongadoDto usoProlongadoDto)
        {
            Adicionar(new Sim());
            Adicionar(new Nao());
            Adicionar(new Nulo());

            if (usoProlongadoDto.Is<UsoProlongadoDtoNull>())
                PosicionarNoUltimo();
            else
                Posicionar(x => x.Codigo.Equals(usoProlongadoDto.Codigo));
        }

        /// <summary>
        /// Rebuilds a UsoProlongadoDto from the selected item.
        /// </summary>
        public UsoProlongadoDto Dto()
        {
            return new UsoProlongadoDto
            {
                Codigo = ItemSelecionado.Codigo,
                Descricao = ItemSelecionado.Descricao
            };
        }
    }
}
