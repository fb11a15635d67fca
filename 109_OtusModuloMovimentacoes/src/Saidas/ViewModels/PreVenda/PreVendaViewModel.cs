namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.PreVenda
{
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
    using MelriRa.Application.Main.Dto.Cadastros.Kits;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Function;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using MelriRa.Infrastructure.Crosscutting.Module;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Right;
    using Otus.Infraestrutura.Models;
    using static Otus.Infraestrutura.Models.DadosSistema;
    using Otus.Modulo.Movimentacoes.Base.ViewModels.Pagamentos;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    // ReSharper disable once InconsistentNaming

    /// <summary>
    /// ViewModel do documento Pré Venda
    /// </summary>    
    public class PreVendaViewModel : MovimentacaoDocumentoBalcaoViewModel
    {
        #region ReadOnly Fields

        /// <summary>
        /// Delegate para saber se pode permitir alterar itens no Pré Venda.
        /// </summary>
        private readonly Func<AutorizacaoDto> _permitirAlterarItemPreVenda;

        /// <summary>
        /// Delegate para obter o próximo numero de pré venda.
        /// </summary>
        private readonly Func<long> _obterProximoNumeroPreVenda;

        /// <summary>
        /// Delegate para pesquisar a pré venda por número.
        /// </summary>
        private readonly Action<long, Action<MovimentacaoDto>> _pesquisarPreVendaPorNumero;

        #endregion

        #region Constructor

        /// <summary>
        /// Construtor para visão modo Designer
        /// </summary>
        public PreVendaViewModel()
        {
        }

        /// <summary>
        /// Construtor para Criar com dto base
        /// </summary>
        /// <param name="dto">Dto base</param>
        public PreVendaViewModel(MovimentacaoBaseDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Construtor padrão
        /// </summary>
        /// <param name="dto">Dto de movimentação</param>
        /// <param name="pesquisarProdutoServico">Delegate de pesquisar produtos/serviços</param>
        /// <param name="criarItem">Delegate de criar item</param>
        /// <param name="criarItensKit">Delegate de criar itens do kit</param>
        /// <param name="obterItemCalculado">Delegate de obter item calculado</param>
        /// <param name="navegarEstoque">Delegate de navegar estoque</param>
        /// <param name="permitirVenderEstoqueSaldoNegativo">Delegate para saber se pode permitir vender com estoque saldo negativo.</param>
        /// <param name="permitirVenderAcimaDoLimiteDeDesconto">Delegate para saber se pode permitir vender acima do limite de desconto na pré venda.</param>
        /// <param name="permitirAlterarItemPreVenda">Delegate para saber se pode permitir alterar itens na pré venda.</param>
        /// <param name="obterProximoNumeroPreVenda">Delegate para obter o próximo número da pré venda.</param>
        /// <param name="pesquisarPreVendaPorNumero">Delegate para pesquisar a pré venda por número.</param>
        /// <param name="obterMovimentacaoCalculada">Delegate de obter movimentação calculada</param>
        /// <param name="actionSetVendedor">Delegate de setar vendedor</param>
        /// <param name="obterPessoas">Delegate para obter pessoas</param>
        /// <param name="capturarPeso">Func que captura o peso.</param>
        public PreVendaViewModel(
            MovimentacaoDto dto,
            Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
            Action<ItemDto, Action<ItemDto>> criarItem,
            Action<KitDto, decimal, OperacaoFiscalDto, Action<IEnumerable<ItemDto>>> criarItensKit,
            Action<ItemDto, Action<ItemDto>> obterItemCalculado,
            Action<ISelecaoCommandParameter, Action> navegarEstoque,
            Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo,
            Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto,
            Func<AutorizacaoDto> permitirAlterarItemPreVenda,
            Func<long> obterProximoNumeroPreVenda,
            Action<long, Action<MovimentacaoDto>> pesquisarPreVendaPorNumero,
            Action obterMovimentacaoCalculada,
            Action<string, Action<PessoaDto>> actionSetVendedor,
            Func<string, IEnumerable<PessoaDto>> obterPessoas,
            Func<Task<decimal>> capturarPeso)
            : base(dto, pesquisarProdutoServico, criarItem, criarItensKit, obterItemCalculado, navegarEstoque, permitirVenderEstoqueSaldoNegativo, permitirVenderAcimaDoLimiteDeDesconto, obterMovimentacaoCalculada, obterPessoas, capturarPeso)
        {
            _permitirAlterarItemPreVenda = permitirAlterarItemPreVenda;
            _obterProximoNumeroPreVenda = obterProximoNumeroPreVenda;
            _pesquisarPreVendaPorNumero = pesquisarPreVendaPorNumero;

            // Every document built by this constructor is typed as a pre-sale, whatever the dto
            // held before.
            Dto.Tipo = TipoMovimentacao.PreVenda;

            AdicionarTelefoneCommand = new DelegateCommand(AdicionarTelefone, () => DocumentoAberto);
            ActionSetVendedor = actionSetVendedor;
            AbrirPagamentoCommand = new DelegateCommand<object>(NavegarPainelPagamento, PodeNavegarPainelPagamento);
        }

        /// <summary>
        /// Pode abrir o painel de pagamento
        /// </summary>
        /// <param name="arg">Parâmetro de navegação</param>
        /// <returns>true para pode</returns>
        private bool PodeNavegarPainelPagamento(object arg)
        {
            // The payment panel can be opened only when payment in pre-sale is enabled and a
            // document is open.
            return ConfiguracaoDto.Saida.UtilizarPagamentoNaPreVenda.Valor && DocumentoAberto;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Abrir/Fechar o painel de pagamento
        /// </summary>
        public bool MostrarPainelPagamento
        {
            get { return GetProperty(() => MostrarPainelPagamento); }
            set { SetProperty(() => MostrarPainelPagamento, value); }
        }

        /// <summary>
        /// Abrir ou Fechar o painel de pagamento
        /// </summary>
        /// <param name="obj">Parâmetro</param>
        private void NavegarPainelPagamento(object obj)
        {
            MostrarPainelPagamento = !MostrarPainelPagamento;
        }

        /// <summary>
        /// Callback para a propriedade Pessoa
        /// </summary>
        /// <param name="pessoaDto">Parâmetro</param>
        protected override void CallBackSetPropriedadePessoa(PessoaDto pessoaDto)
        {
            // A segment warning is shown only when a real segment (not the null object) asks the
            // operator to be alerted; it never blocks the choice of person.
            if (pessoaDto.Segmentacao.IsNotNull() && pessoaDto.Segmentacao.IsNot<SegmentacaoDtoNull>()
                                                  && pessoaDto.Segmentacao.AlertarOperadorAoIndicarNaMovimentacao)
            {
                DialogoFactory.MostrarDialogoConfirma($"Você está indicando uma pessoa que possui segmentação:\n{pessoaDto.Segmentacao.SegmentacaoToText}", false, HorizontalAlignment.Left);
            }

            // A customer with an overdue amount above zero is dropped, with Pessoa reset to
            // PessoaDtoNull, when the operator does not confirm the warning (asked only if the
            // setting is on) or lacks the sell-to-defaulter permission.
            if (pessoaDto.Cliente.IsNot<ClienteDtoNull>() && pessoaDto.Cliente.ValorEmAtraso > 0)
            {
                if (ConfiguracaoDto.Saida.AlertarClienteInadimplente.Valor && DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(
                        pessoaDto.Cliente.AvisoValorEmAtraso, "Situação 1. Verifique!") != MessageBoxResult.OK)
                {
                    Pessoa = new PessoaDtoNull();

                    return;
                }

                // Even when the overdue alert setting is off, the permission is still required for
                // a customer with an overdue amount.
                if (AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderParaInadimplente>() == null)
                {
                    Pessoa = new PessoaDtoNull();

                    return;
                }
            }

            if (Pagamento.IsNotNull())
            {
                Pagamento.SetarClienteCorrente(pessoaDto);

                // Installments that are not paid in cash are cleared when the customer changes,
                // and the customer's default payment form is applied in both branches.
                if (Pagamento.Parcelas.IsNotNull() && Pagamento.Parcelas.Numero > 0
                    && Pagamento.Parcelas.Itens.Any(parcela => parcela.IsAvista == false))
                {
                    DialogoFactory.MostrarDialogoConfirma("As parcelas serão removidas.");

                    Pagamento.Parcelas.Limpar();

                    Pagamento.SetarFormaPagamento(pessoaDto.Cliente.FormaPagamento.Id);

                    RaisePropertyChanged(() => Pagamento);
                }
                else
                {
                    Pagamento.SetarFormaPagamento(pessoaDto.Cliente.FormaPagamento.Id);
                }

                Pagamento.PosicionarPadroesDoCliente();
            }
            else
            {
                // Without a payment panel one is created here, but only when payment in pre-sale
                // is enabled.
                AtualizarPagamentoViewModel();
            }

            base.CallBackSetPropriedadePessoa(pessoaDto);

            // The customer's main phone overwrites any phone typed before the customer was chosen.
            Telefone = pessoaDto.TelefonePrincipal.Numero;
        }

        /// <summary>
        /// Adicionar o telefone
        /// </summary>
        private void AdicionarTelefone()
        {
            // An empty input keeps the current phone; the text is trimmed before it is stored.
            if (!string.IsNullOrEmpty(Texto))
            {
                Telefone = Texto.Trim();
            }

            InicializarPropriedades();
        }

        /// <summary>
        /// Projeta o model no viewModel
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // The payment view model is built before the base projection, which can set Pessoa and
            // so call CallBackSetPropriedadePessoa, where Pagamento is used.
            AtualizarPagamentoViewModel();

            base.ProjectedAsViewModel();

            #region Vendedor Padrão em Preferências de Sistema

            // When a seller is required and none is set, the null object is used so that
            // VerificarVendedor can tell that the seller is still missing.
            if (ConfiguracaoDto.Saida.SolicitarVendedorAoLancarMovimentacaoSaida.Valor && Vendedor.IsNot<PessoaDto>())
            {
                Vendedor = new PessoaDtoNull();
            }

            #endregion

            Telefone = MovimentacaoDto.TelefoneConsumidor;

            // Every change to the item total recalculates the payment totals.
            ListaItens.AtualizouTotalEvent += ListaItensOnAtualizouTotalEvent;
        }

        /// <summary>
        /// Verificar vendedor
        /// </summary>
        private void VerificarVendedor()
        {
            // Nothing happens unless the setting requires a seller and the current seller is still
            // the null object.
            if (!ConfiguracaoDto.Saida.SolicitarVendedorAoLancarMovimentacaoSaida.Valor || Vendedor.IsNot<PessoaDtoNull>())
            {
                return;
            }

            // Iniciar novo documento
            InicializarPropriedades();
            Numero = 0;

            SolicitarVendedor();
        }

        /// <summary>
        /// Atualiza o dto do model
        /// </summary>        
        /// <param name="dto">dto a ser atualizado</param>
        /// <typeparam name="T">Tipo de dto a ser atualizado</typeparam>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is MovimentacaoDto movimentacaoDto))
            {
                return;
            }

            // The phone and the payment data are written to the dto before the base class fills
            // the rest; types other than MovimentacaoDto are left untouched.
            movimentacaoDto.TelefoneConsumidor = Telefone;

            Pagamento?.AtualizarDto(ref movimentacaoDto);
            base.AtualizarDto(ref movimentacaoDto);
        }

        /// <summary>
        /// Obtém ou define a propriedade Telefone.
        /// </summary>    
        public string Telefone
        {
            get { return GetProperty(() => Telefone); }
            set { SetProperty(() => Telefone, value); }
        }

        /// <summary>
        /// Alterar quantidade
        /// </summary>
        protected override void AlterarQuantidade()
        {
            // Pré Venda: Validar autorização no CallBack
            if (HelperObject.IsNotNull(Autorizacao = _permitirAlterarItemPreVenda.Invoke()))
            {
                base.AlterarQuantidade();
            }

            InicializarPropriedades();
        }

        /// <summary>
        /// Alterar preco
        /// </summary>
        protected override void AlterarPreco()
        {
            // Pré Venda: Validar autorização no CallBack
            if (HelperObject.IsNotNull(Autorizacao = _permitirAlterarItemPreVenda.Invoke()))
            {
                base.AlterarPreco();
            }

            InicializarPropriedades();
        }

        /// <summary>
        /// Pode alterar quantidade
        /// </summary>
        /// <returns>true para pode alterar</returns>
        protected override bool PodeAlterarQuantidade()
        {
            // Quantity and price changes are never offered when IsPafEcf is set, whatever the base
            // class allows; the help list below hides the same shortcuts.
            return !DadosSistema.IsPafEcf && base.PodeAlterarQuantidade();
        }

        /// <summary>
        /// Pode alterar preco
        /// </summary>
        /// <returns>true para pode alterar</returns>
        protected override bool PodeAlterarPreco()
        {
            return !DadosSistema.IsPafEcf && base.PodeAlterarPreco();
        }

        /// <summary>
        /// Cancelar item
        /// </summary>
        protected override void CancelarItem()
        {
            // Pré Venda: Validar autorização no CallBack
            if (HelperObject.IsNotNull(Autorizacao = _permitirAlterarItemPreVenda.Invoke()))
            {
                base.CancelarItem();
            }

            InicializarPropriedades();
        }

        /// <summary>
        /// Aplicar desconto no item
        /// </summary>
        protected override void AplicarDescontoItem()
        {
            // Pré Venda: Validar autorização no CallBack
            if (HelperObject.IsNotNull(Autorizacao = _permitirAlterarItemPreVenda.Invoke()))
            {
                base.AplicarDescontoItem();
            }

            InicializarPropriedades();
        }

        /// <summary>
        /// Aplicar acréscimo no item
        /// </summary>
        protected override void AplicarAcrescimoItem()
        {
            // Pré Venda: Validar autorização no CallBack
            if (HelperObject.IsNotNull(Autorizacao = _permitirAlterarItemPreVenda.Invoke()))
            {
                base.AplicarAcrescimoItem();
            }

            InicializarPropriedades();
        }

        /// <summary>
        /// Lista de itens atualizou o total
        /// </summary>
        /// <param name="sender">Sender do evento</param>
        /// <param name="eventArgs">Argumentos do eventos</param>
        private void ListaItensOnAtualizouTotalEvent(object sender, EventArgs eventArgs)
        {
            Pagamento?.Totalizar();
        }

        /// <summary>
        /// Abrir documento
        /// </summary>
        protected override void AbrirDocumento()
        {
            try
            {
                // The parse result is ignored: a non-numeric or overflowing Texto leaves numero at
                // 0, which takes the new-document branch below unless Texto is accepted as a
                // barcode.
                long.TryParse(Texto, out var numero);

                // Only a transient (not yet persisted) document may receive a number here; the
                // exception goes to the catch below, which still resets the input before showing
                // it.
                if (!Dto.IsTransient())
                {
                    throw new Exception("Número do documento não pode ser alterado!");
                }
                                
                // A barcode only opens a new pre-sale when the setting is on, the check in
                // CodigoBarras.Validar passes and the length is 8, 12, 13 or 14; the text is then
                // searched as the first item of a fresh document rather than read as a document
                // number.
                if (ConfiguracaoDto.Saida.AbrirPreVendaAutomaticamenteAoInformarCodigoBarras.Valor && CodigoBarras.Validar(Texto) && 
                    (Texto.Length == 8 || Texto.Length == 13 || Texto.Length == 12 || Texto.Length == 14))
                {
                    // VerificarVendedor runs before the number is assigned because, when a seller
                    // is required and none is set, it resets the input, zeroes Numero and asks for
                    // the seller.
                    VerificarVendedor();
                    Numero = _obterProximoNumeroPreVenda();
                    PesquisarItem(Texto);
                }
                else if (numero == 0)
                {
                    VerificarVendedor();
                    Dto.DataHoraEmissao = DateTime.Now;
                    Numero = _obterProximoNumeroPreVenda();
                } else
                {
                    // The number is assigned after the search is requested; the callback
                    // AtualizarMovimentacaoDto receives the found document, or a
                    // MovimentacaoDtoNull when none exists.
                    _pesquisarPreVendaPorNumero(numero, AtualizarMovimentacaoDto);
                    Numero = numero;
                }

                InicializarPropriedades();
            }
            catch (Exception ex)
            {
                // The input is reset on failure as well, so a rejected number or barcode never
                // stays typed in the field.
                InicializarPropriedades();
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Atualiza o movimentacaoDto
        /// </summary>
        /// <param name="dto">dto da pré venda a ser atualizado</param>
        public void AtualizarMovimentacaoDto(MovimentacaoDto dto)
        {
            try
            {
                // A MovimentacaoDtoNull means no pre-sale was found for the number; the screen
                // then only checks the seller instead of replacing the model.
                if (HelperObject.Is<MovimentacaoDtoNull>(dto))
                {
                    VerificarVendedor();
                    return;
                }

                // The current item list is disposed before UpdateModel loads the found document.
                DisposeListaItens();
                UpdateModel(dto);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(
                    ex.Message, false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Obtém ou define a propriedade Pagamento.
        /// </summary>
        [CustomValidation(typeof(PreVendaViewModel), nameof(VerificarPagamento))]
        public PagamentoViewModel Pagamento
        {
            get { return GetProperty(() => Pagamento); }
            set { SetProperty(() => Pagamento, value); }
        }          

        /// <summary>
        /// Verificar pagamento
        /// </summary>
        /// <param name="value">Validação do pagamento</param>
        /// <param name="context">Contexto da validação</param>
        /// <returns>ValidationResult</returns>
        public static ValidationResult VerificarPagamento(object value, ValidationContext context)
        {
            // With payment in pre-sale turned off, or no payment view model present, the payment
            // never makes the document invalid.
            if (!ConfiguracaoDto.Saida.UtilizarPagamentoNaPreVenda.Valor)
            {
                return ValidationResult.Success;
            }

            if (!(value is PagamentoViewModel pagamento))
            {
                return ValidationResult.Success;
            }

            return pagamento.Valid ? ValidationResult.Success : new ValidationResult("Pagamento inválido");
        }

        /// <summary>
        /// Atualizar o PagamentoViewModel
        /// </summary>
        private void AtualizarPagamentoViewModel()
        {
            if (!ConfiguracaoDto.Saida.UtilizarPagamentoNaPreVenda.Valor)
            {
                return;
            }

            if (Pagamento.IsNull())
            {
                // The payment view model is created once and reused; later calls only reload it
                // from the current dto and recalculate its totals.
                Pagamento = new PagamentoViewModel(MovimentacaoDto, PermitirUsarValeTrocaAcimaCreditoCliente);
                Pagamento.ProjectedAsViewModel();
            }

            Pagamento.UpdateModel(MovimentacaoDto);
            Pagamento.Totalizar();
            // The notification lets bindings on Valid pick up the new payment state.
            RaisePropertyChanged(() => Valid);
        }

        /// <summary>
        /// Command responsável por adicionar telefone
        /// </summary>
        public ICommand AdicionarTelefoneCommand { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Retorna o título da ficha
        /// </summary>        
        public override string ToTituloFicha()
        {
            return TipoMovimentacao.PreVenda.RetornarDescricao();
        }

        /// <summary>
        /// Método que retorna o type Model
        /// </summary>
        /// <returns>Type da ViewModel Principal</returns>
        public override Type ObterTipoViewModelPrincipal()
        {
            return typeof(PreVendaViewModel);
        }

        /// <summary>
        /// Retorna o formulário dedicado para este viewModel
        /// </summary>
        /// <returns>Tipo de framework responsável por mostrar a janela</returns>
        public override Type ObterTipoFormulario()
        {
            return typeof(PreVendaFormulario);
        }

        /// <summary>
        /// Dispose dos objetos
        /// </summary>
        public override void Dispose()
        {
            AdicionarTelefoneCommand = null;

            base.Dispose();
        }

        /// <summary>
        /// Pode imprimir
        /// </summary>
        /// <returns>true para pode imprimir</returns>
        public bool PodeImprimir()
        {
            // Printing requires a selected item and a customer that is not the null object.
            return HelperObject.IsNotNull(ListaItens) && ListaItens.Itens.PossuiItemSelecionado && !HelperObject.Is<PessoaDtoNull>(Pessoa);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Obtém o nome da ficha para atualizar o documento.
        /// </summary>
        public override string FichaAtualizar => "PreVendaFichaAtualizarView";

        /// <summary>
        /// Obtém o Módulo.
        /// </summary>
        public override int Modulo => 42;

        /// <summary>
        /// Obtém ou define o Direito para o Módulo.
        /// </summary>
        public override int DireitoManter => 14;

        /// <summary>
        /// Obtém a análise se documento pode ser editado.
        /// </summary>
        public override bool PodeEditar => HelperObject.Is<Aguardando>(Situacao);        
        
        /// <summary>
        /// Verifica se documento está válido
        /// </summary>
        /// <returns>true para formulário válido</returns>
        public override bool Valido => base.Valido && !MostrarPainelPagamento;
        
        /// <summary>
        /// Obtém a ajuda da tela quando o documento está aberto.
        /// </summary>
        protected override List<string> ListaAjudaDocumentoAberto => new List<string>
        {
            "[-] Valor seguido do atalho para desconto",
            "[+] Valor seguido do atalho para acréscimo",
            "[F2] Número seguido do atalho para adicionar o telefone",
            "[F3] Cliente",
            "[Home] Vendedor",
            "[Enter] Pesquisar/Registrar item",
            "[Delete] Apagar/Cancelar item",
            !DadosSistema.IsPafEcf ? "[Insert] Valor seguido do atalho para alterar a quantidade" : null,
            !DadosSistema.IsPafEcf ? "[Alt+P] Alterar preço unitário" : null,
            "[Ctrl+T] Tabela de preço",
            "[Ctrl+O] Observação",
            "[F5] Digitar observação",
            ConfiguracaoDto.Saida.UtilizarPagamentoNaPreVenda.Valor ? "[F4] Forma de pagamento" : null,
            "[Ctrl+K] Kits",
            "[Ctrl+D] Aplicar desconto no total",
            "[Ctrl+A] Aplicar acréscimo no total"
        };

        /// <summary>
        /// Obtém a ajuda da tela quando o documento está fechado.
        /// </summary>
        protected override List<string> ListaAjudaDocumentoFechado => new List<string>(base.ListaAjudaDocumentoFechado)
        {            
            "[Home] Vendedor"
        };
        
        #endregion
    }
}
