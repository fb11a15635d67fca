/*
 * Drives the editing screen for a manual note (TipoMovimentacao.NotaManual), an outgoing counter
 * movement built on MovimentacaoDocumentoBalcaoViewModel. Opening a document loads the outgoing
 * natures of operation, may ask for a seller and takes the next note number from an injected
 * delegate. Items come from typed searches, from DAV or pre-sale movements merged by the
 * outgoing-movement service, or from restaurant tables and accounts picked in a side panel. A
 * PagamentoViewModel is kept in step with the movement: AtualizarPagamentoViewModel builds or
 * reloads it, the item list's total event re-totals it, and AtualizarDto writes it back. Choosing
 * a customer checks overdue balances, resets payment defaults and offers cashback donation, and
 * Dispose detaches the handlers that AbrirDocumento and ProjectedAsViewModel attach.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Service;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using static Otus.Modulo.Movimentacoes.Base.ViewModels.ItensImportacao;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Pagamentos;
using MelriRa.Application.Core.Services.Interfaces;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.ResumoMovimentosFinanceiro;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Service.Interfaces.Gerenciais;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Comparer;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.IoC;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Security;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Security.Rights;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Report.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.Visitor;

#endregion

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaManual
{
    /// <summary>
    /// Registers itself as its own main view model and form type through
    /// ObterTipoViewModelPrincipal and ObterTipoFormulario, and adds the payment panel, the
    /// tables/accounts panel and the nature-of-operation list to the base counter document.
    /// </summary>
    public class NotaManualViewModel : MovimentacaoDocumentoBalcaoViewModel
    {
        /// <summary>
        /// Static, so one value is shared by every instance of this class. It holds the element
        /// passed to ImportarMesasContasCommand, so that focus can be moved back to its
        /// InformacaoPesquisa text box after the tables/accounts panel reports imported items.
        /// </summary>
        private static object _textoTextEdit;
        /// <summary>
        /// Supplies the next manual note number; AbrirDocumento calls it on each opening of a new
        /// document. Only the full constructor sets it.
        /// </summary>
        private readonly Func<long> _obterProximoNumeroNotaManual;

        /// <summary>
        /// Sets up no commands and no number delegate; only the full constructor wires them.
        /// </summary>
        public NotaManualViewModel()
        {
        }

        /// <summary>
        /// Builds from a base DTO without callbacks, so the commands and the number delegate stay
        /// unset.
        /// </summary>
        public NotaManualViewModel(MovimentacaoBaseDto dto) : base(dto)
        {
        }

        /// <summary>
        /// Passes the search, item, kit, stock, authorisation, person and weighing callbacks to the
        /// base, keeps the seller callback and number delegate for this class, and builds the
        /// commands this screen adds. The seller callback is not passed to the base but stored in
        /// ActionSetVendedor.
        /// </summary>
        public NotaManualViewModel(MovimentacaoDto dto,
                                   Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
                                   Action<ItemDto, Action<ItemDto>> criarItem,
                                   Action<KitDto, decimal, OperacaoFiscalDto, Action<IEnumerable<ItemDto>>>
                                       criarItensKit, Action<ItemDto, Action<ItemDto>> obterItemCalculado,
                                   Action<ISelecaoCommandParameter, Action> navegarEstoque,
                                   Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo,
                                   Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto,
                                   Action obterMovimentacaoCalculada, Action<string, Action<PessoaDto>> actionSetVendedor,
                                   Func<string, IEnumerable<PessoaDto>> obterPessoas, Func<Task<decimal>> capturarPeso,
                                   Func<long> obterProximoNumeroNotaManual)
            : base(
                dto, pesquisarProdutoServico, criarItem, criarItensKit, obterItemCalculado, navegarEstoque,
                permitirVenderEstoqueSaldoNegativo, permitirVenderAcimaDoLimiteDeDesconto, obterMovimentacaoCalculada,
                obterPessoas, capturarPeso)
        {
            ActionSetVendedor = actionSetVendedor;
            // Set after the base constructor has run, so the type is NotaManual whatever type the
            // incoming DTO carried; PodeImportarMesasContas and PodeImportarTodasMovimentacoes
            // both test this value.
            Dto.Tipo = TipoMovimentacao.NotaManual;
            _obterProximoNumeroNotaManual = obterProximoNumeroNotaManual;

            // Every command built here is enabled only while DocumentoAberto is true; the extra
            // conditions below narrow some of them further.
            AlterarDataEmissaoDocumentoCommand =
                new DelegateCommand(AlterarDataEmissaoDocumento, () => DocumentoAberto);

            // Changing the nature of operation is offered only on pharmacy installations
            // (DadosSistema.IsFarmacia).
            AlterarNaturezaOperacaoCommand =
                new DelegateCommand(AlterarNaturezaOperacao, () => DocumentoAberto && DadosSistema.IsFarmacia);

            // The payment panel cannot be toggled while the tables/accounts panel is shown, and
            // PodeImportarMesasContas in turn requires the payment panel to be hidden, so through
            // these two commands the panels are never opened together.
            AbrirPagamentoCommand =
                new DelegateCommand<object>(NavegarPainelPagamento, arg => DocumentoAberto && !MostrarPainelMesasContas);

            ImportarMesasContasCommand =
                new DelegateCommand<object>(ImportarMesasContas, PodeImportarMesasContas);

            ImportarTodasMovimentacoesPorTipoCommand =
                new DelegateCommand<object>(ImportarTodasMovimentacoes, PodeImportarTodasMovimentacoes);
        }

        private bool PodeImportarTodasMovimentacoes(object arg)
        {
            return DocumentoAberto &&
                   Dto.Tipo == TipoMovimentacao.NotaManual;
        }

        /// <summary>
        /// Imports, after a yes/no prompt about pending pre-sales, every movement the
        /// outgoing-movement service returns for the fixed origin and situation arguments passed
        /// below. Declining the prompt leaves the document untouched; accepting hands the ids to
        /// the same ImportarDav path used by the selection list.
        /// </summary>
        private async void ImportarTodasMovimentacoes(object obj)
        {
            if (DialogoFactory.MostrarDialogoSimNao(
                    "Deseja importar todas as Pré-vendas com situação 'Pendente'?") !=
                MessageBoxResult.Yes)
            {
                return;
            }
            // The service task is read through Result, so the full id list is known before
            // ImportarDav is awaited.
            var ids = DadosSistema.GetService()
                                  .Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<MovimentacaoDto>>>(
                                      s =>
                                          s.ObterMovimentacoesPorOrigemSituacao(
                                              4, 1))
                                  .Result.Select(x => x.Id);
            await ImportarDav(ids);
        }

        private bool PodeImportarMesasContas(object arg)
        {
            // Table import needs a restaurant or hotel installation, an open manual note and the
            // payment panel hidden.
            return DocumentoAberto && DadosSistema.IsRestauranteOuHotel && Dto.Tipo == TipoMovimentacao.NotaManual &&
                   !MostrarPainelPagamento;
        }

        #region
        /// <summary>
        /// Remembers the sender element for later refocusing, toggles the tables/accounts panel and
        /// moves the panel's focus to its number field.
        /// </summary>
        private void ImportarMesasContas(object obj)
        {
            // Read later by ImportarMesasContasViewModelOnImportouItensEvent, which fires from the
            // panel after this method has returned.
            _textoTextEdit = obj;
            MostrarPainelMesasContas = !MostrarPainelMesasContas;
            ImportarMesasContasViewModel.MudarFocoNumero();
        }
        #endregion

        #region Comandos

        /// <summary>
        /// Builds a new selection parameter on each read: it opens MovimentacaoSaidaListaView and,
        /// when the user returns a selection, runs the asynchronous callback below with the chosen
        /// movements.
        /// </summary>
        public ISelecaoCommandParameter ImportarDavCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<IEnumerable<MovimentacaoBaseDto>>("MovimentacaoSaidaListaView",
                                                                                     async (result) =>
                                                                                     {
                                                                                         // Every selected movement must be a DAV or a
                                                                                         // pre-sale whose situation, looked up by code, is a
                                                                                         // pending one; a single movement outside that rule
                                                                                         // rejects the whole selection with a message. An
                                                                                         // empty selection satisfies All, forms no groups and
                                                                                         // goes on to import an empty id list.
                                                                                         if (result.All(
                                                                                             x => (x.Dav || x.Tipo == TipoMovimentacao.PreVenda) &&
                                                                                                  SituacoesMovimentacao
                                                                                                      .ObterPorCodigo(
                                                                                                          x.Situacao
                                                                                                           .Codigo)
                                                                                                      .Is<IPendente
                                                                                                      >()))
                                                                                         {
                                                                                             // Grouping by person id detects selections from more
                                                                                             // than one customer: movements for persons A, A and
                                                                                             // B form two groups, so the user must confirm before
                                                                                             // they are imported, while A, A and A import at
                                                                                             // once.
                                                                                             if (result.GroupBy(
                                                                                                 x =>
                                                                                                     x.Pessoa.Id)
                                                                                                       .Count() > 1)
                                                                                             {
                                                                                                 if (DialogoFactory
                                                                                                         .MostrarDialogoSimNao(
                                                                                                             "Foram selecionadas movimentações de pessoas diferentes. Deseja continuar?") ==
                                                                                                     MessageBoxResult
                                                                                                         .Yes)
                                                                                                 {
                                                                                                     await ImportarDav(result.Select(x => x.Id));
                                                                                                 }
                                                                                             }
                                                                                             else
                                                                                             {
                                                                                                await ImportarDav(result.Select(x => x.Id));
                                                                                             }
                                                                                         }
                                                                                         else
                                                                                         {
                                                                                             DialogoFactory
                                                                                                 .MostrarDialogoConfirma
                                                                                                 ("Selecione movimentações do tipo 'DAV' ou 'Pré-venda' com situação pendente!");
                                                                                         }
                                                                                     });
            }
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Shows the loader, opens the document if needed so it has a number and a nature, copies
        /// the current screen state into a new DTO of the same type and asks the service to merge
        /// the chosen movements into it. The continuation runs on the main thread: it hides the
        /// loader, shows a faulted task's exception without rethrowing, and otherwise hands the
        /// merged DTO to ValidarMovimentacaoImportada.
        /// </summary>
        private async Task ImportarDav(IEnumerable<string> ids)
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            if (!DocumentoAberto)
            {
                AbrirDocumento();
            }

            var movimentacaoDto = new MovimentacaoDto {Tipo = Dto.Tipo};
            // AtualizarDto fills the new DTO with nature, referenced movements, freight, payment
            // and commission state, and can throw for term payments on the reserved consumer
            // before any service call is made.
            AtualizarDto(ref movimentacaoDto);
            await DadosSistema.GetService()
                              .Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(
                                  s => s.ImportarMovimentacoesParaDto(movimentacaoDto, ids.ToArray()))
                              .ContinueWith(task => ThreadPrincipal.Executar(() =>
                              {
                                  LoaderProcessoService.EsconderLoader();

                                  if (task.IsFaulted)
                                  {
                                      HelperException.ShowLastException(task.Exception, lancaException: false,
                                                                        comoAviso: false);
                                      return;
                                  }
                                  
                                  ValidarMovimentacaoImportada(task.Result);
                              }));
        }

        /// <summary>
        /// Checks the imported products, loads the DTO into the screen, discards the payment model
        /// and rebuilds it from the loaded movement, then refreshes the freight column flag. Any
        /// exception is shown as a message and not rethrown, so the steps after the failing one are
        /// skipped.
        /// </summary>
        private void ValidarMovimentacaoImportada(MovimentacaoDto dto)
        {
            try
            {
                VerificarProdutosImportados(dto);

                UpdateModel(dto);
                // Setting Pagamento to null makes AtualizarPagamentoViewModel build a new
                // PagamentoViewModel from the loaded movement instead of reloading the old one.
                Pagamento = null;
                AtualizarPagamentoViewModel();

                RaisePropertyChanged(() => ListaItens.ExibirFrete);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        /// <summary>
        /// Toggles the payment panel. Focus goes back to the search text box through DormirAsync
        /// with a delay argument of 100, and only while the tables/accounts panel is hidden.
        /// </summary>
        private void NavegarPainelPagamento(object obj)
        {
            MostrarPainelPagamento = !MostrarPainelPagamento;

            if (!MostrarPainelMesasContas)
            {
                DormirAsync(100, o => FocarNoTexto(obj));
            }
        }

        /// <summary>
        /// Walks the element tree from obj looking for a TextEdit named InformacaoPesquisa and
        /// focuses it; when none is found Property is null and nothing happens.
        /// </summary>
        private void FocarNoTexto(object obj)
        {
            var frameworkElementVisitor = new FrameworkElementVisitor<TextEdit>("InformacaoPesquisa");
            frameworkElementVisitor.Visit(obj);
            frameworkElementVisitor.Property?.Focus();
        }
        #endregion

        /// <summary>
        /// Requires the PermitirAlterarDataHoraEmissao right; a null authorisation ends the method
        /// with no change. The dialog starts at today's date and has DateTime.MinValue as its lower
        /// bound.
        /// </summary>
        private void AlterarDataEmissaoDocumento()
        {
            if (DadosSistema.AutenticacaoService.Instancia
                            .VerificarPermissao<MovimentacaoSaida, PermitirAlterarDataHoraEmissao>() == null)
            {
                return;
            }

            var dataEmissao = DateTime.Today;
            if (DialogoFactory.MostrarDialogoEntradaData(ref dataEmissao, DateTime.MinValue, "Data de emissão",
                                                         "Informe a data de emissão do documento") ==
                MessageBoxResult.OK)
            {
                // Only the day comes from the dialog; hour and minute are the current ones and
                // seconds are zeroed, so picking a day at 14:27:45 stores that day at 14:27:00.
                DataHoraEmissao = new DateTime(dataEmissao.Year, dataEmissao.Month, dataEmissao.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0);
            }
        }

        /// <summary>
        /// Offers the natures loaded by AbrirDocumento in a combo box shown by Descricao;
        /// cancelling returns null and leaves the selection alone.
        /// </summary>
        private void AlterarNaturezaOperacao()
        {
            var naturezaOperacao =
                DialogoFactory
                    .MostrarDialogoComboBox<NaturezaOperacaoDto>("Informe a natureza de operação.",
                                                                 "Natureza de operação", NaturezasOperacao.Itens,
                                                                 "Descricao");

            if (naturezaOperacao.IsNull())
            {
                return;
            }

            // The DTO is not written here; the handler attached to AlterouItemSelecionadoEvent in
            // AbrirDocumento copies a newly selected nature into MovimentacaoDto.
            NaturezasOperacao.Posicionar(x => x.Codigo.Equals(naturezaOperacao.Codigo));
        }

        /// <summary>
        /// Sets the emission time, refuses to reopen a document that already has an identity,
        /// rebuilds the outgoing natures with the first one selected, subscribes to their selection
        /// changes, then checks the seller and takes the next note number. Any exception, including
        /// the refusal, still runs InicializarPropriedades and is shown without rethrowing.
        /// </summary>
        protected override void AbrirDocumento()
        {
            try
            {
                DataHoraEmissao = DateTime.Now;

                // A persisted (non-transient) DTO is stopped here before any numbering;
                // DataHoraEmissao has already been set by then.
                if (!Dto.IsTransient())
                {
                    throw new Exception("Número do documento não pode ser alterado!");
                }

                NaturezasOperacao = new Lista<NaturezaOperacaoDto>();
                // Only natures flagged IsSaida are offered, and the first of them becomes the
                // selection.
                NaturezasOperacao.Adicionar(MovimentacaoDto.OpcoesNaturezaOperacao.Where(x => x.IsSaida));
                NaturezasOperacao.PosicionarNoPrimeiro();

                // The MovimentacaoDtoNull null object is skipped, so the nature is written only to
                // a real movement and only when the list has a selection.
                if (MovimentacaoDto.IsNot<MovimentacaoDtoNull>() && NaturezasOperacao.PossuiItemSelecionado)
                {
                    MovimentacaoDto.NaturezaOperacao = NaturezasOperacao.ItemSelecionado;
                }

                NaturezasOperacao.AlterouItemSelecionadoEvent += NaturezasOperacoesOnAlterouItemSelecionadoEvent;

                // With automatic opening on, the text already typed (Texto) is searched as an item
                // right after the number is taken; otherwise only the seller check and numbering
                // run.
                if (DadosSistema.ConfiguracaoDto.Saida.AbrirNotaManualAutomaticamenteAoLancarItem.Valor)
                {
                    // VerificarVendedor may zero Numero while asking for a seller; the assignment
                    // after it sets the real number.
                    VerificarVendedor();
                    Numero = _obterProximoNumeroNotaManual.Invoke();
                    PesquisarItem(Texto);
                }
                else
                {
                    VerificarVendedor();
                    Numero = _obterProximoNumeroNotaManual.Invoke();
                }

                InicializarPropriedades();
            }
            catch (Exception ex)
            {
                InicializarPropriedades();
                HelperException.ShowLastException(ex, lancaException: false, comoAviso: false);
            }
        }

        /// <summary>
        /// Copies a newly selected nature into the movement and raises NaturezasOperacao so
        /// bindings read the list again.
        /// </summary>
        protected virtual void NaturezasOperacoesOnAlterouItemSelecionadoEvent(object sender,
                                                                       NaturezaOperacaoDto naturezaOperacao)
        {
            MovimentacaoDto.NaturezaOperacao = naturezaOperacao;
            RaisePropertyChanged(() => NaturezasOperacao);
        }

        /// <summary>
        /// Does nothing unless the configuration asks for a seller and none is set yet (Vendedor is
        /// the PessoaDtoNull null object). Otherwise it resets the properties, zeroes the number
        /// and opens the seller prompt; AbrirDocumento assigns the number again afterwards.
        /// </summary>
        private void VerificarVendedor()
        {
            if (!DadosSistema.ConfiguracaoDto.Saida.SolicitarVendedorAoLancarMovimentacaoSaida.Valor
                || !Vendedor.Is<PessoaDtoNull>())
            {
                return;
            }

            InicializarPropriedades();
            Numero = 0;
            SolicitarVendedor();
        }

        /// <summary>
        /// Runs when a customer is chosen. A customer with a positive overdue amount is rejected,
        /// and Pessoa reset to the null object, when the alert is on and the user does not press
        /// OK, or when the PermitirVenderParaInadimplente right is missing. An accepted customer
        /// goes to the base, then the payment model takes that customer's payment form and
        /// defaults, and the cashback and store-credit checks run.
        /// </summary>
        protected override void CallBackSetPropriedadePessoa(PessoaDto pessoaDto)
        {
            if (pessoaDto.Cliente.IsNot<ClienteDtoNull>() && pessoaDto.Cliente.ValorEmAtraso > 0)
            {
                // With the alert off the dialog is never shown and the else branch's permission
                // check decides alone; pressing OK also falls through to that check.
                if (DadosSistema.ConfiguracaoDto.Saida.AlertarClienteInadimplente.Valor &&
                    DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(pessoaDto.Cliente.AvisoValorEmAtraso,
                                                                          "Situação 1. Verifique!") !=
                    MessageBoxResult.OK)
                {
                    Pessoa = new PessoaDtoNull();
                    return;
                }
                else
                {
                    if (
                    DadosSistema.AutenticacaoService.Instancia
                                .VerificarPermissao<MovimentacaoSaida, PermitirVenderParaInadimplente>() == null)
                    {
                        Pessoa = new PessoaDtoNull();
                        return;
                    }
                }
            }
            base.CallBackSetPropriedadePessoa(pessoaDto);
            // With no payment model yet, one is built from the movement instead of being adjusted
            // to the customer.
            if (Pagamento.IsNotNull())
            {
                Pagamento.SetarClienteCorrente(pessoaDto);

                // Existing instalments are cleared, with a notice, when any of them is not cash or
                // uses a species code other than 1; otherwise they are kept and only the payment
                // form changes.
                if (Pagamento.Parcelas.IsNotNull() && Pagamento.Parcelas.Numero > 0)
                {
                    if (Pagamento.Parcelas.Itens.Any(parcela => !parcela.IsAvista) ||
                        Pagamento.Parcelas.Itens.Any(parcela => parcela.Especies.ItemSelecionado.Codigo != 1))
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
                }
                else
                {
                    Pagamento.SetarFormaPagamento(pessoaDto.Cliente.FormaPagamento.Id);
                }

                Pagamento.PosicionarPadroesDoCliente();
                // The credit-limit part, when present, is pointed at the same customer.
                if (Pagamento.LimiteCredito.IsNotNull())
                {
                    Pagamento.LimiteCredito.Pessoa = pessoaDto;
                }
            }
            else
            {
                AtualizarPagamentoViewModel();
            }
            

            VerificarCreditoCashback(pessoaDto);
        }

        /// <summary>
        /// Tells the operator about cashback and store-credit balances for the chosen customer and
        /// can start a cashback donation.
        /// </summary>
        public void VerificarCreditoCashback(PessoaDto pessoa)
        {
            #region Cashback
            if (pessoa.Cliente.TotalCashback > decimal.Zero)
            {
                // && binds tighter than ||, so the message is shown either when the threshold
                // setting is on and the total exceeds the configured value, or when the user lacks
                // PermitirDescontarCashback on its own; a total of 50 against a threshold of 100
                // still shows it for a user without that right.
                if (DadosSistema.ConfiguracaoDto.Saida.SolicitarUtilizarCashbackAcimaValorEstipuladoNfe.Valor &&
                    pessoa.Cliente.TotalCashback >
                    DadosSistema.ConfiguracaoDto.Saida.ValorEstipuladoSolicitarCashbackNfe.Valor ||
                    !DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirDescontarCashback>())
                {
                    // A No answer to this dialog, whose default button is labelled Doar, starts
                    // the donation; any other answer only closes the message.
                    if (DialogoFactory.MostrarDialogoConfirmarAnular(string.Format(
                                "O total de cashback do cliente é {0:C}.\n Para descontar esse valor use \n[Ctrl+B] Descontar cashback." ,
                                pessoa.Cliente.TotalCashback), comoAviso: false, anchoragePosition: HorizontalAlignment.Center, tipoBotaoPadrao:"Doar") ==
                        MessageBoxResult.No)
                    {
                        var pessoasDto = DadosSistema.GetService().Canal<IPessoaModuleService, IEnumerable<PessoaDto>>(service => service.ObterPessoasReceptorasDoacaoCashBack());

                        // An empty receiver list ends silently; one receiver is used without
                        // asking, several are offered in a combo box where cancelling gives null
                        // and stops the donation.
                        if (pessoasDto.Any())
                        {
                            PessoaDto pessoaDestino = pessoasDto.Count() == 1
                                                          ? pessoasDto.FirstOrDefault()
                                                          : DialogoFactory.MostrarDialogoComboBox<PessoaDto>("Selecione uma pessoa para doação do cashback",
                                                                                                      "Pessoas",
                                                                                                      pessoasDto, "Nome");

                            if (pessoaDestino.IsNotNull())
                            {
                                TransferirCashback(new TransferenciaCashbackDto { PessoaDestinoReferencia = pessoaDestino, PessoaOrigemReferencia = pessoa, Valor = pessoa.Cliente.TotalCashback, Doacao = true});
                                // TransferirCashback handles its own errors and does not throw, so
                                // this line runs after any outcome of that call.
                                pessoa.Cliente.TotalCashback = decimal.Zero;
                            }
                        }
                    }
                }
            }
            #endregion
            #region Crédito troca
            // Store credit is only announced; it is used by choosing the species named in the
            // message.
            if (pessoa.Cliente.TotalCreditoDevolucoes > decimal.Zero)
            {
                DialogoFactory.MostrarDialogoConfirma(String.Format("O total de créditos do cliente é {0:C}.\n Para utilizá-lo selecione a espécie 'Crédito loja' no menu [Ctrl+P] Forma de pagamento.",
                                                                     pessoa.Cliente.TotalCreditoDevolucoes));
            }
            #endregion
        }

        /// <summary>
        /// Needs the PermitirTransferirCashback right; without it the method returns with no
        /// message. Service failures are shown with the inner exception's message when there is
        /// one, else the outer message.
        /// </summary>
        public void TransferirCashback(TransferenciaCashbackDto transferenciaCashbackDto)
        {
            try
            {
                if (DadosSistema.AutenticacaoService.Instancia
                                .VerificarPermissao<MovimentacaoSaida, PermitirTransferirCashback>() == null)
                {
                    return;
                }

                DadosSistema.GetService().Canal<IGestaoCashbackModuleService>(service => service.TransferirCashback(transferenciaCashbackDto));
                DialogoFactory.MostrarDialogoConfirma("Doação de cashback realizada com sucesso");
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.InnerException?.Message ?? exception.Message);
            }
        }

        #region Propriedades

        public bool MostrarPainelPagamento
        {
            get { return GetProperty(() => MostrarPainelPagamento); }
            set
            {
                // Changing this also raises AguardandoConferenciaPagamento, which is derived from
                // it.
                SetProperty(() => MostrarPainelPagamento, value,
                            () => { RaisePropertyChanged(() => AguardandoConferenciaPagamento); });
            }
        }

        /// <summary>
        /// True while the configuration demands a payment check for manual notes and the payment
        /// panel is not shown; opening the panel makes it false.
        /// </summary>
        public bool AguardandoConferenciaPagamento
        {
            get
            {
                return DadosSistema.ConfiguracaoDto.Saida.ExigirConferenciaPagamentoNotaManual.Valor &&
                       !MostrarPainelPagamento;
            }
        }

        public bool PagamentoLiberaGravar
        {
            // O AguardandoConferenciaPagamento indica que deve exibir o pagamento antes de poder gravar
            // já a validação da parcela simplesmente verifica se está dentro das regras de validação e não está visível
            // ainda isso ocorre pois antes da conferência obrigatória a NM não realizava essa conferência
            // por esse motivo não faz sentido validar aquilo que ninguém viu ainda, visto que vai ser exibido na tela para o
            // operador conferir e realizando isso ele pode realizar as validações necessárias caso a mesma esteja invalida
            get
            {
                // With the check required and the panel hidden, saving is allowed exactly when the
                // payment panel could be opened; once the panel is visible, the payment model's
                // own Valido decides. A missing command or a missing payment model gives false.
                return AguardandoConferenciaPagamento
                           ? AbrirPagamentoCommand?.CanExecute(null) ?? false
                           : Pagamento?.Valido ?? false;
            }
        }

        /// <summary>
        /// Opens the payment panel only when it is closed and the command allows it; unlike the
        /// toggling command it never closes the panel.
        /// </summary>
        public void AbrirPainelPagamento()
        {
            if (!MostrarPainelPagamento)
            {
                if (AbrirPagamentoCommand?.CanExecute(null) ?? false)
                {
                    AbrirPagamentoCommand.Execute(null);
                }
            }
        }

        /// <summary>
        /// Also read by Valido: the document is invalid while this panel is open.
        /// </summary>
        public bool MostrarPainelMesasContas
        {
            get { return GetProperty(() => MostrarPainelMesasContas); }
            set { SetProperty(() => MostrarPainelMesasContas, value); }
        }

        /// <summary>
        /// Carried unchanged from the DTO in ProjectedAsViewModel back into it in AtualizarDto.
        /// </summary>
        public IEnumerable<MovimentacaoReferenciadaDto> MovimentacoesReferenciadasDto { get; set; }

        [Valid]
        public PagamentoViewModel Pagamento
        {
            get { return GetProperty(() => Pagamento); }
            set { SetProperty(() => Pagamento, value); }
        }

        public MovimentacaoDocumentoBalcaoImportarMesasContasViewModel ImportarMesasContasViewModel
        {
            get { return GetProperty(() => ImportarMesasContasViewModel); }
            set { SetProperty(() => ImportarMesasContasViewModel, value); }
        }

        public CodigoDescricaoDto ModalidadeFrete
        {
            get { return GetProperty(() => ModalidadeFrete); }
            set { SetProperty(() => ModalidadeFrete, value); }
        }

        /// <summary>
        /// Read from the DTO on projection, set true by VerificarComissao when a positive surcharge
        /// is accepted and false when the surcharge dialog is declined, and written back in
        /// AtualizarDto.
        /// </summary>
        public bool ComissaoSubsidiada { get; set; }

        #endregion


        /// <summary>
        /// Copies freight, referenced movements and the commission flag from the DTO, builds the
        /// payment model and the tables/accounts panel model, then lets the base project the rest.
        /// The item-list total handler is attached only after the base call, and when the DTO is
        /// being imported the payment model is reloaded again at the end.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            ModalidadeFrete = MovimentacaoDto.ModalidadeFrete;
            MovimentacoesReferenciadasDto = MovimentacaoDto.MovimentacoesReferenciadas;
            AtualizarPagamentoViewModel();
            ImportarMesasContasViewModel = new MovimentacaoDocumentoBalcaoImportarMesasContasViewModel();
            // Detached in Dispose together with the other two handlers.
            ImportarMesasContasViewModel.ImportouItensEvent += ImportarMesasContasViewModelOnImportouItensEvent;
            ComissaoSubsidiada = MovimentacaoDto.ComissaoSubsidiada;
            base.ProjectedAsViewModel();
            ListaItens.AtualizouTotalEvent += ListaItensOnAtualizouTotalEvent; 
            if (MovimentacaoDto.Importando)
            {
                AtualizarPagamentoViewModel();
            }
        }

        /// <summary>
        /// Writes this screen's state into the DTO before the base writes the rest: selected
        /// nature, referenced movements, freight, payment data and commission flag. Precondition:
        /// dto is a MovimentacaoDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;

            if (NaturezasOperacao?.PossuiItemSelecionado ?? false)
            {
                movimentacaoDto.NaturezaOperacao = NaturezasOperacao?.ItemSelecionado;
            }

            movimentacaoDto.MovimentacoesReferenciadas = MovimentacoesReferenciadasDto;
            movimentacaoDto.ModalidadeFrete = ModalidadeFrete;
            Pagamento?.AtualizarDto(ref movimentacaoDto);
            movimentacaoDto.ComissaoSubsidiada = ComissaoSubsidiada;
            // Throws when any entry is not cash, the current person is the system-reserved
            // consumer and some entry uses a species code other than 29: one term entry of another
            // species on the reserved consumer throws, while entries that all use species 29 pass.
            if (movimentacaoDto.PagamentosRecebimentos.Any(recebimento => !recebimento.AVista) && Dto.Pessoa.ConsumidorReservadoSistema)
            {
              if(movimentacaoDto.PagamentosRecebimentos.Any(recebimento => recebimento.EspeciePagamento.Codigo != 29))
                {
                    throw new Exception("Existem parcelas à prazo e não informado um cliente cadastrado.");
                }
            }
            
            base.AtualizarDto(ref movimentacaoDto);
        }

        /// <summary>
        /// Runs when the tables/accounts panel reports imported items. It closes the panel,
        /// schedules refocus, drops cancelled items, notes each distinct table or account in the
        /// observation, fetches all referenced products in one call and creates a restaurant item
        /// per item and per add-on. It then may add a minimum-consumption item, sets the customer
        /// when all items share one person, and offers surcharges for commission and cover.
        /// </summary>
        private void ImportarMesasContasViewModelOnImportouItensEvent(
            object sender, IEnumerable<ItemMesaContaDto> itens)
        {
            MostrarPainelMesasContas = !MostrarPainelMesasContas;

            DormirAsync(100, o => FocarNoTexto(_textoTextEdit));

            // When every item is cancelled nothing else happens; the panel is already closed and
            // the refocus already scheduled.
            var itensVender = itens.Where(item => !item.Cancelado);

            if (!itensVender.Any())
            {
                return;
            }

            // Numbers 5, 5 and 7 give two distinct values, so two lines are appended to
            // Observacao, for 5 and 7, each built with the configured restaurant type word and
            // ending in a newline.
            var numerosMesasContasImportadas = itensVender.Select(x => x.NumeroMesaConta).Distinct();
            Observacao = Observacao +
                         String.Join("",
                                     numerosMesasContasImportadas.Select(
                                         numeroMesaContaImportada =>
                                         string.Format("Consumo da {0} {1}\n", DadosSistema.TipoRestaurante,
                                                       numeroMesaContaImportada)));


            DadosSistema.GetService()
                        .Canal<IRestauranteModuleService, Task<IEnumerable<MesaContaCreditoDto>>>(
                            x => x.ObterMesaContaCreditoNaoUtilizado(numerosMesasContasImportadas, true));

            // Product references of the items and of their add-ons are merged without duplicates
            // so a single service call fetches them all.
            var produtosEmpresaReferencia = itensVender.Select(x => x.ProdutoServicoEmpresaReferencia).Distinct()
                                                       .ToListEmptyWhenNull()
                                                       .Union(itensVender.SelectMany(
                                                           item =>
                                                               item.Adicionais.Select(
                                                                   adicional =>
                                                                       adicional.ProdutoEmpresaReferencia)).Distinct
                                                           ().ToListEmptyWhenNull());

            var produtos = DadosSistema.GetService()
                                       .Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(
                                           s =>
                                           s.ObterProdutoServicoEmpresaPorId(produtosEmpresaReferencia.ToArray()));

            foreach (var item in itensVender)
            {
                try
                {
                    // FirstOrDefault gives null when the service did not return the product, and
                    // that value is passed on to CriarItemRestaurante.
                    var produto = produtos.FirstOrDefault(x => x.Id.Equals(item.ProdutoServicoEmpresaReferencia));
                    PessoaDto garcom = new PessoaDtoNull();
                    // The waiter is looked up per item; without a reference the PessoaDtoNull null
                    // object is used.
                    if (!string.IsNullOrEmpty(item.GarcomReferencia))
                    {
                        garcom = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(s => s.ObterPessoaPorId(item.GarcomReferencia));
                    }

                    ListaItens.CriarItemRestaurante(produto, item.Quantidade, item.ValorUnitario, garcom, item.ComponentesRemovidos, item.DepartamentoReferencia, item.Id, item.Frete);

                    foreach (var adicional in item.Adicionais)
                    {
                        var produtoAdicional =
                            produtos.FirstOrDefault(x => x.Id.Equals(adicional.ProdutoEmpresaReferencia));

                        // Add-on quantity is per unit of the parent item, so it is multiplied: 2
                        // add-ons on an item of quantity 3 add 6. Add-ons carry the parent's
                        // department and id and a freight of 0.
                        ListaItens.CriarItemRestaurante(produtoAdicional, adicional.Quantidade*item.Quantidade, adicional.PrecoUnitario,
                            garcom,
                            Enumerable.Empty<ComponenteDtoNull>(), item.DepartamentoReferencia, item.Id, 0);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is written to the console and rethrown, which ends the loop
                    // and the handler.
                    Console.WriteLine(ex);
                    throw;
                 }
                finally
                {
                    // The finally block runs for every item, a failing one included: it reloads
                    // the screen from MovimentacaoDto and refreshes the freight column flag.
                    ValidarMovimentacaoImportada(MovimentacaoDto);
                    RaisePropertyChanged(() => ListaItens.ExibirFrete);
                } 
            }

            // Runs after all items are in, so the total compared with the minimum includes them.
            VerificarConsumacaoMinima();

            // The customer is set only when all items carry the same non-empty person id; items
            // for several people leave the customer unchanged.
            var pessoasReferencia = itensVender.Select(item => item.PessoaId).Distinct().ToListEmptyWhenNull();
            if (pessoasReferencia.Any() && pessoasReferencia.Count == 1 &&
                !pessoasReferencia.FirstOrDefault().IsObjectIdDefaultOrEmpty())
            {
                var pessoaDto =
                    DadosSistema.GetService()
                                .Canal<IPessoaModuleService, PessoaDto>(
                                    service => service.ObterPessoaPorId(pessoasReferencia.FirstOrDefault()));

                //Verifica se a pessoa está sem CPF/CNPJ informado
                if (pessoaDto.CpfCnpj.IsNullOrEmpty())
                {
                    // With the ClienteDtoNull null object, CallBackSetPropriedadePessoa skips the
                    // overdue-balance check for this person.
                    pessoaDto.Cliente = new ClienteDtoNull();
                }

                CallBackSetPropriedadePessoa(pessoaDto);
            }

            VerificarComissao(itensVender, numerosMesasContasImportadas);
            
            // Focus is scheduled again at the end, after the surcharge dialog of
            // VerificarComissao.
            DormirAsync(100, o => FocarNoTexto(_textoTextEdit));
        }

        /// <summary>
        /// Returns a delegate rather than a result; each call of it queries the authentication
        /// service again for PermitirOptarPorNaoSomarComissao.
        /// </summary>
        public Func<bool> VerificarPermissaoOptarPorNaoSomarComissao()
        {
            return () => DadosSistema.AutenticacaoService.Instancia.VerificarPermissao
                                     <MovimentacaoSaida, PermitirOptarPorNaoSomarComissao>() != null;
        }

        /// <summary>
        /// Acts only when the items carry commission or a cover charge is configured. The dialog
        /// gets the current total, the summed commission, the count of tables or accounts and the
        /// cover value, and returns the chosen surcharge. Accepting applies it to the item list and
        /// marks the commission subsidised when it is above zero; a zero surcharge leaves the flag
        /// as it was. Declining always clears the flag.
        /// </summary>
        public void VerificarComissao(IEnumerable<ItemMesaContaDto> itensVender, IEnumerable<long> numerosMesasContasImportadas)
        {
            var valorComissao = itensVender.Sum(item => item.ValorComissao);
            if (valorComissao > 0 || DadosSistema.ConfiguracaoDto.Saida.CouvertArtistico.Valor > 0)
            {
                decimal acrescimo;
                if (DialogoFactory.MostrarDialogoConfirmaAcrescimos(out acrescimo,
                                                                    "Adicionar acréscimos no documento fiscal?",
                                                                    Dto.Total,
                                                                    valorComissao,
                                                                    numerosMesasContasImportadas.Count(),
                                                                    DadosSistema.ConfiguracaoDto.Saida.CouvertArtistico.Valor,
                                                                    VerificarPermissaoOptarPorNaoSomarComissao(),
                                                                    DadosSistema.VerificarPermissao
                                                                    <MovimentacaoSaida, PermitirOptarPorNaoSomarComissao>()) == MessageBoxResult.OK)
                {
                    ListaItens.Acrescimo = acrescimo;
                    if (acrescimo > 0)
                    {
                        ComissaoSubsidiada = true;
                    }
                }
                else
                {
                    //Caso o usuário não tenha permissão de escolher não somar comissão.
                    if (DadosSistema.AutenticacaoService.Instancia
                                .VerificarPermissao<MovimentacaoSaida, PermitirOptarPorNaoSomarComissao>() == null)
                    {
                        DialogoFactory.MostrarDialogoConfirma("Todos os itens lançados serão removidos.");

                        //So envia o Comando para banco de dados caso tenha algum MesaConta lançado
                        if (itensVender.Select(y => y.Id).Any())
                        {
                            DadosSistema.GetService()
                                        .Canal<IRestauranteModuleService, Task>(
                                            x =>
                                                x.ReabrirItensMesasContas(
                                                    itensVender.Select(y => y.Id)));
                        }
                        
                        

                        // The view's item list and the DTO's item list are both emptied, totals
                        // are recomputed, and the imported numbers and observation are cleared.
                        ListaItens.Itens.Limpar();
                        ListaItens.AtualizarTotais();
                        ListaItens.Dto.Itens = new List<ItemDto>();
                        ImportarMesasContasViewModel.Numeros.Limpar();
                        Dto.Observacao = string.Empty;
                    }
                    ComissaoSubsidiada = false;
                }
            }

            
        }

        /// <summary>
        /// Applies only on restaurant or hotel installations with a configured minimum-consumption
        /// product that the service still returns. When the movement total is at or below that
        /// product's current sale price, one unit is added priced at the difference: a total of 80
        /// against a price of 100 adds an item worth 20, and a total of exactly 100 adds an item
        /// worth 0.
        /// </summary>
        private void VerificarConsumacaoMinima()
        {
            if (!DadosSistema.IsRestauranteOuHotel)
            {
                return;
            }

            if (DadosSistema.ConfiguracaoDto.Saida.ProdutoServicoConsumacaoMinima.Referencia.IsNullOrEmpty())
            {
                return;
            }

            var produtoServicoConsumacaoMinima = DadosSistema.GetService()
                                                             .Canal<IProdutoServicoModuleService,
                                                                 IEnumerable<ProdutoServicoEmpresaDto>>(
                                                                 s =>
                                                                 s.ObterProdutoServicoEmpresaPorId(
                                                                     DadosSistema.ConfiguracaoDto.Saida.ProdutoServicoConsumacaoMinima.Referencia))
                                                             .FirstOrDefault();

            if (produtoServicoConsumacaoMinima.IsNull())
            {
                return;
            }

            if (MovimentacaoDto.Total > produtoServicoConsumacaoMinima.Preco.PrecoVendaVigente)
            {
                return;
            }

            ListaItens.CriarItemRestaurante(produtoServicoConsumacaoMinima, 1,
                                            produtoServicoConsumacaoMinima
                                                .Preco.PrecoVendaVigente
                                                -
                                            MovimentacaoDto
                                                .Total, new PessoaDtoNull(),
                                            Enumerable
                                                .Empty<ComponenteDtoNull>());
        }

        /// <summary>
        /// Keeps the payment totals in step with every item total change; attached in
        /// ProjectedAsViewModel and detached in Dispose.
        /// </summary>
        private void ListaItensOnAtualizouTotalEvent(object sender, EventArgs eventArgs)
        {
            Pagamento?.Totalizar();
        }

        #region Pagamentos

        /// <summary>
        /// Builds and projects the payment model on first use, then in every call reloads it from
        /// the movement, re-totals it and raises a change for Valid.
        /// </summary>
        private void AtualizarPagamentoViewModel()
        {
            if (Pagamento.IsNull())
            {
                Pagamento = new PagamentoViewModel(MovimentacaoDto, PermitirUsarValeTrocaAcimaCreditoCliente);
                Pagamento.ProjectedAsViewModel();
            }

            Pagamento.UpdateModel(MovimentacaoDto);
            Pagamento.Totalizar();
            RaisePropertyChanged(() => Valid);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null until AbrirDocumento creates it; AtualizarDto and Dispose test for null before
        /// using it.
        /// </summary>
        public Lista<NaturezaOperacaoDto> NaturezasOperacao
        {
            get { return GetProperty(() => NaturezasOperacao); }
            set { SetProperty(() => NaturezasOperacao, value); }
        }

        #endregion

        public override string ToTituloFicha()
        {
            return HelperEnum.RetornarDescricao(TipoMovimentacao.NotaManual);
        }

        public override Type ObterTipoViewModelPrincipal()
        {
            return typeof(NotaManualViewModel);
        }

        public override Type ObterTipoFormulario()
        {
            return typeof(NotaManualFormulario);
        }

        public override string FichaAtualizar => "NotaManualFichaAtualizarView";
        public override int Modulo => 42;
        public override int DireitoManter => 13;

        /// <summary>
        /// Editing is allowed only while the movement's situation is Aguardando.
        /// </summary>
        public override bool PodeEditar => Situacao.Is<Aguardando>();

        #region Comandos

        #region Commands

        public ICommand AlterarDataEmissaoDocumentoCommand { get; set; }

        public ICommand AlterarNaturezaOperacaoCommand { get; set; }

        #endregion

        #endregion

        /// <summary>
        /// Help lines for an open document; the pharmacy entry and the non-PAF-ECF entry become
        /// null when their condition fails, so the returned list can contain null items.
        /// </summary>
        protected override List<string> ListaAjudaDocumentoAberto
        {
            get
            {
                return new List<string>
                           {
                               "[-] Valor seguido do atalho para desconto",
                               "[+] Valor seguido do atalho para acréscimo",
                               "[F3] Cliente",
                               "[F4] Alterar data de emissão do documento",
                               "[F5] Digitar observação",
                               "[Ctrl+D] Aplicar desconto no total",
                               "[Ctrl+A] Aplicar acréscimo no total",
                               "[Ctrl+I] Importar movimentação",
                               "[Ctrl+K] Kits",
                               "[Ctrl+O] Observação",
                               "[Ctrl+P] Forma de pagamento",
                               "[Ctrl+T] Tabela de preço",
                               "[Ctrl+B] Descontar cashback",
                               "[Home] Vendedor",
                               "[Enter] Pesquisar/Registrar item",
                               "[Delete] Apagar/Cancelar item",
                               "[Insert] Valor seguido do atalho para alterar a quantidade",
                               DadosSistema.IsFarmacia ? "[Ctrl+N] Alterar natureza de operação" : null,
                               !DadosSistema.IsPafEcf ? "[Alt+P] Alterar preço unitário" : null
                           };
            }
        }

        public override bool Valido
        {
            // An open tables/accounts panel makes the whole document invalid, whatever the base
            // rules say.
            get { return base.Valido && !MostrarPainelMesasContas; }
        }

        /// <summary>
        /// Detaches the three handlers this class attached before the base cleans up. Each source
        /// may not exist yet: NaturezasOperacao is created in AbrirDocumento, and the panel model
        /// and item list are subscribed in ProjectedAsViewModel.
        /// </summary>
        public override void Dispose()
        {
            if (NaturezasOperacao.IsNotNull())
                NaturezasOperacao.AlterouItemSelecionadoEvent -= NaturezasOperacoesOnAlterouItemSelecionadoEvent;
            if (ImportarMesasContasViewModel != null)
            {
                ImportarMesasContasViewModel.ImportouItensEvent -= ImportarMesasContasViewModelOnImportouItensEvent;
            }
            if (ListaItens != null)
            {
                ListaItens.AtualizouTotalEvent -= ListaItensOnAtualizouTotalEvent;
            }
            base.Dispose();
        }
    }
}
