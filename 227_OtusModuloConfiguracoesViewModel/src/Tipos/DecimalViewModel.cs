/*
 * Holds a decimal setting for editing: the base constructor receives the DecimalDto and this
 * constructor copies its value, while Dto turns the current Titulo and Valor back into a
 * DecimalDto.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class DecimalViewModel : TipoViewModelBase
    {
        public DecimalViewModel(DecimalDto dto) : base(dto)
        {
            Valor = dto.Valor;
        }

        public decimal Valor { get { return GetProperty(() => Valor); } set { SetProperty(() => Valor, value); } }

        public DecimalDto Dto
        {
            get
            {
                // A new DTO is created on every read, so changes to the returned object never
                // reach this view model.
                var dto = new DecimalDto();
                dto.Titulo = Titulo;
                dto.Valor = Valor;
                return dto;
            }
        }
    }
}
