/*
 * Exposes the opening and closing Encerrante values of one BicoJornadaDto as bindable properties,
 * copying them in on construction and writing each later change back into that same DTO.
 */
using DevExpress.Mvvm;
using System;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;

namespace Otus.Modulo.Turnos.ViewModels.Jornadas
{
    public class BicoJornadaViewModel : BindableBase
    {
        public BicoJornadaViewModel(BicoJornadaDto bicoJornadaDto)
        {
            // The DTO must be stored before the two setters run, because their change callbacks
            // write into it and would hit a null reference whenever the incoming value differs
            // from the initial zero.
            BicoJornadaDto = bicoJornadaDto;
            EncerranteInicial = bicoJornadaDto.EncerranteInicial;
            EncerranteFinal = bicoJornadaDto.EncerranteFinal;
        }


        public BicoJornadaDto BicoJornadaDto { get; protected set; }

        public Decimal EncerranteInicial
        {
            get { return GetProperty(() => EncerranteInicial); }
            set { SetProperty(() => EncerranteInicial, value, () => { BicoJornadaDto.EncerranteInicial = value; }); }
        }

        public Decimal EncerranteFinal
        {
            get { return GetProperty(() => EncerranteFinal); }
            set { SetProperty(() => EncerranteFinal, value, () => { BicoJornadaDto.EncerranteFinal = value; }); }
        }
    }
}
