/*
 * Transmission-type combo variant whose Dto() always returns a new TipoTransmissaoDtoNull,
 * whatever is selected, while still being built from the given list of transmission types.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels.TiposTransmissao
{
    public class TipoTransmissaoComboBoxNullViewModel : TipoTransmissaoComboBoxViewModel
    {
        public TipoTransmissaoComboBoxNullViewModel(IEnumerable<TipoTransmissaoDto> dto) : base(dto)
        {
        }

        public override TipoTransmissaoDto Dto()
        {
            return new TipoTransmissaoDtoNull();
        }
    }
}
