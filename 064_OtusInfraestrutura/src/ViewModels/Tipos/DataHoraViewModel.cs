/*
 * A date-and-time field type that adds nothing to DataViewModel; like its base, it starts with the
 * current local date and time.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class DataHoraViewModel : DataViewModel
    {
        #region Construtor

        public DataHoraViewModel(TipoDto dto)
            : base(dto)
        {
        }

        #endregion Construtor
    }
}
