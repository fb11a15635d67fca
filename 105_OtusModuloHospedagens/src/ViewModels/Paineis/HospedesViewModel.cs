/*
 * Wraps one guest's comanda record for display, with a remove command gated by a permission check
 * and an edit command supplied by the caller. Both command handlers come from the owner, so this
 * view model only holds state and decides when removal is enabled.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public class HospedesViewModel : BindableBase
    {

        public ClienteComandaDto ClienteComanda
        {
            get { return GetProperty(() => ClienteComanda); }
            set { SetProperty(() => ClienteComanda, value); }
        }

        public bool PodeAlterarComanda
        {
            get { return GetProperty(() => PodeAlterarComanda); }
            set { SetProperty(() => PodeAlterarComanda, value); }
        }

        public void SetarPodeAlterarComanda()
        {
            PodeAlterarComanda = true;
        }

        public HospedesViewModel(ClienteComandaDto clienteComanda, Action<object> removerClienteSelecionado,
        DelegateCommand<object> editarClienteSelecionado)
        {
            // Changing the comanda starts disabled; only SetarPodeAlterarComanda turns it on, and
            // nothing here turns it back off.
            PodeAlterarComanda = false;
            ClienteComanda = clienteComanda;
            // The can-execute check ignores its argument and reads the permission each time the
            // command's state is evaluated, so removal follows the current user's rights.
            RemoverCommand = new DelegateCommand<object>(removerClienteSelecionado, PodeRemover);
            EditarCommand = editarClienteSelecionado;
        }

        public bool PodeRemover(object obj)
        {
            return DadosSistema.VerificarPermissao<Hospedagem, PermitirRemoverHospede>();
        }

        public ICommand RemoverCommand { get; set; }
        public ICommand EditarCommand { get; set; }
    }
}
