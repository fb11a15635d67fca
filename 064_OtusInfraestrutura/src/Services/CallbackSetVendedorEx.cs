/*
 * Runs an action for a seller only after the seller's PIN, if one is set, is confirmed through an
 * input dialog. A seller with no PIN runs the action directly.
 */
using System;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Icones;
using MelriRa.Infrastructure.Crosscutting.Mvvm;


namespace Otus.Infraestrutura.Services
{
    public static class CallbackSetVendedorEx
    {
        public static void ValidarPin(this PessoaDto vendedor, Action callback)
        {
            if (ValidarPinVendedor(vendedor))
            {
                callback();
            }
        }

        private static bool ValidarPinVendedor(PessoaDto dto)
        {
            if (string.IsNullOrEmpty(dto.Fisica.Vendedor.Pin)) return true;

            var value = "";
            // Cancelling the dialog or entering nothing returns false, so the callback is skipped
            // without any message.
            if (DialogoFactory.MostrarDialogoEntradaString(ref value, "PIN",
                "Informe o PIN do vendedor.", new Informacao(), true) != MessageBoxResult.OK
                || string.IsNullOrEmpty(value))
            {
                return false;
            }

            // A wrong PIN throws instead of returning false, so callers of ValidarPin must handle
            // the exception.
            if (!value.Equals(dto.Fisica.Vendedor.Pin))
            {
                throw new Exception("PIN incorreto.");
            }
            return true;
        }
    }
}
