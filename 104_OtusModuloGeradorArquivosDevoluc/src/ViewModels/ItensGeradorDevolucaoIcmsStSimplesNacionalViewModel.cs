/*
 * Wraps the result rows of an export for display. The constructor copies the incoming sequence
 * into an ObservableCollection, so later changes to the source sequence do not reach Itens, and a
 * null sequence makes that constructor throw. Adding or removing rows in Itens raises collection
 * events for bound views. ProjectedAsViewModel does nothing here.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Otus.Modulo.GeradorArquivosDevolucaoIcmsStSimplesNacional.ViewModels
{
    public class ItensGeradorDevolucaoIcmsStSimplesNacionalViewModel : ViewModelDtoBase<IEnumerable<DevolucaoIcmsStSimplesNacionalItemDto>>
    {
        #region [ VIEWMODEL ]
        public ItensGeradorDevolucaoIcmsStSimplesNacionalViewModel(IEnumerable<DevolucaoIcmsStSimplesNacionalItemDto> resultado)
            : base(resultado)
        {
            Itens = new ObservableCollection<DevolucaoIcmsStSimplesNacionalItemDto>(resultado);
        }
        #endregion

        #region [ PROPRIEDADES ]
        public ObservableCollection<DevolucaoIcmsStSimplesNacionalItemDto> Itens
        {
            get => GetProperty(() => Itens);
            set => SetProperty(() => Itens, value);
        }
        #endregion

        #region [ PROJECTAS ]
        public override void ProjectedAsViewModel() { }
        #endregion
    }
}
