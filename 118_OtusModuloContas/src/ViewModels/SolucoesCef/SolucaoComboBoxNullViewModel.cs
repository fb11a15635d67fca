/*
 * Null-object form of the Solução combo box: it keeps the same items, but Dto always returns a new
 * SolucaoDtoNull.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;

namespace Otus.Modulo.Contas.ViewModels.SolucoesCef
{
    public class SolucaoComboBoxNullViewModel : SolucaoComboBoxViewModel
    {
        public SolucaoComboBoxNullViewModel(IEnumerable<SolucaoDto> dto) : base(dto)
        {
        }

        public override SolucaoDto Dto() => new SolucaoDtoNull();
    }
}
