/*
 * Null-object form of the tipo de distribuição combo box: it keeps the same items, but Dto always
 * returns a new TipoDistribuicaoDtoNull, whatever is selected.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;

namespace Otus.Modulo.Contas.ViewModels.TiposDistribuicao
{
    public class TipoDistribuicaoComboBoxNullViewModel : TipoDistribuicaoComboBoxViewModel
    {
        public TipoDistribuicaoComboBoxNullViewModel(IEnumerable<TipoDistribuicaoDto> dto) : base(dto)
        {
        }

        public override TipoDistribuicaoDto Dto() => new TipoDistribuicaoDtoNull();
    }
}
