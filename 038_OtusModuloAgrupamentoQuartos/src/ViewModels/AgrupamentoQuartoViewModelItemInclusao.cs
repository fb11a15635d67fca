/*
 * Rows for editable inclusion lists: room numbers and per-period prices keyed by guest count. Each
 * row turns the owner's removal action into a DelegateCommand, so a row's remove button calls back
 * into the list that owns it.
 */
using DevExpress.Mvvm;
using System;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class ItemInclusaoQuarto
    {
        public ItemInclusaoQuarto(int quarto, Action<object> removerCommand)
        {
            Quarto = quarto;
            // The command's parameter is passed straight to removerCommand, which decides which
            // row to drop.
            RemoverCommand = new DelegateCommand<object>(removerCommand);
        }

        public int Quarto { get; set; }
        public ICommand RemoverCommand { get; set; }

    }

    public class ItemInclusaoPrecoPorHospede
    {
        public ItemInclusaoPrecoPorHospede(int quantidadeHospedes, decimal precoPeriodo, Action<object> removerCommand)
        {
            QuantidadeHospedes = quantidadeHospedes;
            PrecoPeriodo = precoPeriodo;
            RemoverCommand = new DelegateCommand<object>(removerCommand);
        }

        public int QuantidadeHospedes { get; set; }
        public decimal PrecoPeriodo { get; set; }
        public ICommand RemoverCommand { get; set; }
    }
}
