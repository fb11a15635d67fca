using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesMunicipal
{
    /// <summary>
    /// Contract for an ISS view model that recalculates its values from a given tax base DTO.
    /// </summary>
    public interface IISSViewModel : IViewModelDtoBase
    {
        void Totalizar(TributacaoBaseDto tributacao);
    }
}
