/*
 * A day-and-month field type with no members of its own; it inherits DataHora, set to the current
 * local date and time at creation.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using Prism.Regions;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class DiaMesViewModel : DataViewModel
    {
        #region Construtor

        public DiaMesViewModel(TipoDto dto) : base(dto)
        { }

        #endregion Construtor
    }
}
