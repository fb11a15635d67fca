/*
 * Null-object form of the espécie combo box: it keeps the same items, but Dto always returns a new
 * EspecieTituloDtoNull, whatever is selected.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;

namespace Otus.Modulo.Contas.ViewModels.EspeciesTitulo
{
    public class EspecieTituloComboBoxNullViewModel : EspecieTituloComboBoxViewModel
    {
        public EspecieTituloComboBoxNullViewModel(IEnumerable<EspecieTituloDto> dto) : base(dto)
        {
        }

        public override EspecieTituloDto Dto() => new EspecieTituloDtoNull();
    }
}
