/*
 * Editable form over one ItemLancamentoViewModel. Its constructor adds a single tab, which wraps a
 * new ItemExtratoViewModel built over the same dto.
 */
namespace Otus.Modulo.MovimentosConta.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class ItemExtratoFormulario : FormularioEditavel<ItemLancamentoViewModel>
    {
        public ItemExtratoFormulario(ItemLancamentoViewModel dto) : base(dto)
        {
            AdicionarProjetarAbas(new ItemExtratoAbaViewModel(new ItemExtratoViewModel(dto)));
        }
    }
}
