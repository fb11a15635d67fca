/*
 * Edits one seller and the clients linked to it. ProjectedAsViewModel copies the DTO's seller and
 * client list into bindable properties, and AtualizarDto writes them back before the base update
 * runs. A client is picked either through a person search or through a selection screen, and both
 * routes feed one callback that stores the choice in Cliente. The add command then moves Cliente
 * into the list, asking for confirmation when that client already names a different seller.
 */
#region Using

using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesVendedorCliente;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.ViewModels;


#endregion

namespace Otus.Modulo.RelacoesVendedorCliente.ViewModels
{
    public class RelacaoVendedorClienteViewModel : ViewModelDtoBase<RelacaoVendedorClienteDto>, IViewModelPrincipal, IViewModelTitulo
    {
        /// <summary>
        /// Unlike the DTO constructor, this one creates no AdicionarClienteCommand.
        /// </summary>
        public RelacaoVendedorClienteViewModel()
        {
        }

        public RelacaoVendedorClienteViewModel(RelacaoVendedorClienteDto dto) : base(dto)
        {
            AdicionarClienteCommand = new DelegateCommand(AdicionarClienteNaLista, PodeAdicionarClienteNaLista);
        }

        /// <summary>
        /// A new parameter object is built on each read, naming the PessoaListaView screen and
        /// sending the selection to the same callback the search uses.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> ClienteCommandParameter
            => new SelecaoCommandParameter<PessoaDto>("PessoaListaView", CallbackSelecaoClienteCommandParameter, true);

        #region Pesquisa de Cliente

        public ICommand PesquisarClienteCommand
            => new DelegateCommand<ICommand>(PesquisarCliente);

        private async void PesquisarCliente(ICommand navegarCommand)
        {
            // The search gets the current client's name, or null if none is chosen, plus the
            // selection callback and a delegate that runs the view-supplied navegarCommand with
            // the parameter the search passes.
            await PesquisaPessoa.ExecutarAsync(Cliente?.Nome, TipoPessoaCadastro.Todos,
                CallbackSelecaoClienteCommandParameter,
                parametro => navegarCommand.Execute(parametro));
        }

        private void CallbackSelecaoClienteCommandParameter(PessoaDto cliente)
        {
            // A person whose Cliente part is the ClienteDtoNull placeholder is rejected unless it
            // is the reserved consumer, and on rejection Cliente keeps its previous value.
            if(cliente.Cliente.Is<ClienteDtoNull>() && !cliente.ConsumidorReservadoSistema)
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione um cadastro do tipo 'cliente'!");
                return;
            }
            Cliente = cliente;
        }
        #endregion

        public PessoaDto Vendedor
        {
            get { return GetProperty(() => Vendedor); }
            set { SetProperty(() => Vendedor, value); }
        }

        public PessoaDto Cliente
        {
            get { return GetProperty(() => Cliente); }
            set { SetProperty(() => Cliente, value); }
        }

        [Valid(ErrorMessage = "Informe os clientes!")]
        public ListaClienteViewModel Clientes
        {
            get { return GetProperty(() => Clientes); }
            set { SetProperty(() => Clientes, value); }
        }

        public ICommand AdicionarClienteCommand { get; set; }

        private void AdicionarClienteNaLista()
        {
            if (!ValidarCliente())
            {
                return;
            }

            // A client still listed but flagged Remover has its stale row dropped first, so the
            // new item replaces it. While the command is enabled, every row with this id is
            // flagged, so the first row found by id is a flagged one.
            if (Clientes.Existe(x => x.Cliente.Id.Equals(Cliente.Id) && x.Remover))
            {
                Clientes.Remover(Clientes.Itens.FirstOrDefault(x => x.Cliente.Id.Equals(Cliente.Id)));
            }

            Clientes.Adicionar(new ItemRelacaoVendedorClienteDto()
            {
                Cliente = Cliente
            });

            // Clearing Cliente empties the picker and disables the command until another client is
            // chosen.
            Cliente = null;
        }

        public bool PodeAdicionarClienteNaLista()
        {
            // The command needs a chosen client, no unflagged row with that client's id, and a
            // seller and client that are not the null-object placeholders. For example, if client
            // 7's row is flagged Remover, choosing 7 again passes, because the All test accepts
            // flagged rows.
            return Cliente != null &&
                   Clientes.Itens.All(x => !x.Cliente.Id.Equals(Cliente.Id) || x.Remover) &&
                   !Vendedor.Is<PessoaDtoNull>() &&
                   !Cliente.Is<PessoaDtoNull>();
        }

        private bool ValidarCliente()
        {
            // There is no prompt when the client has no reference seller or already refers to this
            // seller. Otherwise the user must answer Yes for the add to go on.
            if (string.IsNullOrEmpty(Cliente.Cliente.VendedorReferencia) ||
                Cliente.Cliente.VendedorReferencia == Vendedor.Id)
            {
                return true;
            }

            var resultado = DialogoFactory.MostrarDialogoSimNao("Cliente já possui vendedor vinculado. Deseja alterar o vendedor?");

            return resultado == MessageBoxResult.Yes;
        }

        public IFormulario CriarFormulario()
        {
            return new RelacaoVendedorClienteFormulario(Dto);
        }

        public override void ProjectedAsViewModel()
        {
            Vendedor = Dto.Vendedor;
            Clientes = new ListaClienteViewModel(Dto.Clientes);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only a RelacaoVendedorClienteDto is updated, and any other type returns without
            // changing dto or calling the base.
            if (!(dto is RelacaoVendedorClienteDto item))
            {
                return;
            }

            item.Vendedor = Vendedor;
            // The whole list, flagged rows included, is written back, so removals reach the DTO as
            // Remover flags.
            item.Clientes = Clientes.Itens;
            
            base.AtualizarDto(ref item);
        }

        /// <summary>
        /// The list screen uses a plural title and the form a singular one.
        /// </summary>
        public string ToTituloLista()
        {
            return "Relações vendedor e clientes";
        }

        public string ToTituloFicha()
        {
            return "Relação vendedor e clientes";
        }
    }
}
