/*
 * Null-object form of the tipo de cobrança combo box: same items, but Dto always returns a new
 * TipoCobrancaDtoNull, whatever is selected.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;

namespace Otus.Modulo.Contas.ViewModels.TiposCobranca
{
    public class TipoCobrancaComboBoxNullViewModel : TipoCobrancaComboBoxViewModel
    {
        public TipoCobrancaComboBoxNullViewModel(IEnumerable<TipoCobrancaDto> dto) : base(dto)
        {
        }

        public override TipoCobrancaDto Dto() => new TipoCobrancaDtoNull();
    }
}
