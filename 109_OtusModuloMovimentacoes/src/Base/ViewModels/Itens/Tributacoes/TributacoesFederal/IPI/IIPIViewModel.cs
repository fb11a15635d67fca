using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.IPI
{
    /// <summary>
    /// Contract for an IPI view model that recalculates its values from a given tax base DTO.
    /// </summary>
    public interface IIPIViewModel : IViewModelDtoBase
    {
        void Totalizar(TributacaoBaseDto tributacao);
    }
}
