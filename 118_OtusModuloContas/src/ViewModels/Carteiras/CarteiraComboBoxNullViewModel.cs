/*
 * Null-object form of the Carteira combo box: it keeps the same items, but Dto always returns a
 * new CarteiraDtoNull, whatever entry is selected.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;

namespace Otus.Modulo.Contas.ViewModels.Carteiras
{
    public class CarteiraComboBoxNullViewModel : CarteiraComboBoxViewModel
    {
        public CarteiraComboBoxNullViewModel(IEnumerable<CarteiraDto> dto) : base(dto)
        {
        }

        public override CarteiraDto Dto() => new CarteiraDtoNull();
    }
}
