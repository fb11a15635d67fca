/*
 * View model for editing a movement of type Orcamento. It keeps the seller, payment method and
 * price table as bindable properties. The seller and price table are copied into MovimentacaoDto
 * as soon as they change; the payment method is copied only in AtualizarDto, which also writes
 * back the other two. Choosing a customer goes through CallBackSetPropriedadePessoa, which can
 * reject overdue customers, take the price table from the customer and pick or request a seller
 * before the base class handles the customer. Seller changes are checked against permissions, and
 * the user can apply them to line items.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels.PessoaViewModel;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Resources;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.Orcamento
{
    public class OrcamentoViewModel : DocumentoAuxiliarPrevisaoViewModel
    {
        /// <summary>
        /// This constructor creates no commands, so the three Remover commands stay null until the
        /// DTO constructor is used.
        /// </summary>
        public OrcamentoViewModel(){}

        public OrcamentoViewModel(MovimentacaoBaseDto dto) : base(dto)
        {
            // Forces the movement type on the DTO that was passed in, whatever type it carried
            // before.
            Dto.Tipo = TipoMovimentacao.Orcamento;
            RemoverVendedorCommand = new DelegateCommand(RemoverVendedor, PodeRemoverVendedor);
            RemoverFormaPagamentoCommand = new DelegateCommand(RemoverFormaPagamento, PodeRemoverFormaPagamento);
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
        }

        #region ICommand

        private void RemoverVendedor()
        {
            // A real seller (not the null object) may only be removed if the permission prompt
            // succeeds; a null result aborts the removal and leaves the items untouched.
            if (Vendedor.IsExactlyObject() && DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
            {
                return;
            }

            Vendedor = new PessoaDtoNull();

            // With no items, the header seller is cleared without asking about the items.
            if (!MovimentacaoDto.Itens.Any())
            {
                return;
            }

            if (DialogoFactory.MostrarDialogoSimNao("Deseja remover o vendedor de todos os produtos lançados?") !=
                MessageBoxResult.Yes)
            {
                return;
            }

            // Kit items are skipped, and so are items that already have no seller; each remaining
            // item loses its seller and its commission is reset to 0.
            foreach (var item in MovimentacaoDto.Itens.Where(item =>
                !item.VendedorResponsavel.Is<PessoaDtoNull>() &&
                item.ProdutoServico.Tipo != TipoProdutoServico.KitProdutoServico))
            {
                item.VendedorResponsavel = new PessoaDtoNull();
                item.PercentualComissao = 0;
            }
        }

        private bool PodeRemoverVendedor()
        {
            // The button is enabled only when a seller is set and the user holds
            // PermitirIndicarGarcomNenhum; the actual removal in RemoverVendedor checks a
            // different permission.
            return !Vendedor.Is<PessoaDtoNull>() && DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirIndicarGarcomNenhum>();
        }

        public ICommand RemoverVendedorCommand { get; set; }

        public ISelecaoCommandParameter VendedorCommandParameter
        {
            get
            {
                // A new parameter object is built on every read. The selection goes to
                // CallbackSetVendedor, so the PIN check applies.
                return new SelecaoValidacaoCommandParameter<PessoaDto>(
                    "PessoaListaView", CallbackSetVendedor, ValidacaoVendedor);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoVendedor
        {
            get
            {
                // Accepts only people whose Fisica.Vendedor is a real object.
                return new ValidateParameterPessoa<PessoaDto>(
                    x => x.Fisica.Vendedor.IsExactlyObject(),
                    Messages.CadastroTipoVendedor, TipoPessoaCadastro.Vendedor);
            }
        }

        protected override ValidateParameterPessoa<PessoaDto> ValidatePessoaCommandParameter
        {
            get
            {
                // A person is accepted as the document's customer if it has a real Cliente or is
                // the system-reserved consumer.
                return new ValidateParameterPessoa<PessoaDto>(
                    x => x.Cliente.IsExactlyObject() || x.ConsumidorReservadoSistema,
                    Messages.CadastroTipoCliente, TipoPessoaCadastro.Cliente);
            }
        }

        private void RemoverFormaPagamento()
        {
            FormaPagamento = new FormaPagamentoDtoNull();
        }

        private bool PodeRemoverFormaPagamento()
        {
            return !FormaPagamento.Is<FormaPagamentoDtoNull>();
        }

        public ICommand RemoverFormaPagamentoCommand { get; set; }

        public ISelecaoCommandParameter FormaPagamentoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<FormaPagamentoDto>(
                    "FormaPagamentoListaView", dto =>
                    {
                        FormaPagamento = dto;
                    }, true);
            }
        }

        private void RemoverTabelaPreco()
        {
            TabelaPreco = new TabelaPrecoDtoNull();
            // Clearing the table still runs the recalculation check, so item prices can follow the
            // removal.
            VerificarRecalcularComNovaTabelaPreco(TabelaPreco);
        }

        private bool PodeRemoverTabelaPreco()
        {
            return !TabelaPreco.Is<TabelaPrecoDtoNull>();
        }

        public ICommand RemoverTabelaPrecoCommand { get; set; }

        public SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<TabelaPrecoDto>(
                    "TabelaPrecoListaView", tabelaPreco =>
                    {
                        TabelaPreco = tabelaPreco;
                        // The property is set before the recalculation check, so
                        // MovimentacaoDto.TabelaPreco already holds the new table when the check
                        // runs.
                        VerificarRecalcularComNovaTabelaPreco(tabelaPreco);
                    }, true);
            }
        }

        #endregion

        protected override void CallBackSetPropriedadePessoa(PessoaDto pessoa)
        {
            // The overdue checks run only for a real client with ValorEmAtraso above 0.
            if (pessoa.Cliente.IsNot<ClienteDtoNull>() && pessoa.Cliente.ValorEmAtraso > 0)
            {
                // If the configuration says to warn about overdue customers and the user does not
                // answer OK, the person is cleared and nothing else runs, including the base
                // callback.
                if (DadosSistema.ConfiguracaoDto.Saida.AlertarClienteInadimplente.Valor &&
                    DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(pessoa.Cliente.AvisoValorEmAtraso, "Situação 1. Verifique!") !=
                    MessageBoxResult.OK)
                {
                    PessoaDetalheViewModel.Pessoa = new PessoaDtoNull();
                    return;
                }

                // This permission is required for every overdue client, even when the warning
                // setting is off.
                if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderParaInadimplente>() == null)
                {
                    PessoaDetalheViewModel.Pessoa = new PessoaDtoNull();
                    return;
                }
            }

            // An existing price table is kept. Otherwise the client's table is used, but only if
            // the client is active.
            if (TabelaPreco.Is<TabelaPrecoDtoNull>())
            {
                TabelaPreco = pessoa.Cliente.Ativo ? pessoa.Cliente.TabelaPreco : new TabelaPrecoDtoNull();
            }

            // A client's reference seller takes priority. It goes to SetarVendedor directly, so it
            // skips the PIN check in CallbackSetVendedor.
            if (!string.IsNullOrEmpty(pessoa.Cliente.VendedorReferencia))
            {
                ActionSetVendedor(pessoa.Cliente.VendedorReferencia, SetarVendedor);
            }
            else if (Dto.Numero.Equals(0) && Vendedor.Is<PessoaDtoNull>())
            {
                // The user is asked for a seller only on an unsaved document (Numero 0) that has
                // no seller, and only for an empty person or the reserved consumer. Cancelling
                // leaves the seller empty.
                if (pessoa.Is<PessoaDtoNull>() || pessoa.ConsumidorReservadoSistema)
                {
                    var pessoaDto = SolicitarVendedor();
                    if (pessoaDto.IsNotNull())
                    {
                        ActionSetVendedor(pessoaDto.Id, CallbackSetVendedor);
                    }
                    else
                    {
                        Vendedor = new PessoaDtoNull();
                    }
                }
            }

            // Runs last, after the price table and seller are settled.
            base.CallBackSetPropriedadePessoa(pessoa);
        }

        private void CallbackSetVendedor(PessoaDto vendedor)
        {
            try
            {
                // The seller is applied only after the PIN check passes. Any exception is shown to
                // the user and is not rethrown.
                CallbackSetVendedorEx.ValidarPin(vendedor, () => SetarVendedor(vendedor));
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);

            }
        }

        private void SetarVendedor(PessoaDto dto)
        {
            // Choosing the same seller again needs no permission. Replacing a different real
            // seller needs the prompt to succeed.
            if (Vendedor.IsExactlyObject() && Vendedor.Id != dto.Id &&
                DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
            {
                return;
            }

            // An inactive person is stored as the null object. The cascade below can then assign
            // that null object to items.
            Vendedor = dto.Ativo ? dto : new PessoaDtoNull();

            if (!MovimentacaoDto.Itens.Any())
            {
                return;
            }

            if (DialogoFactory.MostrarDialogoSimNao(
                    "Deseja atribuir o vendedor selecionado para os produtos que não possuem vendedor?") !=
                MessageBoxResult.Yes)
            {
                return;
            }

            // Only items without a seller (and not kits) receive the header seller. A commission
            // already set is kept. For example, an item at 0 takes the seller's 5, while an item
            // at 3 stays at 3.
            foreach (var item in MovimentacaoDto.Itens.Where(item =>
                item.VendedorResponsavel.Is<PessoaDtoNull>() &&
                item.ProdutoServico.Tipo != TipoProdutoServico.KitProdutoServico))
            {
                item.VendedorResponsavel = Vendedor;
                if (item.PercentualComissao == Decimal.Zero)
                {
                    // If the seller's Vendedor cast yields null, the commission falls back to 0.
                    item.PercentualComissao = ((ColaboradorDto)(item.VendedorResponsavel.Fisica.Vendedor))?.PercentualComissao ?? 0;
                }
            }

        }

        public string NomeVendedor
        {
            get { return GetProperty(() => NomeVendedor); }
            // When the user clears this text, the seller is removed.
            set { SetProperty(() => NomeVendedor, value, RemoverVendedorQuandoNomeApagado); }
        }

        private void RemoverVendedorQuandoNomeApagado()
        {
            // Runs only when the name is now empty and a real seller exists. AoAlterarVendedor
            // writes the name again after a seller change, and this guard stops that write from
            // starting another removal.
            if (!HelperString.IsNullOrEmpty(NomeVendedor) || Vendedor.Is<PessoaDtoNull>())
            {
                return;
            }

            RemoverVendedor();

            // If the removal was refused, the seller is still set, so the cleared name is put
            // back. The change is raised again after a short DormirAsync wait so the bound editor
            // shows it.
            if (Vendedor.Is<PessoaDtoNull>())
            {
                return;
            }

            NomeVendedor = Vendedor.Nome;
            DormirAsync(50, x => RaisePropertyChanged(() => NomeVendedor));
        }

        public ICommand PesquisarVendedorCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarVendedor); }
        }

        private async void PesquisarVendedor(ICommand navegarCommand)
        {
            // The typed name is the search text, and the current seller's id is passed along.
            // Results go through CallbackSetVendedor and the seller validation, and navegarCommand
            // opens the list when needed.
            await PesquisaPessoa.ExecutarAsync(NomeVendedor, TipoPessoaCadastro.Vendedor, CallbackSetVendedor,
                parametro => navegarCommand.Execute(parametro), validateParameter: ValidacaoVendedor, id: Vendedor?.Id);
        }

        #region Propriedades

        public PessoaDto Vendedor
        {
            get { return GetProperty(() => Vendedor); }
            set { SetProperty(() => Vendedor, value, AoAlterarVendedor); }
        }

        private void AoAlterarVendedor()
        {
            // The header seller on the DTO and the displayed name always follow this property.
            MovimentacaoDto.VendedorResponsavel = Vendedor;
            NomeVendedor = Vendedor.Nome;
        }

        public FormaPagamentoDto FormaPagamento
        {
            get { return GetProperty(() => FormaPagamento); }
            set { SetProperty(() => FormaPagamento, value); }
        }

        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            // Every change is copied to MovimentacaoDto.TabelaPreco right away.
            set { SetProperty(() => TabelaPreco, value, () => MovimentacaoDto.TabelaPreco = TabelaPreco); }
        }

        #endregion

        #region Misc Methods

        protected override void CalculadoPeloSistemaProjectedAsViewModel()
        {
            CalculadoPeloSistema = true;
        }

        public override void ProjectedAsViewModel()
        {
            // Assigning through the setters also runs their callbacks, so the name and DTO mirrors
            // are filled before the base projection.
            Vendedor = MovimentacaoDto.VendedorResponsavel;
            FormaPagamento = MovimentacaoDto.FormaPagamento;
            TabelaPreco = MovimentacaoDto.TabelaPreco;

            base.ProjectedAsViewModel();
            // Only an unsaved document (Numero 0) gets the default validity from the Saida
            // configuration as DiasPrazo.
            if (MovimentacaoDto.Numero == 0)
            {
                DiasPrazo = DadosSistema.ConfiguracaoDto.Saida.ValidadePadraoOrcamento.Valor;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // If the DTO is not a MovimentacaoDto, nothing is written, including the base class
            // fields.
            var documentoDto = dto as MovimentacaoDto;
            if (documentoDto.IsNull())
            {
                return;
            }

            documentoDto.VendedorResponsavel = Vendedor;
            documentoDto.FormaPagamento = FormaPagamento;
            documentoDto.TabelaPreco = TabelaPreco;
            base.AtualizarDto(ref documentoDto);
        }

        protected override void CriarPessoaDetalheViewModel()
        {
            // The previous detail view model is disposed before the new one is created.
            DisposePessoaDetalhe();
            PessoaDetalheViewModel = new PessoaOrcamentoDetalheViewModel(Dto.Pessoa,
                CallBackSetPropriedadePessoa, ValidatePessoaCommandParameter);
            PessoaDetalheViewModel.PropertyChanged += PessoaDetalheViewModelOnPropertyChanged;
            // The duplicating flag is passed on before ProjectedAsViewModel, so the projection can
            // see it.
            PessoaDetalheViewModel.SetarDuplicando(Duplicando);
            PessoaDetalheViewModel.ProjectedAsViewModel();
        }

        #endregion

        #region Misc

        public override string FichaAtualizar => "OrcamentoFichaAtualizarView";

        public override int Modulo => 42;

        public override int DireitoManter => 34;

        /// <summary>
        /// Editing is allowed only while the situation is Aguardando.
        /// </summary>
        public override bool PodeEditar => Situacao.Is<Aguardando>();

        public override Type ObterTipoFormulario()
        {
            return typeof(OrcamentoFormulario);
        }

        public override Type ObterTipoViewModelPrincipal()
        {
            return typeof(OrcamentoViewModel);
        }

        public override string ToTituloFicha()
        {
            return TipoMovimentacao.Orcamento.RetornarDescricao();
        }

        public override ValidateParameter<ProdutoServicoEmpresaDto> ValidarProdutoServicoSelecionado(
            string informacaoPesquisa, bool validarVendavel = true)
        {

            // A product matches if its id equals the search text, or if it is sellable, is a
            // product and is not raw material, or if it has a service. The validarVendavel
            // argument does not enter the rule.
            return
                new ValidateParameter<ProdutoServicoEmpresaDto>(
                    x => x.ProdutoServico.Id.Equals(informacaoPesquisa) ||
                         (x.Vendavel &&
                                 x.ProdutoServico.Produto.IsExactlyObject() &&
                                 x.ProdutoServico.Tipo != TipoProdutoServico.MateriaPrima) ||
                             x.ProdutoServico.Servico.IsExactlyObject(),
                    Messages.CadastroTipoProdutoServico);
        }

        #endregion
    }
}
