using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    /// <summary>
    /// Contract for a state-tax view model that recalculates its values from a given PercentualDto.
    /// </summary>
    public interface IPercentualViewModel : IViewModelDtoBase
    {
        void Totalizar(PercentualDto percentualDto);
    }
}
