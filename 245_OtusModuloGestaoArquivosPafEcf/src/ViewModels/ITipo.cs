/*
 * Contract for a selectable mode on the Redução Z tab: a view model over a DTO that also exposes a
 * numeric code and a display text, as PorData does with 2 and "Por Data".
 */
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.GestaoArquivosPafEcf.Views;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GestaoArquivosPafEcf.ViewModels
{
    public interface ITipo : IViewModelDtoBase
    {
        int Codigo { get; }
        string Descricao { get; }
    }
}
