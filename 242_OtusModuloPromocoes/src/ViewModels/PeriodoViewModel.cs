/*
 * Edits the date-range form of a promotion: start date, end date, and whether the time of day is
 * respected. The values are copied from the DTO on construction and written back by ObterDto.
 * ObterDto also empties the weekday list, so a period promotion carries no day entries.
 */
using System;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Promocoes.ViewModels
{
    public class PeriodoViewModel : TipoPromocaoViewModel
    {
        public PeriodoViewModel(PromocaoDto promocaoDto):base("Período")
        {
            DataVigenciaInicial = promocaoDto.DataVigenciaInicial;
            DataVigenciaFinal = promocaoDto.DataVigenciaFinal;
            RespeitarHorario = promocaoDto.RespeitarHorario;
        }

        /// <summary>
        /// True when a merchant id is set under the Ifood output settings of the global system
        /// configuration.
        /// </summary>
        public bool IfoodConfigurado => !string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.Ifood.MerchantId.Valor);

        public DateTime DataVigenciaInicial
        {
            get { return GetProperty(() => DataVigenciaInicial); }
            set { SetProperty(() => DataVigenciaInicial, value); }
        }

        public DateTime DataVigenciaFinal
        {
            get { return GetProperty(() => DataVigenciaFinal); }
            set { SetProperty(() => DataVigenciaFinal, value); }
        }

        public bool RespeitarHorario
        {
            get { return GetProperty(() => RespeitarHorario); }
            set { SetProperty(() => RespeitarHorario, value); }
        }

        public override PromocaoDto ObterDto(PromocaoDto promocaoDto)
        {
            promocaoDto.DataVigenciaInicial = DataVigenciaInicial;
            promocaoDto.DataVigenciaFinal = DataVigenciaFinal;
            promocaoDto.RespeitarHorario = RespeitarHorario;
            // Clears any weekday entries already on the DTO.
            promocaoDto.DiasSemana = Enumerable.Empty<DiaPromocaoDto>();
            return promocaoDto;
        }
    }
}
