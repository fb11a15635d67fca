using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;

namespace Otus.Modulo.Contas.ViewModels.Instrucoes
{
    /// <summary>
    /// Null-object form of the second-instruction combo box: same items, but Dto always returns a
    /// new InstrucaoDtoNull.
    /// </summary>
    public class SegundaInstrucaoComboBoxNullViewModel : SegundaInstrucaoComboBoxViewModel
    {
        public SegundaInstrucaoComboBoxNullViewModel(IEnumerable<InstrucaoDto> dto) : base(dto)
        {
        }

        public override InstrucaoDto Dto() => new InstrucaoDtoNull();
    }
}
