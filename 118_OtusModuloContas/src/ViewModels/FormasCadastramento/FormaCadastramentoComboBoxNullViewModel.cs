/*
 * Null-object form of the forma de cadastramento combo box: it keeps the same items, but Dto
 * always returns a new FormaCadastramentoDtoNull, whatever entry is selected.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;

namespace Otus.Modulo.Contas.ViewModels.FormasCadastramento
{
    public class FormaCadastramentoComboBoxNullViewModel : FormaCadastramentoComboBoxViewModel
    {
        public FormaCadastramentoComboBoxNullViewModel(IEnumerable<FormaCadastramentoDto> dto) : base(dto)
        {
        }

        public override FormaCadastramentoDto Dto() => new FormaCadastramentoDtoNull();
    }
}
