/*
 * Emission-type combo variant whose Dto() always returns a new TipoEmissaoDtoNull, whatever is
 * selected, while still being built from the given list of emission types.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels.TiposEmissao
{
    public class TipoEmissaoComboBoxNullViewModel : TipoEmissaoComboBoxViewModel
    {
        public TipoEmissaoComboBoxNullViewModel(IEnumerable<TipoEmissaoDto> dto) : base(dto)
        {
        }

        public override TipoEmissaoDto Dto()
        {
            return new TipoEmissaoDtoNull();
        }
    }
}
