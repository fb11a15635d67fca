/*
 * Maps the portal settings of a room grouping between an AgrupamentoQuartoDto and bindable
 * properties. ProjectedAsViewModel copies the weekday flags, the portal room code and the minimum
 * stay from the DTO into the properties, and AtualizarDto writes the same nine values back. The
 * two methods cover the same fields, so a field added to one needs adding to the other, or edits
 * to it are lost or never shown.
 */
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using System.Linq.Expressions;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class PortalHunitViewModel : ViewModelDtoBase<AgrupamentoQuartoDto>
    {
        public PortalHunitViewModel(AgrupamentoQuartoDto dto) : base(dto)
        {
            
        }

        /// <summary>
        /// Room code on the portal; read from and written to CodigoQuartoPortalHunit on the DTO.
        /// </summary>
        public string CodigoQuartoPortalHunit
        {
            get { return GetProperty(() => CodigoQuartoPortalHunit); }
            set { SetProperty(() => CodigoQuartoPortalHunit, value); }
        }

        /// <summary>
        /// Minimum stay copied as an int with no range check here; zero and negative values pass
        /// through unchanged.
        /// </summary>
        public int EstadiaMinima
        {
            get { return GetProperty(() => EstadiaMinima); }
            set { SetProperty(() => EstadiaMinima, value); }
        }


        /// <summary>
        /// One flag per weekday, Segunda through Domingo, each mapped one-to-one to the property of
        /// the same name on the DTO.
        /// </summary>
        public bool Segunda
        {
            get { return GetProperty(() => Segunda); }
            set { SetProperty(() => Segunda, value); }
        }

        public bool Terca
        {
            get { return GetProperty(() => Terca); }
            set { SetProperty(() => Terca, value); }
        }

        public bool Quarta
        {
            get { return GetProperty(() => Quarta); }
            set { SetProperty(() => Quarta, value); }
        }

        public bool Quinta
        {
            get { return GetProperty(() => Quinta); }
            set { SetProperty(() => Quinta, value); }
        }

        public bool Sexta
        {
            get { return GetProperty(() => Sexta); }
            set { SetProperty(() => Sexta, value); }
        }

        public bool Sabado
        {
            get { return GetProperty(() => Sabado); }
            set { SetProperty(() => Sabado, value); }
        }

        public bool Domingo
        {
            get { return GetProperty(() => Domingo); }
            set { SetProperty(() => Domingo, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Loads every bound property from Dto; later edits change only these properties until
            // AtualizarDto runs.
            Segunda = Dto.Segunda;
            Terca = Dto.Terca;
            Quarta = Dto.Quarta;
            Quinta = Dto.Quinta;
            Sexta = Dto.Sexta;
            Sabado = Dto.Sabado;
            Domingo = Dto.Domingo;
            CodigoQuartoPortalHunit = Dto.CodigoQuartoPortalHunit;
            EstadiaMinima = Dto.EstadiaMinima;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            AgrupamentoQuartoDto agrupamentoDto = dto as AgrupamentoQuartoDto;

            // A target that is not an AgrupamentoQuartoDto is left untouched and the base update
            // is skipped.
            if(agrupamentoDto == null)
            {
                return;
            }

            // Every value is copied back whether or not it changed, overwriting what the target
            // DTO held.
            agrupamentoDto.Segunda = Segunda;
            agrupamentoDto.Terca = Terca;
            agrupamentoDto.Quarta = Quarta;
            agrupamentoDto.Quinta = Quinta;
            agrupamentoDto.Sexta = Sexta;
            agrupamentoDto.Sabado = Sabado;
            agrupamentoDto.Domingo = Domingo;
            agrupamentoDto.CodigoQuartoPortalHunit = CodigoQuartoPortalHunit;
            agrupamentoDto.EstadiaMinima = EstadiaMinima;

            base.AtualizarDto(ref agrupamentoDto);
        }
    }
}
