using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    /// <summary>
    /// Contract for a tax-reform view model that recalculates its values from a given
    /// PercentualReformaTributariaDto.
    /// </summary>
    public interface IPercentualReformaTributariaViewModel : IViewModelDtoBase
    {
        void Totalizar(PercentualReformaTributariaDto percentualDto);
    }
}
