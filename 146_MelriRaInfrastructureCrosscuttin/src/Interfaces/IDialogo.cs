/*
 * Dialog contract in which Close is an assignable action, Resultado holds a WPF MessageBoxResult,
 * and PermiteFechar gates closing.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    using System;
    using System.Windows;

    public interface IDialogo
    {
        Action Close { get; set; }
        MessageBoxResult Resultado { get; }
        void ControlarFoco();
        string Mensagem { get; }
        bool PermiteFechar { get; }
    }
}
