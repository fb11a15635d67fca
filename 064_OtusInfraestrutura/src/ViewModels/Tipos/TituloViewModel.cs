/*
 * A title-only field type. It passes the DTO to TipoViewModelBase and adds no state or behavior,
 * so all it exposes comes from the base class.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Commands;
using Prism.Interactivity.InteractionRequest;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class TituloViewModel : TipoViewModelBase
    {
        #region Construtor

        public TituloViewModel(TipoDto dto) : base(dto)
        {
        }

        #endregion Construtor
    }
}
