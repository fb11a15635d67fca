using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    /// <summary>
    /// Contract for a PIS/COFINS view model that recalculates its values from a given tax base DTO.
    /// </summary>
    public interface IPISCOFINSViewModel : IViewModelDtoBase
    {
        void Totalizar(TributacaoBaseDto tributacao);
    }
}
