/*
 * Point-of-sale view model for counter sales documents. Subclasses supply the help list and can
 * override most steps. A single text field, Texto, carries the document number, product searches
 * with an optional "quantity*code" prefix, discount and surcharge values, and new quantities;
 * commands read it and clear it afterwards. The document counts as open once Numero is positive,
 * and most commands are enabled only then. ProjectedAsViewModel copies the DTO into bindable
 * properties and builds the ItensBalcaoViewModel that owns the items. Property setters and
 * AtualizarDto write changes back to the DTO, and DisposeListaItens undoes the event subscription
 * made during projection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Editors.Helpers;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Pagamentos;
using Otus.Modulo.Movimentacoes.Resources;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Empresas;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Icones;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract class MovimentacaoDocumentoBalcaoViewModel : MovimentacaoBaseViewModel
    {
        #region Actions

        /// <summary>
        /// Authorization granted for the current operation; InicializarPropriedades resets it to
        /// null after every completed input.
        /// </summary>
        protected AutorizacaoDto Autorizacao;
        /// <summary>
        /// Callbacks injected through the constructor are not used here directly;
        /// ProjectedAsViewModel passes them to the ItensBalcaoViewModel it creates.
        /// </summary>
        private readonly Action<ItemDto, Action<ItemDto>> _criarItem;
        private readonly Action<KitDto, decimal, OperacaoFiscalDto, Action<IEnumerable<ItemDto>>> _criarItensKit;
        private readonly Action<ItemDto, Action<ItemDto>> _obterItemCalculado;
        private readonly Action<string, Action<ProdutoServicoEmpresaDto>> _pesquisarProdutoServico;
        private readonly Action<ISelecaoCommandParameter, Action> _navegarEstoque;
        private readonly Func<AutorizacaoDto> _permitirVenderEstoqueSaldoNegativo;
        private readonly Func<AutorizacaoDto> _permitirVenderAcimaDoLimiteDeDesconto;
        private readonly Func<Task<decimal>> _capturarPeso;
        /// <summary>
        /// Kept protected and mutable, unlike the readonly delegates, so subclasses can replace it
        /// before ProjectedAsViewModel hands it to the item list.
        /// </summary>
        protected Action ObterMovimentacaoCalculada;
        /// <summary>
        /// Salespeople loaded once in the constructor through obterPessoas("vendedor");
        /// SolicitarVendedor offers only these, and it returns early when the list is empty.
        /// </summary>
        private readonly IEnumerable<PessoaDto> _vendedores;
        /// <summary>
        /// Not assigned in this class; CallBackSetPropriedadePessoa invokes it to resolve the
        /// client's reference salesperson, so a subclass must set it before a client is chosen.
        /// </summary>
        protected Action<string, Action<PessoaDto>> ActionSetVendedor;

        #endregion

        #region Construtores
        protected MovimentacaoDocumentoBalcaoViewModel()
        {
        }

        protected MovimentacaoDocumentoBalcaoViewModel(MovimentacaoBaseDto dto) : base(dto)
        {
        }

        /// <summary>
        /// Main constructor: stores the injected callbacks, creates the commands and loads the
        /// salespeople. ListaItens does not exist yet; it is built later by ProjectedAsViewModel.
        /// </summary>
        protected MovimentacaoDocumentoBalcaoViewModel(MovimentacaoDto dto,
            Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
            Action<ItemDto, Action<ItemDto>> criarItem,
            Action<KitDto, decimal, OperacaoFiscalDto, Action<IEnumerable<ItemDto>>> criarItensKit,
            Action<ItemDto, Action<ItemDto>> obterItemCalculado,
            Action<ISelecaoCommandParameter, Action> navegarEstoque,
            Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo,
            Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto,
            Action obterMovimentacaoCalculada,
            Func<string, IEnumerable<PessoaDto>> obterPessoas,
            Func<Task<decimal>> capturarPeso) : base(dto)
        {
            _pesquisarProdutoServico = pesquisarProdutoServico;
            _criarItem = criarItem;
            _criarItensKit = criarItensKit;
            _obterItemCalculado = obterItemCalculado;
            _navegarEstoque = navegarEstoque;
            _permitirVenderEstoqueSaldoNegativo = permitirVenderEstoqueSaldoNegativo;
            _permitirVenderAcimaDoLimiteDeDesconto = permitirVenderAcimaDoLimiteDeDesconto;
            _capturarPeso = capturarPeso;
            ObterMovimentacaoCalculada = obterMovimentacaoCalculada;
            // The help list must exist before AbrirAjuda calls Limpar and Adicionar on it.
            ListaAjuda = new Lista<string>();

            AbrirAjudaCommand = new DelegateCommand(AbrirAjuda);
            PesquisarCommand = new DelegateCommand<string>(PesquisarItem);
            AplicarDescontoItemCommand = new DelegateCommand(AplicarDescontoItem, PodeAplicarDescontoAcrescimo);
            AplicarAcrescimoItemCommand = new DelegateCommand(AplicarAcrescimoItem, PodeAplicarDescontoAcrescimo);
            CancelarItemCommand = new DelegateCommand(CancelarItem, PodeCancelarItem);
            // Navigation, salesperson and observation commands require only an open document; the
            // others have their own checks further down.
            MoverItemProximoCommand = new DelegateCommand(MoverItemProximo, () => DocumentoAberto);
            MoverItemAnteriorCommand = new DelegateCommand(MoverItemAnterior, () => DocumentoAberto);
            AlterarQuantidadeItemCommand = new DelegateCommand(AlterarQuantidade, PodeAlterarQuantidade);
            AlterarPrecoItemCommand = new DelegateCommand(AlterarPreco, PodeAlterarPreco);
            CalcularDescontoCommand = new DelegateCommand(CalcularDesconto, PodeCalcularDescontoAcrescimo);
            CalcularAcrescimoCommand = new DelegateCommand(CalcularAcrescimo, PodeCalcularDescontoAcrescimo);
            IndicarVendedorCommand = new DelegateCommand(SolicitarVendedor, () => DocumentoAberto);
            DigitarObservacaoCommand = new DelegateCommand(DigitarObservacao, () => DocumentoAberto);
            DescontarCashbackCommand = new DelegateCommand(DescontarCashback);
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);

            // Runs once at construction, so salespeople registered later do not appear until a new
            // instance is created.
            _vendedores = obterPessoas("vendedor");
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Shows the credit-limit view only for clients with a positive LimiteCredito, as set in
        /// ProjectedAsViewModel and CallBackSetPropriedadePessoa.
        /// </summary>
        public Visibility ExibirViewLimiteCredito
        {
            get { return GetProperty(() => ExibirViewLimiteCredito); }
            set { SetProperty(() => ExibirViewLimiteCredito, value); }
        }

        /// <summary>
        /// Product code typed after the last asterisk, or the whole text when there is none.
        /// Example: "3*789" gives "789".
        /// </summary>
        private string PesquisaProduto
        {
            get
            {
                // LastIndexOf returns -1 when no asterisk exists, so index becomes 0; that value
                // is only used when an asterisk is present.
                var index = Texto.LastIndexOf('*') + 1;
                return PossuiQuantidadeInformada ? Texto.CopiarTexto(index, Texto.Length - index) : Texto;
            }
        }

        /// <summary>
        /// Quantity typed before the last asterisk. "3*789" gives 3, and text without an asterisk
        /// gives 1. A prefix that fails to parse, such as "x*789", or a zero prefix, such as
        /// "0*789", also falls back to 1.
        /// </summary>
        private decimal Quantidade
        {
            get
            {
                decimal retorno = 1;
                if (!Texto.Contains("*")) return retorno;
                // decimal.TryParse uses the current culture and sets retorno to 0 on failure,
                // which the next line turns into 1.
                decimal.TryParse(Texto.CopiarTexto(0, Texto.LastIndexOf('*')), out retorno);
                return retorno == 0 ? 1 : retorno;
            }
        }

        private bool PossuiQuantidadeInformada => Texto.Contains("*");

        #endregion

        #region Eventos

        /// <summary>
        /// Enter handler for the input field. On a closed document it opens the document from Texto
        /// and ignores informacaoPesquisa. On an open document it adds an item either from a
        /// scale-label barcode or from the typed code with its optional quantity prefix.
        /// </summary>
        protected virtual void PesquisarItem(string informacaoPesquisa)
        {
            if (DocumentoAberto)
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(informacaoPesquisa))
                        return;

                    // A non-null internal code means the input was recognised as a label barcode
                    // carrying an embedded code. Any other input is treated as a plain product
                    // search.
                    var codigoInterno = ProcessarCodigoDeBarrasService.RetornarCodigoInternoDoCodigoBarras(informacaoPesquisa);

                    if (codigoInterno.IsNotNull())
                    {
                        // The full barcode, not the extracted code, is used for the search. When
                        // no product is found, the label is tried as a kit instead.
                        _pesquisarProdutoServico(informacaoPesquisa, dto =>
                        {
                            if (dto.Is<ProdutoServicoEmpresaDtoNull>())
                            {
                                LancarKitDaEtiqueta(informacaoPesquisa, codigoInterno);
                                return;
                            }

                            // The label quantity is derived from the barcode using the product's
                            // unit symbol and current sale price. The item is then added with the
                            // internal code and the barcode flag set.
                            var quantidadeEtiqueta = ProcessarCodigoDeBarrasService.RetornarQuantidadeDoCodigoBarras(
                                informacaoPesquisa, dto.ProdutoServico.UnidadeMedida.Sigla, dto.Preco.PrecoVendaVigente);
                            ListaItens.Adicionar(codigoInterno, quantidadeEtiqueta, true);
                        });
                    }
                    else
                    {
                        // A typed search. Example: "2*123" adds product "123" with quantity 2.
                        ListaItens.Adicionar(PesquisaProduto, Quantidade, false);
                    }

                    // Clears the input and the authorization once the item addition has been
                    // dispatched. Any error is shown as a dialog instead.
                    InicializarPropriedades();
                }
                catch (Exception ex)
                {
                    DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
                }
            }
            else
            {
                AbrirDocumento();
            }
        }

        /// <summary>
        /// Resolves a label whose internal code belongs to a kit rather than a product. It stops
        /// with a message when the kit is missing, has no items, or has any component whose product
        /// is missing in this company. It also stops when the number of kits cannot be derived from
        /// the barcode and the kit total.
        /// </summary>
        private void LancarKitDaEtiqueta(string codigoBarras, string codigoInterno)
        {
            var kit = DadosSistema.GetService().Canal<IKitModuleService, KitDto>(service => service.ObterKitPorCodigoInterno(codigoInterno));

            if (kit.Is<KitDtoNull>())
            {
                DialogoFactory.MostrarDialogoConfirma("Produto não localizado", false);
                return;
            }

            // ToListEmptyWhenNull makes a null item collection count as empty, so the rejection is
            // reported instead of failing on the null collection.
            if (!kit.Itens.ToListEmptyWhenNull().Any() || kit.Itens.Any(x => x.ProdutoEmpresa.Is<ProdutoServicoEmpresaDtoNull>()))
            {
                DialogoFactory.MostrarDialogoConfirma("Kit não importado: um dos produtos da composição não está disponível nesta empresa.", false);
                return;
            }

            if (!ProcessarCodigoDeBarrasService.TentarObterQuantidadeDeKit(codigoBarras, kit.Total, out var quantidadeKits))
            {
                DialogoFactory.MostrarDialogoConfirma("Não foi possível determinar a quantidade de kits pela etiqueta. Gere novamente o arquivo para a balança e repita a leitura.", false);
                return;
            }

            ListaItens.AdicionarKit(kit, quantidadeKits);
        }

        #region Kit
        /// <summary>
        /// Callback for kit selection through KitListaView. The quantity comes from the "n*" prefix
        /// in Texto, or 1 when there is none.
        /// </summary>
        private void CallbackSelecaoKitCommandParameter(KitDto kit)
        {
            ValidarItensKit(kit);
            ListaItens.AdicionarKit(kit, Quantidade);
            InicializarPropriedades();
        }
        #endregion

        /// <summary>
        /// Warns about kit components whose stock balance is below the component quantity times the
        /// typed quantity. Example: a component quantity of 2 with "3*" needs a balance of at least
        /// 6. The check is skipped when negative stock is allowed for this movement type.
        /// </summary>
        private void ValidarItensKit(KitDto kit)
        {
            // Negative stock permitted for the document type means no stock check is done here at
            // all.
            if (DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(Dto.Tipo))
                return;

            var itensKitSaldoInsuficiente =
                kit.Itens.Where(itemKit => itemKit.ProdutoEmpresa.ProdutoEmpresa.Estoque.QuantidadeSaldo < itemKit.Quantidade * Quantidade)
                    .Select(itemKit => itemKit.ProdutoEmpresa.ProdutoServico.CodigoInterno + " - " + itemKit.ProdutoEmpresa.ProdutoServico.Descricao)
                    .ToList();

            if (!itensKitSaldoInsuficiente.Any())
                return;

            // The list of short components is built into one text with a header line and one
            // product per line, as "code - description".
            DialogoFactory.MostrarDialogoConfirma(
                itensKitSaldoInsuficiente.Aggregate("Os seguintes produtos não serão importados por não possuírem quantidade suficiente no estoque: \n",
                    (current, s) => current + s + Environment.NewLine));
        }

        /// <summary>
        /// Toggles the help panel and refills it with the closed-document or open-document list,
        /// chosen by the current state.
        /// </summary>
        private void AbrirAjuda()
        {
            MostrarPainelAjuda = !MostrarPainelAjuda;
            ListaAjuda.Limpar();
            ListaAjuda.Adicionar(!DocumentoAberto ? ListaAjudaDocumentoFechado : ListaAjudaDocumentoAberto);
        }

        /// <summary>
        /// Resets the per-input state after a command completes, so the next entry starts empty and
        /// no earlier authorization carries over.
        /// </summary>
        protected void InicializarPropriedades()
        {
            Texto = string.Empty;
            Autorizacao = null;
        }

        /// <summary>
        /// Takes the document number from Texto. Text that fails to parse gives 0 and is rejected,
        /// as is any attempt to renumber a DTO that is already persisted. Errors are shown as a
        /// dialog.
        /// </summary>
        protected virtual void AbrirDocumento()
        {
            try
            {
                long.TryParse(Texto, out var numero);
                // Checked before the number so that an existing document keeps its number whatever
                // was typed.
                if (!Dto.IsTransient())
                    throw new Exception("Número do documento não pode ser alterado!");
                if (numero == 0)
                    throw new Exception("Informe um número válido para o documento!");
                // Setting Numero fires CallbackSetPropriedadeNumero, which opens the document and
                // refreshes the command parameters that depend on DocumentoAberto.
                Numero = numero;
                InicializarPropriedades();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
            }
        }

        #region Desconto e Acréscimo

        /// <summary>
        /// Applies a discount from Texto to the item list. Users without discount permission get a
        /// message and a cleared input instead. The interpretation of the text, value or
        /// percentage, is left to ItensBalcaoViewModel.
        /// </summary>
        protected virtual void AplicarDescontoItem()
        {
            try
            {
                if (!DadosSistema.PermitirDesconto)
                {
                    DialogoFactory.MostrarDialogoConfirma("Usuário sem permissão para aplicar desconto");
                    InicializarPropriedades();
                    return;
                }

                ListaItens.AplicarDesconto(Texto);
                InicializarPropriedades();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        /// <summary>
        /// Unlike the discount, the surcharge has no permission check here.
        /// </summary>
        protected virtual void AplicarAcrescimoItem()
        {
            try
            {
                ListaItens.AplicarAcrescimo(Texto);
                InicializarPropriedades();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        /// <summary>
        /// Whole-document discount and surcharge require discount permission and a positive total.
        /// A null item list yields false through the null-conditional comparison.
        /// </summary>
        private bool PodeCalcularDescontoAcrescimo()
        {
            if (!DadosSistema.PermitirDesconto) return false;
            return ListaItens?.Total > 0;
        }

        private void CalcularDesconto()
        {
            // The dialog receives the gross total and its result replaces any previous document
            // discount rather than adding to it.
            ListaItens.Desconto = DialogoFactory.MostrarDialogoDesconto(ListaItens.TotalBruto);
        }

        private void CalcularAcrescimo()
        {
            ListaItens.Acrescimo = DialogoFactory.MostrarDialogoAcrescimo(ListaItens.TotalBruto);
        }

        /// <summary>
        /// Item discount or surcharge is enabled only on an open document whose input looks like a
        /// value, such as "5,50", or a percentage, such as "10%".
        /// </summary>
        private bool PodeAplicarDescontoAcrescimo()
        {
            return DocumentoAberto && (TextoIsDecimal || DescontoAcrescimoPercentual);
        }

        /// <summary>
        /// Requires a comma with at least one digit. "12,5" qualifies; "12" and "," do not.
        /// </summary>
        public bool TextoIsDecimal => Texto.ApenasNumeros().Length > 0 && Texto.Contains(",");

        public bool DescontoAcrescimoPercentual => Texto.Contains("%");

        #endregion

        private bool PodeCancelarItem()
        {
            // Every link in the chain is checked because ListaItens only exists after
            // ProjectedAsViewModel has run.
            return ListaItens.IsNotNull() && ListaItens.Itens.IsNotNull() && ListaItens.Itens.PossuiItemSelecionado && DocumentoAberto;
        }

        /// <summary>
        /// Cancelling the selected item requires the cancel-item permission on MovimentacaoSaida. A
        /// null authorization leaves the item and the input untouched.
        /// </summary>
        protected virtual void CancelarItem()
        {
            if (
                DadosSistema.AutenticacaoService.Instancia.VerificarPermissao
                    <MovimentacaoSaida, PermitirCancelarItemDocumentoFiscal>() == null)
                return;

            ListaItens.CancelarItem();
            InicializarPropriedades();
        }

        /// <summary>
        /// Moves the selection and re-raises MovimentacaoDto.Itens so bindings over the item
        /// collection refresh.
        /// </summary>
        private void MoverItemAnterior()
        {
            ListaItens.Itens.PosicionarNoAnterior();
            RaisePropertyChanged(() => MovimentacaoDto.Itens);
        }

        private void MoverItemProximo()
        {
            ListaItens.Itens.PosicionarNoProximo();
            RaisePropertyChanged(() => MovimentacaoDto.Itens);
        }

        /// <summary>
        /// The new quantity is parsed from Texto and passed to the item list; errors raised there
        /// appear as a dialog and keep the input.
        /// </summary>
        protected virtual void AlterarQuantidade()
        {
            try
            {
                ListaItens.AlterarQuantidade(Texto.TryConvertToDecimal());
                InicializarPropriedades();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        protected virtual bool PodeAlterarQuantidade()
        {
            return DocumentoAberto;
        }

        protected virtual void AlterarPreco()
        {
            try
            {
                ListaItens.AtualizarPreco();
                InicializarPropriedades();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        /// <summary>
        /// Price changes need a selected item, an open document and discount permission. They are
        /// also blocked when the movement is a Dav while the system runs as IsPafEcf.
        /// </summary>
        protected virtual bool PodeAlterarPreco()
        {
            return ListaItens.Itens.PossuiItemSelecionado
                && DocumentoAberto
                && DadosSistema.PermitirDesconto
                && (!MovimentacaoDto.Dav || !DadosSistema.IsPafEcf);
        }

        /// <summary>
        /// Replaces the model through UpdateModel, which is defined outside this class.
        /// </summary>
        public void SetarMovimentacaoDto(MovimentacaoDto dto)
        {
            var movimentacaoDto = dto;
            UpdateModel(movimentacaoDto);
        }

        public string ObservacaoDocumentoImportado { get; set; }

        /// <summary>
        /// Offers the client's cashback as a document discount. The usable amount starts from the
        /// client's total, truncated to two decimals. It can be limited by a configured percentage,
        /// then reduced so every non-cancelled item keeps at least 0.01. The discount is applied
        /// only after the user confirms.
        /// </summary>
        private void DescontarCashback()
        {
            // Earlier cashback usage is reset before any check, so a refused permission or a
            // declined dialog leaves the document with no cashback recorded.
            UtilizouCashbackNfe = false;
            ValorCashbackUtilizado = 0;

            if (DadosSistema.AutenticacaoService.Instancia
                .VerificarPermissao<MovimentacaoSaida, PermitirDescontarCashback>() == null)
                return;

            // A missing client or missing cliente data counts as zero cashback and ends with an
            // "invalid" message.
            var valorCashback = Pessoa?.Cliente?.TotalCashback.TruncarDuasCasasDecimais() ?? 0;

            var mensagemRetorno = new StringBuilder();
            mensagemRetorno.Append($"O total de cashback do cliente é {valorCashback:C2}.\n");

            if (valorCashback <= 0)
            {
                DialogoFactory.MostrarDialogoConfirma("Total de cashback inválido!");
                return;
            }

            if (DadosSistema.ConfiguracaoDto.Saida.LimitarUtilizacaoValorCashback.Valor && DadosSistema.ConfiguracaoDto.Saida.PercentualLimiteValorUtilizacaoCashBack.Valor > 0)
            {
                // Type 1 limits by a share of the sale and type 2 by a share of the cashback;
                // other values keep the full cashback. Example: with 10%, a gross total of 200.00
                // gives 20.00 under type 1, and a cashback of 50.00 gives 5.00 under type 2.
                switch (DadosSistema.ConfiguracaoDto.Saida.TiposLimiteValorCashback.Valor)
                {
                    case 1:
                        valorCashback = (ListaItens.TotalBruto * DadosSistema.ConfiguracaoDto.Saida.PercentualLimiteValorUtilizacaoCashBack.Valor / (decimal)100).TruncarDuasCasasDecimais();
                        break;

                    case 2:
                        valorCashback = (valorCashback * DadosSistema.ConfiguracaoDto.Saida.PercentualLimiteValorUtilizacaoCashBack.Valor / (decimal)100).TruncarDuasCasasDecimais();
                        break;
                }

                // The limited amount never exceeds the client's actual cashback, so a share of the
                // sale larger than the balance falls back to the balance.
                if (valorCashback > (Pessoa?.Cliente?.TotalCashback ?? 0))
                    valorCashback = Pessoa?.Cliente?.TotalCashback ?? 0;
                else
                    mensagemRetorno.Append($"Máximo de cashback a ser utilizado nessa compra é {DadosSistema.ConfiguracaoDto.Saida.PercentualLimiteValorUtilizacaoCashBack.Valor}%, " +
                                           $"correspondente a {valorCashback:C2}.\n");
            }

            // Each non-cancelled item is reserved 0.01. Example: 3 items and a gross total of
            // 40.00 give 39.97 as the most cashback that can be used.
            var totalQuantidadeItens = (decimal)(ListaItens?.Itens?.Itens?.Where(x => !x.Cancelado).Count() ?? 0);
            var valorItens = 0.01M * totalQuantidadeItens;
            var totalBrutoDeExcedente = ListaItens.TotalBruto - valorItens;

            // When cashback would cover the whole gross total, it is reduced to the total minus
            // the per-item reserve.
            if (ListaItens.TotalBruto <= valorCashback)
            {
                valorCashback = totalBrutoDeExcedente;
                mensagemRetorno.Append("O valor mínimo do item deverá ser de R$ 0,01.\n");
            }

            if (DialogoFactory.MostrarDialogoSimNao($"{mensagemRetorno}\nDeseja utilizar o cashback até completar o desconto?") !=
                MessageBoxResult.Yes)
                return;

            // Cashback is added on top of any existing discount and marked as prioritary. The
            // command is disabled afterwards, so it can be used once per projection.
            ListaItens.DescontoPrioritario = true;
            ListaItens.Desconto += valorCashback;
            ValorCashbackUtilizado = valorCashback;
            UtilizouCashbackNfe = true;
            DescontarCashbackHabilitado = false;
        }

        /// <summary>
        /// Clears the price table with the null object and lets
        /// VerificarRecalcularComNovaTabelaPreco decide whether item prices must be recomputed.
        /// </summary>
        private void RemoverTabelaPreco()
        {
            TabelaPreco = new TabelaPrecoDtoNull();
            VerificarRecalcularComNovaTabelaPreco(TabelaPreco);
        }

        private bool PodeRemoverTabelaPreco()
        {
            return !TabelaPreco.Is<TabelaPrecoDtoNull>();
        }

        #endregion

        #region Métodos Publicos Virtuais

        /// <summary>
        /// Set to true in ProjectedAsViewModel and to false once cashback has been applied.
        /// </summary>
        public bool DescontarCashbackHabilitado
        {
            get { return GetProperty(() => DescontarCashbackHabilitado); }
            set { SetProperty(() => DescontarCashbackHabilitado, value); }
        }

        public bool UtilizouCashbackNfe
        {
            get { return GetProperty(() => UtilizouCashbackNfe); }
            set { SetProperty(() => UtilizouCashbackNfe, value); }
        }

        public decimal ValorCashbackUtilizado
        {
            get { return GetProperty(() => ValorCashbackUtilizado); }
            set { SetProperty(() => ValorCashbackUtilizado, value); }
        }

        protected override void CalculadoPeloSistemaProjectedAsViewModel()
        {
            CalculadoPeloSistema = true;
        }

        /// <summary>
        /// Loads the DTO into the bindable properties and builds a fresh ItensBalcaoViewModel from
        /// the stored callbacks. It then projects that list and resets the input. Pessoa and its
        /// Cliente must be non-null here because LimiteCredito is read without checks.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            Pessoa = Dto.Pessoa;
            Numero = Dto.Numero;
            Vendedor = MovimentacaoDto.VendedorResponsavel;
            TabelaPreco = MovimentacaoDto.TabelaPreco;
            Observacao = MovimentacaoDto.Observacao;
            ObservacaoDocumentoImportado = MovimentacaoDto.ObservacaoDocumentoImportado;

            ListaItens = new ItensBalcaoViewModel(
                MovimentacaoDto,
                _pesquisarProdutoServico,
                _criarItem,
                _criarItensKit,
                _obterItemCalculado,
                _navegarEstoque,
                _permitirVenderEstoqueSaldoNegativo,
                _permitirVenderAcimaDoLimiteDeDesconto,
                ObterMovimentacaoCalculada,
                _capturarPeso);
            // Item-list changes are forwarded as a MovimentacaoDto.Itens change; DisposeListaItens
            // removes this handler.
            ListaItens.PropertyChanged += ListaItensOnPropertyChanged;

            ((ViewModelBase<MovimentacaoDto>)ListaItens).ProjectedAsViewModel();

            DescontarCashbackHabilitado = true;
            InicializarPropriedades();
            ExibirViewLimiteCredito = Pessoa.Cliente.LimiteCredito > 0
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        /// <summary>
        /// Returns the vale-troca authorization from the authentication service. A missing service,
        /// a missing instance or a null result all become AutorizacaoDtoNull, so callers never
        /// receive null.
        /// </summary>
        protected AutorizacaoDto PermitirUsarValeTrocaAcimaCreditoCliente()
            => DadosSistema.AutenticacaoService?.Instancia?.VerificarPermissao<
                   MovimentacaoSaida, PermitirUsarValeTrocaAcimaValorCreditoCliente>() ??
               new AutorizacaoDtoNull();

        private void ListaItensOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => MovimentacaoDto.Itens);
        }

        /// <summary>
        /// Reverse of ProjectedAsViewModel: writes the header fields and cashback usage into the
        /// DTO, then lets the item list and the base class add their parts. A DTO that is not a
        /// MovimentacaoDto is left untouched.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacao = dto as MovimentacaoDto;

            if (movimentacao.IsNull())
                return;

            movimentacao.Pessoa = Pessoa;
            movimentacao.Numero = Numero;

            movimentacao.VendedorResponsavel = Vendedor;
            movimentacao.TabelaPreco = TabelaPreco;
            movimentacao.Observacao = Observacao;
            movimentacao.ObservacaoDocumentoImportado = ObservacaoDocumentoImportado;
            movimentacao.UtilizouCashback = UtilizouCashbackNfe;
            movimentacao.ValorCashbackUtilizado = ValorCashbackUtilizado;
            ListaItens.AtualizarDto(ref movimentacao);
            base.AtualizarDto(ref movimentacao);
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Each change is mirrored at once into MovimentacaoDto.TabelaPreco, so the DTO stays
        /// current even before AtualizarDto runs.
        /// </summary>
        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            set
            {
                SetProperty(
                    () => TabelaPreco,
                    value,
                    () => { MovimentacaoDto.TabelaPreco = TabelaPreco; });
            }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set
            {
                // Null observations are stored in the DTO as empty text.
                SetProperty(
                    () => Observacao,
                    value,
                    () => { MovimentacaoDto.Observacao = Observacao.ToStringEmptyWhenNull(); });
            }
        }

        public PessoaDto Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            set
            {
                SetProperty(
                    () => Pessoa,
                    value,
                    () => { Dto.Pessoa = Pessoa; });
            }
        }

        /// <summary>
        /// Runs on every Numero change. The command parameters are rebuilt on each read with the
        /// current DocumentoAberto, so they are re-raised to pick up the open state.
        /// </summary>
        protected void CallbackSetPropriedadeNumero()
        {
            MovimentacaoDto.Numero = Numero;
            RaisePropertyChanged(() => DocumentoAberto);
            RaisePropertyChanged(() => PessoaCommandParameter);
            RaisePropertyChanged(() => TabelaPrecoCommandParameter);
            RaisePropertyChanged(() => ObservacaoCommandParameter);
            RaisePropertyChanged(() => KitCommandParameter);
        }

        /// <summary>
        /// Called when a client is selected. A price table or salesperson already chosen is kept.
        /// Otherwise the client's table is used when active, and the client's reference salesperson
        /// is resolved when it is active; inactive ones become null objects.
        /// </summary>
        protected virtual void CallBackSetPropriedadePessoa(PessoaDto pessoaDto)
        {
            #region Tabela preco

            if (TabelaPreco.Is<TabelaPrecoDtoNull>())
            {
                TabelaPreco = pessoaDto.Cliente.TabelaPreco.Ativo ? pessoaDto.Cliente.TabelaPreco : new TabelaPrecoDtoNull();
            }

            #endregion

            #region Vendedor

            if (Vendedor.Is<PessoaDtoNull>() && !string.IsNullOrEmpty(pessoaDto.Cliente.VendedorReferencia))
            {
                // The salesperson is assigned inside the callback, so it depends on when
                // ActionSetVendedor invokes it.
                ActionSetVendedor(pessoaDto.Cliente.VendedorReferencia, dto => { Vendedor = dto.Ativo ? dto : new PessoaDtoNull(); });
            }

            #endregion

            // Assigned after the table and salesperson so the checks above still see the state
            // from before this client was chosen.
            Pessoa = pessoaDto;
            ExibirViewLimiteCredito = Pessoa.Cliente.LimiteCredito > 0
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        public PessoaDto Vendedor
        {
            get { return GetProperty(() => Vendedor); }
            set
            {
                SetProperty(
                    () => Vendedor,
                    value,
                    () => { MovimentacaoDto.VendedorResponsavel = Vendedor; });
            }
        }

        /// <summary>
        /// Marked for validation together with this view model. It is null until
        /// ProjectedAsViewModel runs.
        /// </summary>
        [Valid]
        public ItensBalcaoViewModel ListaItens
        {
            get { return GetProperty(() => ListaItens); }
            set { SetProperty(() => ListaItens, value); }
        }

        public Lista<string> ListaAjuda
        {
            get { return GetProperty(() => ListaAjuda); }
            set { SetProperty(() => ListaAjuda, value); }
        }

        public bool MostrarPainelAjuda
        {
            get { return GetProperty(() => MostrarPainelAjuda); }
            set { SetProperty(() => MostrarPainelAjuda, value); }
        }

        public bool IsPreVenda
        {
            get { return MovimentacaoDto.Tipo == TipoMovimentacao.PreVenda; }
        }

        /// <summary>
        /// Restaurant mode needs the restaurant-or-hotel system flag and excludes pre-sales;
        /// IsComercio covers every remaining case.
        /// </summary>
        public bool IsRestaurante => DadosSistema.IsRestauranteOuHotel && !IsPreVenda;

        public bool IsComercio => !IsPreVenda && !IsRestaurante;

        public bool IsNotaManual
        {
            get { return MovimentacaoDto.Tipo == TipoMovimentacao.Manual; }
        }

        /// <summary>
        /// The document is open once it has a positive number; the validation attribute on Numero
        /// rejects zero or negative values.
        /// </summary>
        public bool DocumentoAberto
        {
            get { return Numero > 0; }
        }

        [NaoPermitirValorMenorIgualZero(ErrorMessage = "Informe o 'número' do documento.")]
        public long Numero
        {
            get { return GetProperty(() => Numero); }
            set
            {
                SetProperty(
                    () => Numero,
                    value,
                    CallbackSetPropriedadeNumero);
            }
        }
        public string Texto
        {
            get { return GetProperty(() => Texto); }
            set { SetProperty(() => Texto, value); }
        }

        /// <summary>
        /// Pre-sales accept only sellable products that are not rentals. Other documents accept
        /// non-rental products, sellable or with validarVendavel off, and any service whether
        /// sellable or not.
        /// </summary>
        public override ValidateParameter<ProdutoServicoEmpresaDto> ValidarProdutoServicoSelecionado(string informacaoPesquisa, bool validarVendavel = true)
        {
            return IsPreVenda
                ? new ValidateParameter<ProdutoServicoEmpresaDto>(
                    x => x.ProdutoServico.Produto.IsExactlyObject() && x.Vendavel && x.ProdutoServico.Tipo != TipoProdutoServico.Aluguel, Messages.CadastroTipoProduto)
                : new ValidateParameter<ProdutoServicoEmpresaDto>(
                    x => (!validarVendavel || x.Vendavel) && (x.ProdutoServico.Produto.IsExactlyObject() && x.ProdutoServico.Tipo != TipoProdutoServico.Aluguel) || x.ProdutoServico.Servico.IsExactlyObject(), Messages.CadastroTipoProdutoServico);
        }

        /// <summary>
        /// Client selection accepts a specific person object or the system-reserved consumer, and
        /// is enabled only on an open document.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> PessoaCommandParameter =>
            new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", CallBackSetPropriedadePessoa,
                new ValidateParameterPessoa<PessoaDto>(
                    pessoaDto => pessoaDto.IsExactlyObject() || pessoaDto.ConsumidorReservadoSistema, Messages.CadastroTipoCliente), DocumentoAberto);

        /// <summary>
        /// A new table is stored first so VerificarRecalcularComNovaTabelaPreco sees it alongside
        /// the value passed.
        /// </summary>
        public SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter =>
            new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView",
                tabelaPreco =>
                {
                    TabelaPreco = tabelaPreco;
                    VerificarRecalcularComNovaTabelaPreco(tabelaPreco);
                }, DocumentoAberto);

        /// <summary>
        /// Shows the salespeople in a combo box, optionally preceded by a "Nenhum" entry when that
        /// permission is granted. A choice with a default or empty Id is ignored. A real choice
        /// must pass a PIN check before SetarVendedor runs.
        /// </summary>
        public void SolicitarVendedor()
        {
            try
            {
                if (!_vendedores.Any())
                    return;

                var garcons = new List<PessoaDto>();

                if (DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirIndicarGarcomNenhum>())
                    garcons.Add(new PessoaDto { Nome = "Nenhum" });
                garcons.AddRange(_vendedores);

                var vendedor = DialogoFactory.MostrarDialogoComboBox("Informe o vendedor", "Vendedor", garcons, "Nome");

                if (vendedor.IsNotNull() && !vendedor.Id.IsObjectIdDefaultOrEmpty())
                {
                    CallbackSetVendedorEx.ValidarPin(vendedor, () => { SetarVendedor(vendedor); });
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Replacing a different salesperson already on the document requires the remove-or-change
        /// permission. Setting the first one, or choosing the same one again, does not.
        /// </summary>
        private void SetarVendedor(PessoaDto vendedor)
        {
            if (Vendedor.IsExactlyObject() && Vendedor.Id != vendedor.Id && DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
                return;

            Vendedor = vendedor;
        }

        /// <summary>
        /// Asks for the observation text, offering the current one as the default, and stores the
        /// entered value.
        /// </summary>
        private void DigitarObservacao()
        {
            var observacao = string.Empty;

            if (DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação", "Informe a observação", new Pergunta(),
                    valorPadrao: Observacao, aceitarVazio: true) != MessageBoxResult.OK &&
                observacao.IsNullOrEmpty())
                return;

            Observacao = observacao;
        }

        /// <summary>
        /// Appends the chosen observation texts joined by spaces. Existing text is trimmed at the
        /// end and separated by one space. Example: "Entregar " plus "A" and "B" gives "Entregar A
        /// B".
        /// </summary>
        public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoCommandParameter =>
            new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView",
                observacao =>
                {
                    if (!string.IsNullOrEmpty(Observacao)) Observacao = Observacao.TrimEnd() + " ";

                    Observacao += string.Join(" ", observacao.Select(x => x.Conteudo));
                }, DocumentoAberto);    

        public SelecaoCommandParameter<KitDto> KitCommandParameter =>
            new SelecaoCommandParameter<KitDto>("KitListaView",
                CallbackSelecaoKitCommandParameter, DocumentoAberto);

        #endregion

        #region Métodos Publicos Callback Virtual

        /// <summary>
        /// Shown by AbrirAjuda while Numero is not positive; subclasses may override it.
        /// </summary>
        protected virtual List<string> ListaAjudaDocumentoFechado
        {
            get
            {
                return new List<string>
                {
                    "[Enter] Abrir documento",
                    "[Ctrl+F4] Fechar"
                };
            }
        }

        /// <summary>
        /// Help list for an open document, supplied by each subclass.
        /// </summary>
        protected abstract List<string> ListaAjudaDocumentoAberto { get; }
        #endregion

        #region Commands
        public ICommand PesquisarCommand { get; set; }
        public ICommand AbrirAjudaCommand { get; set; }
        public ICommand ObterItemCommand { get; set; }
        public ICommand AplicarDescontoItemCommand { get; set; }
        public ICommand AplicarAcrescimoItemCommand { get; set; }
        public ICommand CancelarItemCommand { get; set; }
        public ICommand MoverItemProximoCommand { get; set; }
        public ICommand MoverItemAnteriorCommand { get; set; }
        public ICommand AlterarQuantidadeItemCommand { get; set; }
        public ICommand AlterarPrecoItemCommand { get; set; }
        public ICommand CalcularDescontoCommand { get; set; }
        public ICommand CalcularAcrescimoCommand { get; set; }
        public ICommand IndicarVendedorCommand { get; set; }
        public ICommand DigitarObservacaoCommand { get; set; }
        public ICommand AbrirPagamentoCommand { get; set; }
        public ICommand ImportarMesasContasCommand { get; set; }
        public ICommand ImportarTodasMovimentacoesPorTipoCommand { get; set; }
        public ICommand DescontarCashbackCommand { get; set; }
        public ICommand RemoverTabelaPrecoCommand { get; set; }
        #endregion

        #region Dispose
        /// <summary>
        /// Must be called while ListaItens is set. It removes the forwarding handler added in
        /// ProjectedAsViewModel before disposing the list.
        /// </summary>
        protected void DisposeListaItens()
        {
            ListaItens.PropertyChanged -= ListaItensOnPropertyChanged;
            ListaItens.Dispose();
        }

        /// <summary>
        /// Releases the item list and help list, clears the authorization and several command
        /// references, then lets the base class dispose.
        /// </summary>
        public override void Dispose()
        {
            DisposeListaItens();

            Autorizacao = null;

            AbrirAjudaCommand = null;
            ObterItemCommand = null;
            AplicarDescontoItemCommand = null;
            AplicarAcrescimoItemCommand = null;
            CancelarItemCommand = null;
            MoverItemProximoCommand = null;
            MoverItemAnteriorCommand = null;
            AlterarQuantidadeItemCommand = null;
            AlterarPrecoItemCommand = null;

            ListaAjuda?.Dispose();
            ListaItens?.Dispose();

            base.Dispose();
        }
        #endregion
    }
}
