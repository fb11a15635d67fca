/*
 * Checkbox model for issuing boletos on a bank account. Each change of Emite marks the bank DTO
 * and tells the form to show the boleto tab for that bank, or to receive a BancoDtoNull when the
 * box is switched off.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;

namespace Otus.Modulo.Contas.ViewModels.Tipos
{
    public class EmiteBoletoViewModel : BindableBase
    {
        private readonly BancoDto _bancoDto;
        private readonly Action<BancoDto> _adicionarAbaBoleto;

        public EmiteBoletoViewModel(BancoDto dto, Action<BancoDto> adicionarAbaBoleto)
        {
            _bancoDto = dto;
            _adicionarAbaBoleto = adicionarAbaBoleto;
        }

        public bool Emite
        {
            get { return GetProperty(() => Emite); }
            set { SetProperty(() => Emite, value, OnEmiteBoletoChanged); }
        }

        private void OnEmiteBoletoChanged()
        {
            _bancoDto.MarcadoEmitirBoleto = Emite;
            _adicionarAbaBoleto?.Invoke(Emite ? _bancoDto : new BancoDtoNull());
        }

        public EmiteBoletoViewModel Criar(bool emite)
        {
            Emite = emite;

            // SetProperty runs the callback only when the value changes, so this call updates the
            // DTO flag and the tab even when emite equals the current value.
            OnEmiteBoletoChanged();

            // A null result hides the option, although the flag and the tab were already updated
            // above.
            return _bancoDto.PermiteEmitirBoleto ? this : null;
        }
    }
}
