/*
 * Holds a time field as a bindable DateTime taken from a DataHoraDto, and builds a new DataHoraDto
 * with the base title on each read of Dto.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class HoraViewModel : TipoViewModelBase
    {
        #region Construtor

        public HoraViewModel(DataHoraDto dto)
            : base(dto)
        {
            // Unlike DataViewModel, the starting value comes from the DTO and not from the current
            // clock.
            Valor = dto.Valor;
        }

        #endregion Construtor

        public System.DateTime Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        #region Conversões

        public DataHoraDto Dto
        {
            get
            {
                return new DataHoraDto
                {
                    Titulo = this.Titulo,
                    Valor = Valor
                };
            }
        }

        #endregion Conversões
    }
}
