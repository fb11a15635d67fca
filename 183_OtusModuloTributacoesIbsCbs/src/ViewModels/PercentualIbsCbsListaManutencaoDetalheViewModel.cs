/*
 * The list of state rows shown in the percentual tab. Each item is a
 * UFTributacaoReformaTributariaViewModel and is edited through
 * PercentualIbsCbsFichaManutencaoDetalheViewModel. All list behaviour comes from the generic base.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels
{
    public class PercentualIbsCbsListaManutencaoDetalheViewModel : ListaDetalheManutencaoBase<UFTributacaoReformaTributariaViewModel, PercentualIbsCbsFichaManutencaoDetalheViewModel>
    {
        public PercentualIbsCbsListaManutencaoDetalheViewModel(IEnumerable<UFTributacaoReformaTributariaViewModel> dtos)
            : base(dtos)
        {
        }
    }
}
