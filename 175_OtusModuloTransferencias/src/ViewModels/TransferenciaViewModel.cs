/*
 * Exposes a transfer DTO to binding. The selected origin and destination accounts are converted
 * between the model and DTO account types. Date, description and amount map to the DTO's origin
 * fields and raise change notifications.
 */
using System;
using MelriRa.Application.Main.Dto.Financeiros.Transferencias;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Transferencias.ViewModels
{
    public class TransferenciaViewModel : ViewModelDtoBase<TransferenciaDto>
    {
        public Modelo.Conta ContaOrigemSelecionada
        {
            set { Dto.ContaOrigem = value.To<TransferenciaDto.Conta>(); }
            get { return Dto.ContaOrigem.To<Modelo.Conta>(); }
        }

        public Modelo.Conta ContaDestinoSelecionada
        {
            set { Dto.ContaDestino = value.To<TransferenciaDto.Conta>(); }
            get { return Dto.ContaDestino.To<Modelo.Conta>(); }
        }

        public DateTime DataLancamento
        {
            get { return Dto.DataLancamento.To<DateTime>(); }
            set
            {
                // Only the date part is compared, so changing just the time on the same day, for
                // example from 10:00 to 15:00, is ignored.
                if (Dto.DataLancamento.Date == value.Date) return;

                Dto.DataLancamento = value;
                RaisePropertyChanged(() => DataLancamento);
            }
        }

        /// <summary>
        /// Hides the base Descricao and stores the text in DescricaoOrigem instead.
        /// </summary>
        public new string Descricao
        {
            get { return Dto.DescricaoOrigem; }
            set
            {
                if (Dto.DescricaoOrigem.Equals(value)) return;

                Dto.DescricaoOrigem = value;

                RaisePropertyChanged(() => Descricao);
            }
        }

        public double Valor
        {
            get { return Dto.ValorOrigem.To<double>(); }
            set
            {
                // The amount is stored as its absolute value: setting -50 over a stored 50 stores
                // 50 again and still raises the change.
                if (Dto.ValorOrigem.Equals(value)) return;
                Dto.ValorOrigem = Math.Abs(value);

                RaisePropertyChanged(() => Valor);
            }
        }
    }
}
