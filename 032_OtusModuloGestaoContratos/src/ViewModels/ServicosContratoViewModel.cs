/*
 * Wraps one ServicoContratoDto for binding, keeps the service value it had at construction, and
 * exposes a remove command that calls a delegate supplied by the owner.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class ServicosContratoViewModel : BindableBase
    {
        public ServicoContratoDto ServicoContrato
        {
            get { return GetProperty(() => ServicoContrato); }
            set { SetProperty(() => ServicoContrato, value); }
        }

        public decimal ValorOriginal
        {
            get { return GetProperty(() => ValorOriginal); }
            set { SetProperty(() => ValorOriginal, value); }
        }

        public ServicosContratoViewModel(ServicoContratoDto servicoContrato, Action<object> removerProduto)
        {
            ServicoContrato = servicoContrato;
            // Valor is a decimal, so ValorOriginal is a snapshot. Later changes to the DTO's Valor
            // do not alter it.
            ValorOriginal = servicoContrato.Valor;

            // When the command executes, the owner's removerProduto receives the command
            // parameter.
            RemoverCommand = new DelegateCommand<object>(removerProduto, true);
        }  

        public ICommand RemoverCommand { get; set; }
    }
}
