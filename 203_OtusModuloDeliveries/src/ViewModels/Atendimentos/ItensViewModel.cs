/*
 * Manages the item lines of an outgoing movement (MovimentacaoDto). Text typed or scanned into
 * Informacao, optionally as "quantity*code", is resolved to a product or kit. The quantity can
 * come from that prefix, an alternate barcode factor, the scale, a weighed barcode or a stock-type
 * screen. The service is then asked to build the item, which is added to ItensMovimentacao and
 * Dto.Itens. Control runs PesquisarProduto → LancouKit or ProcessarRetornoPesquisa →
 * SelecionouProdutoServico → AdicionarItemMovimentacao → CriarItem → SalvarDav. Quantidade,
 * Informacao, ProdutoServicoEmpresa and TipoEstoque carry state between these steps, so their
 * order matters. AtualizarDto copies each item's note and seller back into the movement.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors.Helpers;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.Grades;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.Lotes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.Relations;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.Seriais;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Core.Projections.CadastroProdutos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using Otus.Infraestrutura.ViewModels.ProdutosServicos;
using Otus.Modulo.Deliveries.Events;
using Otus.Modulo.Deliveries.ViewModels.Base;
using Otus.Modulo.Deliveries.Views.Atendimentos;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Modulo.Deliveries.ViewModels.Atendimentos
{
    public class ItensViewModel : NavegacaoNaFicha<MovimentacaoDto, NavigationBase>
    {
        #region Campos

        /// <summary>
        /// Gateway to the remote module services; every call here goes through Canal with the
        /// contract interface and the result type.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Snapshot of Quantidade taken when an item starts being added. PodeAdicionarItem and
        /// ValidarQuantidadeMinima check stock against it, and LimparPropriedades resets it to
        /// zero.
        /// </summary>
        private decimal _quantidadeInformada;
        /// <summary>
        /// Authorization returned by the negative-balance callback in PodeAdicionarItem; null means
        /// none was granted, and LimparPropriedades clears it.
        /// </summary>
        private AutorizacaoDto _autorizacao;
        /// <summary>
        /// Asked only after the user accepts selling past the stock balance; a null result means
        /// the item is refused.
        /// </summary>
        private readonly Func<AutorizacaoDto> _permitirVenderEstoqueSaldoNegativo;
        private readonly CondicaoEspecialService _condicaoEspecialService;
        /// <summary>
        /// Reads a weight from the scale. If it throws or returns zero or less, the user is asked
        /// to type the weight instead (SolicitarPeso).
        /// </summary>
        private readonly Func<Task<decimal>> _capturarPeso;
        /// <summary>
        /// Static, so every instance shares one seller list and each new instance replaces it.
        /// GetVendedores and PodeAlterarVendedor both read this shared value.
        /// </summary>
        private static IEnumerable<PessoaDto> _vendedores = new List<PessoaDto>();

        #endregion

        #region Construtores

        /// <summary>
        /// Wires each command to its handler and can-execute check and stores the callbacks. It
        /// starts the item counter at the number of lines already in the movement.
        /// </summary>
        public ItensViewModel(MovimentacaoDto dto, IWService service,
            NavigationBase navigation, Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo,
            Func<Task<decimal>> capturarPeso, IEnumerable<PessoaDto> vendedores) : base(dto,
            navigation)
        {
            _service = service;
            _permitirVenderEstoqueSaldoNegativo = permitirVenderEstoqueSaldoNegativo;
            _capturarPeso = capturarPeso;

            PesquisarProdutoCommand = new DelegateCommand(PesquisarProduto);
            RemoverItemCommand = new DelegateCommand<object>(RemoverItem, PodeRemoverItem);
            AplicarDescontoCommand = new DelegateCommand<Item>(AplicarDesconto, PodeAplicarDesconto);
            AplicarAcrescimoCommand = new DelegateCommand<Item>(AplicarAcrescimo, PodeAplicarAcrescimo);
            AlterarVendedorCommand = new DelegateCommand<Item>(AlterarVendedor, PodeAlterarVendedor);
            AlterarObservacaoCommand = new DelegateCommand<Item>(AlterarObservacao, PodeAlterarObservacao);
            AlterarPrecoUnitarioCommand = new DelegateCommand<Item>(AlterarPrecoUnitario, PodeAlterarPrecoUnitario);
            _condicaoEspecialService = new CondicaoEspecialService();
            _vendedores = vendedores;
            // Added items are numbered from here on: with 3 existing lines, the next item added
            // gets Numero 4.
            NumeroUltimoItem = Dto.Itens.Count();
        }

        #region Commands

        /// <summary>
        /// Each read builds a new parameter that opens "KitListaView"; whatever kit is picked there
        /// is sold with quantity 1.
        /// </summary>
        public ISelecaoCommandParameter KitCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<KitDto>("KitListaView",
                    CallbackSelecionouKit);
            }
        }

        private async void CallbackSelecionouKit(KitDto kit) => await VenderKit(kit, 1);

        /// <summary>
        /// Returns false only when no kit has this internal code, so the caller falls back to the
        /// normal product list. A kit that is found but rejected still returns true after its
        /// message, so the caller clears the input and stops.
        /// </summary>
        private async Task<bool> LancouKit(string codigoBarras, string codigoInterno)
        {
            var kit = _service.Canal<IKitModuleService, KitDto>(service => service.ObterKitPorCodigoInterno(codigoInterno));

            if (HelperObject.Is<KitDtoNull>(kit))
            {
                return false;
            }

            // A kit with no components, or with any component whose company product is the null
            // object, is refused as a whole, before anything is sold.
            if (!HelperIEnumerable.ToListEmptyWhenNull(kit.Itens).Any() || kit.Itens.Any(x => HelperObject.Is<ProdutoServicoEmpresaDtoNull>(x.ProdutoEmpresa)))
            {
                DialogoFactory.MostrarDialogoConfirma("Kit não importado: um dos produtos da composição não está disponível nesta empresa.",
                    false, HorizontalAlignment.Center);
                return true;
            }

            decimal quantidadeKit;
            // The number of kits is derived from the barcode together with the kit total; if it
            // can't be worked out, nothing is sold.
            if (!ProcessarCodigoDeBarrasService.TentarObterQuantidadeDeKit(codigoBarras, kit.Total, out quantidadeKit))
            {
                DialogoFactory.MostrarDialogoConfirma("Não foi possível determinar a quantidade de kits pela etiqueta. Gere novamente o arquivo para a balança e repita a leitura.",
                    false, HorizontalAlignment.Center);
                return true;
            }

            await VenderKit(kit, quantidadeKit, true);
            return true;
        }

        /// <summary>
        /// Sells each component as its own line through the same path as a single product, so
        /// stock, weight and price rules apply per component.
        /// </summary>
        private async Task VenderKit(KitDto kit, decimal quantidadeKit, bool barrasComInformacao = false)
        {
            // Cleared first so that TratarQuantidade and the barcode checks in
            // SelecionouProdutoServico don't reuse the scanned kit text for the components.
            Informacao = string.Empty;

            foreach (ItemKitDto item in kit.Itens)
            {
                ItemKitDto itemKit = item;

                if (kit.UtilizarPrecoDosItensAoVender)
                {
                    // Overwrites the component's current sale price with the price stored in the
                    // kit. ObterPreco then uses it whenever no non-zero price-table price applies.
                    itemKit.ProdutoEmpresa.Preco.PrecoVendaVigente = item.PrecoVenda;
                }

                await VenderItemKit(itemKit, quantidadeKit, barrasComInformacao);
            }
        }

        private async Task VenderItemKit(ItemKitDto itemKit, decimal quantidadeKit, bool barrasComInformacao = false)
        {
            // Component quantity times number of kits, e.g. 2 per kit × 3 kits = 6, set before
            // selection so it flows into AdicionarItemMovimentacao.
            Quantidade = itemKit.Quantidade * quantidadeKit;

            // The continuation shows any exception from the selection, for example a component
            // that isn't sellable, instead of letting it propagate. The await therefore finishes
            // and the next component is still sold.
            await SelecionouProdutoServico(itemKit.ProdutoEmpresa, barrasComInformacao)
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                });
        }

        /// <summary>
        /// Cancelled lines can't get a new note.
        /// </summary>
        private bool PodeAlterarObservacao(Item arg) => arg.IsNotNull() && !arg.Cancelado;

        private void AlterarObservacao(Item obj) => obj.AlterarObservacao();


        /// <summary>
        /// Changing the seller also needs at least one seller in the shared list.
        /// </summary>
        private bool PodeAlterarVendedor(Item arg) => arg.IsNotNull() && !arg.Cancelado && _vendedores.Any();

        private void AlterarVendedor(Item obj) => obj.AlterarVendedor();


        /// <summary>
        /// Moves the list position to the line with the same NumeroItem before editing, so the
        /// selection matches the line being changed.
        /// </summary>
        private void AlterarPrecoUnitario(Item obj)
        {
            ItensMovimentacao.Posicionar(x => x.NumeroItem == obj.NumeroItem);
            obj.AlterarPrecoUnitario();
        }

        /// <summary>
        /// Changing the unit price requires the same PermitirDesconto permission as giving a
        /// discount.
        /// </summary>
        private bool PodeAlterarPrecoUnitario(Item arg) => arg.IsNotNull() && !arg.Cancelado && DadosSistema.VerificarPermissao<
            MovimentacaoSaida, PermitirDesconto>();

        private bool PodeAplicarDesconto(Item arg) => arg.IsNotNull() && !arg.Cancelado && DadosSistema.VerificarPermissao<
            MovimentacaoSaida, PermitirDesconto>();

        private bool PodeAplicarAcrescimo(Item arg) => arg.IsNotNull() && !arg.Cancelado;

        /// <summary>
        /// Positions the list on the line first, as for the unit price.
        /// </summary>
        private void AplicarDesconto(Item obj)
        {
            ItensMovimentacao.Posicionar(x => x.NumeroItem == obj.NumeroItem);
            obj.AplicarDesconto();

        }

        private void AplicarAcrescimo(Item obj)
        {
            ItensMovimentacao.Posicionar(x => x.NumeroItem == obj.NumeroItem);
            obj.AplicarAcrescimo();
        }

        #endregion

        #endregion

        #region Propriedades

        public SelecaoCommandParameter<ProdutoServicoEmpresaDto> ProdutoServicoCommandParameter { get; set; }
        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa { get; set; }
        public ProdutoServicoDto ProdutoServico { get; set; }
        public int NumeroUltimoItem { get; set; }

        /// <summary>
        /// Raw search text as typed or scanned; a "quantity*code" form is split by PesquisarProduto
        /// and TratarQuantidade.
        /// </summary>
        public string Informacao
        {
            get { return GetProperty<string>(() => Informacao); }
            set { SetProperty(() => Informacao, value); }
        }

        [Valid]
        public Lista<Item> ItensMovimentacao
        {
            get { return GetProperty<Lista<Item>>(() => ItensMovimentacao); }
            set { SetProperty(() => ItensMovimentacao, value); }
        }

        /// <summary>
        /// Sum of TotalLiquido over non-cancelled lines, kept current by AtualizarTotal.
        /// </summary>
        [NaoPermitirValorMenorIgualZero]
        public decimal Total
        {
            get { return GetProperty<decimal>(() => Total); }
            set { SetProperty(() => Total, value); }
        }

        /// <summary>
        /// Static access to the seller list set by the most recent constructor.
        /// </summary>
        public static IEnumerable<PessoaDto> GetVendedores()
        {
            return _vendedores;
        }

        #endregion

        #region Commands

        public ICommand PesquisarProdutoCommand { get; set; }

        public ICommand<object> RemoverItemCommand { get; set; }

        public ICommand<Item> AplicarDescontoCommand { get; set; }

        public ICommand<Item> AplicarAcrescimoCommand { get; set; }

        public ICommand<Item> AlterarVendedorCommand { get; set; }

        public ICommand<Item> AlterarObservacaoCommand { get; set; }

        public ICommand<Item> AlterarPrecoUnitarioCommand { get; set; }


        #endregion

        #region Overrides

        /// <summary>
        /// Rebuilds the line list from the movement's items. Freight is taken out of each item in
        /// place: TotalLiquido 110 with Frete 10 becomes 100 with Frete 0. Because Frete is zeroed,
        /// projecting the same items again doesn't subtract it twice. CriarItem runs for each line,
        /// so it also clears Informacao and may ask for a seller per line.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            ItensMovimentacao = new Lista<Item>();

            foreach (ItemDto item in Dto.Itens.ToListEmptyWhenNull())
            {
                Quantidade = item.Quantidade;
                item.TotalLiquido = item.TotalLiquido - item.Frete;
                item.Frete = 0;
                CriarItem(item);
            }
        }

        /// <summary>
        /// The line list is captured now, but Select is deferred. Notes and sellers are copied into
        /// each ItemDto whenever movimentacao.Itens is enumerated, reading the lines' values at
        /// that time. A null note is sent as an empty string.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacao = dto as MovimentacaoDto;

            if (movimentacao != null)
            {
                movimentacao.Itens = ItensMovimentacao.Itens.ToListEmptyWhenNull().Select(x =>
                {
                    x.Dto.ObservacaoDigitada = x.Observacao ?? string.Empty;
                    x.Dto.VendedorResponsavel = x.Vendedor;
                    return x.Dto;
                });
            }

            base.AtualizarDto(ref dto);
        }

        /// <summary>
        /// Disposes the line list before dropping it, and clears the selected product and parameter
        /// before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            ItensMovimentacao?.Dispose();
            ItensMovimentacao = null;
            ProdutoServicoEmpresa = null;
            ProdutoServico = null;
            ProdutoServicoCommandParameter = null;
            base.Dispose();
        }

        #endregion

        #region Metodos Privados

        /// <summary>
        /// async void, so every failure is caught here: the input is cleared and the exception
        /// message is shown.
        /// </summary>
        private async void PesquisarProduto()
        {
            try
            {
                string informacao = Informacao.ToStringEmptyWhenNull();

                if (informacao.Contains("*"))
                {
                    // "5*7891234" keeps only "7891234" for the search; the "5" is read later as
                    // the quantity by TratarQuantidade.
                    informacao = informacao.Split('*')[1].ToStringEmptyWhenNull();
                }

                // Null when the text isn't recognised as a barcode carrying an internal code; the
                // raw text is then searched as typed.
                var codigoInterno = ProcessarCodigoDeBarrasService.RetornarCodigoInternoDoCodigoBarras(informacao);

                // Asks for at most two active products, which is enough to tell one exact match
                // from several.
                var objetoPesquisa = new PesquisaDto
                {
                    Informacao = new PesquisaProdutoServicoDto
                    {
                        Informacao = codigoInterno.IsNotNull() ? codigoInterno : informacao
                    },
                    Pagina = 1,
                    Tamanho = 2
                };

                var resultado = await _service.Canal<IProdutoServicoModuleService, Task<PaginaEntityDto>>(
                    service => service.PesquisarAtivosAsync(objetoPesquisa));

                var produtosEncontrados = resultado.Lista.OfType<ProdutoServicoEmpresaDto>().ToListEmptyWhenNull();

                // The kit lookup happens only when no product matched and the barcode yielded an
                // internal code.
                if (!produtosEncontrados.Any() && codigoInterno.IsNotNull())
                {
                    var lancouKit = await LancouKit(informacao, codigoInterno);
                    if (lancouKit)
                    {
                        Informacao = string.Empty;
                        return;
                    }
                }

                // The flag tells later steps that the barcode itself carried the information,
                // which skips reading the scale.
                ProcessarRetornoPesquisa(produtosEncontrados, informacao, codigoInterno.IsNotNull());
            }
            catch (Exception ex)
            {
                Informacao = string.Empty;
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// With exactly one product it is selected at once. With zero or several, the product list
        /// opens pre-filled with the search text. The choice made there publishes
        /// RestaurarResolucaoEvent before continuing the selection. Quantidade is reset to 1 first.
        /// </summary>
        private async void ProcessarRetornoPesquisa(IEnumerable<ProdutoServicoEmpresaDto> resultado,
            string informacaoPesquisa, bool barrasComInformacao = false)
        {
            Quantidade = 1;

            var produtosEncontrados = resultado.ToListEmptyWhenNull();

            if (produtosEncontrados.Count == 1)
            {
                await SelecionouProdutoServico(produtosEncontrados.FirstOrDefault(), barrasComInformacao)
                    .ContinueWith(task =>
                    {
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                        }
                    });
            }
            else
            {
                ProdutoServicoCommandParameter = new SelecaoCommandParameter<ProdutoServicoEmpresaDto>(
                    "ProdutoServicoListaView", x =>
                    {
                        DadosSistema.GetEventPublisher().Publish(new RestaurarResolucaoEvent());
                        CallbackSelecaoProdutoServicoCommandParameter(x);
                    });

                ProdutoServicoCommandParameter.Parametros.Add("InformacaoPesquisa", informacaoPesquisa);

                Navegar(ProdutoServicoCommandParameter);
            }
        }

        /// <summary>
        /// Selection from the product list; the barcode flag is false, so weighable products still
        /// go to the scale.
        /// </summary>
        protected async void CallbackSelecaoProdutoServicoCommandParameter(ProdutoServicoEmpresaDto produtoServico)
        {
            await SelecionouProdutoServico(produtoServico, false)
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                });
        }

        /// <summary>
        /// Exceptions for services and non-sellable products are thrown to the caller, which
        /// displays them. For items with a non-normal stock type, adding is deferred until the
        /// stock-type screen returns; otherwise the item is added right away.
        /// </summary>
        protected virtual async Task SelecionouProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresa, bool barrasComInformacao)
        {
            TratarQuantidade();

            // A Servico that isn't the null object means the selection is a service, which can't
            // be added here.
            if (!HelperObject.Is<ServicoDtoNull>(produtoServicoEmpresa.ProdutoServico.Servico))
            {
                throw new Exception("Selecione um item do tipo produto");
            }

            if (!produtoServicoEmpresa.Vendavel)
            {
                throw new Exception("Selecione um produto 'Vendável'!");
            }

            ProdutoServico = produtoServicoEmpresa.ProdutoServico;
            ProdutoServicoEmpresa = produtoServicoEmpresa;

            var informacao = Informacao.ToStringEmptyWhenNull();

            if (Informacao.ToStringEmptyWhenNull().Contains("*"))
            {
                informacao = Informacao.ToStringEmptyWhenNull().Split('*')[1];
            }

            // When the text matches an alternate barcode, ignoring case, with a positive sale
            // conversion factor, the quantity is multiplied by it: 2 scanned under a factor-12
            // code gives 24. The multiplying lookup compares with case, and if it finds nothing,
            // ?? keeps Quantidade.
            Quantidade = ProdutoServicoEmpresa.ProdutoServico?.Produto?.CodigosBarrasAlternativos?.FirstOrDefault(x => x.CodigoBarras.ToLower().Equals(informacao.ToLower()))
                ?.FatorConversaoVenda > 0
                ? Quantidade
                    * (ProdutoServicoEmpresa.ProdutoServico?.Produto?.CodigosBarrasAlternativos?.FirstOrDefault(x => x.CodigoBarras.Equals(informacao))
                    ?.FatorConversaoVenda) ?? Quantidade
                : Quantidade;

            // Only weighable products whose unit isn't "unit", and that weren't read from an
            // information-carrying barcode, take their quantity from the scale.
            if (ProdutoServicoEmpresa.ProdutoServico.Produto.Pesavel && !ProdutoServicoEmpresa.ProdutoServico.UnidadeMedida.IsUnidade && !barrasComInformacao)
            {
                try
                {
                    Quantidade = await _capturarPeso();

                    if (Quantidade <= 0)
                    {
                        SolicitarPeso();
                    }
                }
                catch (Exception)
                {
                    SolicitarPeso();
                }
            }

            // A product, with no service part, whose stock isn't the normal type needs the
            // stock-type screen. That screen's quantity is copied back through SetarQuantidade,
            // and the item is added when it returns.
            if (HelperObject.Is<ServicoEmpresaDtoNull>(ProdutoServicoEmpresa.ServicoEmpresa) &&
                !ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.IsNormal)
            {
                CriarTipoEstoque();
                TipoEstoque.ProjectedAsViewModel();

                TipoEstoque.ActionSetarQuantidade(() => SetarQuantidade());

                Navegar(TipoEstoque.EstoqueCommandParameter, async () => await AdicionarItemMovimentacao());
            }
            else
            {
                // For 13-character codes starting with "2", the quantity is computed from the
                // barcode using the product's unit symbol and current price. This uses the full
                // Informacao text, not the part after '*'.
                if (Informacao.IsNotNull() && Informacao.StartsWith("2") && Informacao.Length == 13)
                {
                    var siglaUnidade = ProdutoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla;
                    var precoProduto = ProdutoServicoEmpresa.Preco.PrecoVendaVigente;

                    Quantidade = ProcessarCodigoDeBarrasService.RetornarQuantidadeDoCodigoBarras(Informacao, siglaUnidade, precoProduto);
                }
                // Clearing TipoEstoque makes ObterDtoCriarItem send a plain stock reference, and
                // the setter turns PodeInformarQuantidade back on.
                TipoEstoque?.Dispose();
                TipoEstoque = null;


                await AdicionarItemMovimentacao();
            }
        }

        /// <summary>
        /// Manual weight entry, shown with the product's current sale price.
        /// </summary>
        private void SolicitarPeso()
        {
            Quantidade = DialogoFactory.MostrarDialogoLancamentoManual(ProdutoServicoEmpresa.Preco.PrecoVendaVigente, DadosSistema.IsPafEcf);
        }

        /// <summary>
        /// "3*789..." sets Quantidade to 3. A value that isn't above zero leaves Quantidade
        /// unchanged, and a conversion exception sets it to 1. Text without '*' changes nothing.
        /// </summary>
        private void TratarQuantidade()
        {
            if (string.IsNullOrEmpty(Informacao) || !Informacao.Contains("*"))
            {
                return;
            }

            try
            {
                var quantidade = ObjectToDecimalConverter.TryConvertToDecimal(Informacao.Split('*')[0]);
                if (quantidade > 0)
                {
                    Quantidade = quantidade;
                }
            }
            catch (Exception)
            {
                Quantidade = 1;
            }
        }

        /// <summary>
        /// Builds the outgoing stock-type view model for the product's stock and keeps the concrete
        /// view model chosen by ObterTipoEstoque.
        /// </summary>
        protected void CriarTipoEstoque()
        {
            TipoEstoque =
                ((TipoEstoqueViewModel<SerialSaidaViewModel, GradePrincipalSaidaViewModel, LoteSaidaViewModel>)
                    new TipoEstoqueSaidaViewModel(null, ProdutoServicoEmpresa.ProdutoEmpresa.Estoque))
                    .ObterTipoEstoque().ViewModelBase;
        }

        public TipoEstoqueBaseViewModel TipoEstoque
        {
            get { return GetProperty<TipoEstoqueBaseViewModel>(() => TipoEstoque); }
            // PodeInformarQuantidade is true only while no stock-type view model is in use.
            set { SetProperty(() => TipoEstoque, value, () => PodeInformarQuantidade = TipoEstoque == null); }
        }

        /// <summary>
        /// Called by the stock-type screen so its chosen quantity becomes the working quantity.
        /// </summary>
        protected void SetarQuantidade()
        {
            Quantidade = TipoEstoque.Quantidade;
        }

        /// <summary>
        /// Working quantity shared by every selection and adding step.
        /// </summary>
        [NaoPermitirValorMenorIgualZero]
        public decimal Quantidade
        {
            get { return GetProperty<decimal>(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        public bool PodeInformarQuantidade
        {
            get { return GetProperty<bool>(() => PodeInformarQuantidade); }
            set { SetProperty(() => PodeInformarQuantidade, value); }
        }

        #region Movimentacao

        /// <summary>
        /// A zero quantity or a refusal from PodeAdicionarItem clears the input and stops.
        /// Otherwise the service builds the item, it gets the next number, special conditions are
        /// checked, and the line is added. Every active line's discount and surcharge are
        /// refreshed, and the item is appended to Dto.Itens and saved as a DAV. Any exception is
        /// shown and nothing after it runs.
        /// </summary>
        protected async Task AdicionarItemMovimentacao()
        {
            try
            {
                _quantidadeInformada = Quantidade;

                if (Quantidade == 0 || !PodeAdicionarItem())
                {
                    LimparPropriedades();
                    return;
                }


                var itemMovimentacao = ObterDtoCriarItem();

                var resultado =
                    _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(
                            service => service.CriarItemMovimentacao(itemMovimentacao))
                        .Result;

                // A null-object result adds nothing and leaves the input as it was.
                if (resultado.Is<ItemDtoNull>())
                {
                    return;
                }

                // Increments the counter and numbers the item in one step: a counter at 4 gives
                // the item Numero 5 and leaves the counter at 5.
                resultado.Numero = NumeroUltimoItem = NumeroUltimoItem + 1;

                _condicaoEspecialService.VerificarCondicaoEspecial(resultado);

                CriarItem(resultado);

                // Checked again against every active line, since a condition can depend on the
                // other items. The loop below then copies each line's DescontoDigitado and
                // TotalOutrasDespesas back and recalculates it.
                _condicaoEspecialService.VerificarCondicaoEspecial(resultado,
                    ItensMovimentacao.Itens.Where(x => !x.Cancelado).Select(x => x.Dto));

                foreach (Item item in ItensMovimentacao.Itens.Where(x => !x.Cancelado))
                {
                    item.Desconto = item.Dto.DescontoDigitado;
                    item.Acrescimo = item.Dto.TotalOutrasDespesas;
                    item.ObterItemCalculado();
                }

                // Replaces Dto.Itens with a new list of the previous items plus the new one.
                Dto.Itens = new List<ItemDto>(Dto.Itens) { resultado };

                await SalvarDav(resultado);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Server request for the new item. Stock is either a plain reference carrying the quantity
        /// or the stock-type view model's DTO. QuantidadeVendidaMovimentacao sums
        /// QuantidadeInformada over every line of the same product already in Dto.Itens: earlier
        /// lines of 2 and 3 give 5.
        /// </summary>
        private ItemDto ObterDtoCriarItem()
        {
            var resultado = new ItemDto
            {
                ProdutoServicoEmpresaReferencia = ProdutoServicoEmpresa.Id,
                QuantidadeInformada = Quantidade,
                Estoque = !TipoEstoque.IsNotNull()
                    ? new EstoqueDto { Id = ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Id, Quantidade = Quantidade }
                    : TipoEstoque.Dto,
                PrecoUnitarioInformado = ObterPreco(),
                CalculadoPeloSistema = true,
                QuantidadeVendidaMovimentacao = Dto.Itens.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(ProdutoServicoEmpresa.Id)).Sum(x => x.QuantidadeInformada),
                TabelaPreco = Dto.TabelaPreco,
                VendedorResponsavel = Dto.VendedorResponsavel,
                PessoaMovimentacao = Dto.Pessoa,
                EmpresaMovimentacao = Dto.Empresa,
                IndicadorOperacaoMovimentacao = Dto.IndicadorOperacao,
                IndicadorPresencaCompradorMovimentacao = Dto.IndicadorPresencaComprador,
                NaturezaOperacaoMovimentacao = Dto.NaturezaOperacao,
                TipoMovimentacao = Dto.Tipo,
                ObservacaoDigitada = string.Empty,
                DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia
            };

            return resultado;
        }


        /// <summary>
        /// Runs only for DAV movements on PAF-ECF. The first save (Numero 0) sends the whole
        /// movement; later saves send just the given items with the stored Numero, Versao and Id.
        /// The reply updates those three fields for the next call, and errors are shown on the main
        /// thread.
        /// </summary>
        private async Task SalvarDav(params ItemDto[] itensDto)
        {
            if (!Dto.Dav)
            {
                return;
            }

            if (!DadosSistema.IsPafEcf)
            {
                return;
            }

            var movimentacaoDto = Dto.Numero != 0
                ? new MovimentacaoDto
                {
                    Numero = Dto.Numero,
                    Versao = Dto.Versao,
                    Id = Dto.Id,

                    Itens = itensDto
                }
                : Dto;

            await _service.Canal<IMovimentacaoSaidaModuleService, Task<InformacaoMovimentacaoDto>>(
                    service => service.SalvarDav(movimentacaoDto))
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        ThreadPrincipal.Executar(() => HelperException.ShowLastException(task.Exception));
                    }
                    else
                    {
                        InformacaoMovimentacaoDto informacaoMovimentacaoDto = task.Result;
                        Dto.Numero = informacaoMovimentacaoDto.Numero;
                        Dto.Versao = informacaoMovimentacaoDto.Versao;
                        Dto.Id = informacaoMovimentacaoDto.Id;
                    }
                });
        }


        /// <summary>
        /// A non-zero price for the movement's price table wins; a missing table, a missing entry
        /// or a zero price falls back to the current sale price.
        /// </summary>
        private decimal ObterPreco()
        {
            if (HelperObject.IsNot<TabelaPrecoDtoNull>(Dto.TabelaPreco))
            {
                var precoTabelaPrecoTemporaria = ProdutoServicoEmpresa.Preco.ItensTabelaPreco
                    .FirstOrDefault(x => x.TabelaPrecoReferencia.Equals(Dto.TabelaPreco.Id));

                if (precoTabelaPrecoTemporaria.IsNotNull() && precoTabelaPrecoTemporaria.Preco != 0)
                {
                    return ProdutoServicoEmpresa.Preco.ItensTabelaPreco.FirstOrDefault(x => x.TabelaPrecoReferencia.Equals(Dto.TabelaPreco.Id)).Preco;
                }
            }
            return ProdutoServicoEmpresa.Preco.PrecoVendaVigente;
        }

        /// <summary>
        /// ValidarQuantidadeMinima always runs first and only warns. Checks go in order: negative
        /// stock allowed for the movement type, then an auto-assembled composition with normal
        /// stock, then a balance check. Example: balance 10 with 4 already listed allows up to 6.
        /// If 8 is requested against a physical stock of 9, the user is asked and an authorization
        /// is needed. Above the physical stock, the item is refused with a message.
        /// </summary>
        private bool PodeAdicionarItem()
        {
            ValidarQuantidadeMinima();

            if (DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(Dto.Tipo) || _quantidadeInformada == 0)
            {
                return true;
            }

            if (ProdutoServicoEmpresa.ProdutoServico.Tipo == TipoProdutoServico.Composicao &&
                ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.IsNormal &&
                DadosSistema.ConfiguracaoDto.Saida.MontarComposicaoAutomaticamente.Valor)
            {
                return true;
            }

            if (_quantidadeInformada <= QuantidadeSaldoEQuantidadeMovimentacaoAtual)
            {
                return true;
            }

            if (_quantidadeInformada <= ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade)
            {
                if (DialogoFactory.MostrarDialogoSimNao(
                        MessagemQuantidadeSaldoNegativa(), false)
                    .Equals(MessageBoxResult.Yes))
                {
                    _autorizacao = _permitirVenderEstoqueSaldoNegativo();

                    if (_autorizacao.IsNotNull())
                    {
                        return true;
                    }
                }
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma($"{ProdutoServicoEmpresa.ProdutoServico.Descricao} atingiu estoque negativo!", false, HorizontalAlignment.Center);
            }

            return false;
        }

        /// <summary>
        /// Resets the per-item state after a refused or zero-quantity add.
        /// </summary>
        private void LimparPropriedades()
        {
            Informacao = string.Empty;
            _quantidadeInformada = default(decimal);
            _autorizacao = null;
        }

        /// <summary>
        /// Stock balance minus the quantity of every listed line for the same product, e.g. balance
        /// 10 minus lines of 3 and 1 gives 6.
        /// </summary>
        private decimal QuantidadeSaldoEQuantidadeMovimentacaoAtual
        {
            get
            {
                var quantidadeMovimentacaoAtual = ItensMovimentacao.Itens
                    .Where(x => x.Dto.ProdutoServicoEmpresaReferencia.Equals(ProdutoServicoEmpresa.Id))
                    .Sum(x => x.Quantidade);

                return ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeSaldo - quantidadeMovimentacaoAtual;
            }
        }

        /// <summary>
        /// Only warns, and only when a minimum is set and the alert is enabled: stock 10, request 7
        /// and minimum 3 leaves 3 ≤ 3, so the warning shows.
        /// </summary>
        private void ValidarQuantidadeMinima()
        {
            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima == 0)
            {
                return;
            }

            if (!DadosSistema.ConfiguracaoDto.Saida.AlertarQuantidadeMinimaMaximaAtingida.Valor)
            {
                return;
            }

            if (ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade - _quantidadeInformada <= ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima)
            {
                DialogoFactory.MostrarDialogoConfirma($"Quantidade mínima em estoque atingida. Quantidade mínima: {ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.QuantidadeMinima}.", false, HorizontalAlignment.Center);
            }
        }

        private string MessagemQuantidadeSaldoNegativa()
        {
            return $"{ProdutoServicoEmpresa.ProdutoServico.Descricao} atingiu quantidade saldo negativa! " +
                   $"Porém, a quantidade em estoque é de {ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Quantidade}. " +
                   "Continuar?";
        }

        #region Dag 

        /// <summary>
        /// Callback given to each Item. It rebuilds the item through ItemProjection, keeps its
        /// number, updates the selected line and refreshes the total. It positions the list first
        /// because the update goes to ItemSelecionado.
        /// </summary>
        public void RecalcularItem(ItemDto item)
        {
            ItensMovimentacao.Posicionar(x => x.NumeroItem == item.Numero);

            var dto = ItemProjection.ProjectedAsDto(ItemProjection.Morfar(item));

            if (dto.IsNull())
            {
                return;
            }

            dto.Numero = item.Numero;

            if (ItensMovimentacao.PossuiItemSelecionado)
            {
                ItensMovimentacao.ItemSelecionado.AtualizarInformacoes(dto);
            }

            AtualizarTotal();
        }

        #endregion


        /// <summary>
        /// A promotion is active when a special condition exists and now lies between its start
        /// date and the end of its final day. The &amp;&amp; binds before ||: the line allows
        /// quantity edits if there's no promotion and negative stock is allowed for the type, or if
        /// this view model currently allows them.
        /// </summary>
        private void CriarItem(ItemDto itemDto)
        {
            var promocao = (itemDto.CondicaoEspecial.IsNot<CondicaoEspecialDtoNull>() && DateTime.Now >= itemDto.CondicaoEspecial.DataVigenciaInicial.Date &&
                           DateTime.Now <= itemDto.CondicaoEspecial.DataVigenciaFinal.ToFinalDia());

            var itemMovimentacao = new Item(itemDto, RecalcularItem)
            {
                PodeInformarQuantidade = !promocao && DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(itemDto.TipoMovimentacao) || PodeInformarQuantidade
            };

            ItensMovimentacao.Adicionar(itemMovimentacao);

            AtualizarTotal();

            Informacao = string.Empty;

            // The line is added either way; only the seller prompt depends on this setting.
            if (!DadosSistema.ConfiguracaoDto.Saida.SolicitarVendedorOuTecnicoAoLancarItem.Valor)
            {
                return;
            }

            itemMovimentacao.AlterarVendedor();
        }

        /// <summary>
        /// Cancelled lines are left out: lines of 30 and 20, with the 20 cancelled, give a total of
        /// 30.
        /// </summary>
        private void AtualizarTotal()
        {
            Total = ItensMovimentacao.Itens.Where(item => !item.Dto.Cancelado).Sum(x => x.Dto.TotalLiquido);
        }

        #endregion

        #region Itens

        /// <summary>
        /// Only Item instances can be removed; other command parameters disable the command.
        /// </summary>
        private bool PodeRemoverItem(object o) => o is Item;

        private void RemoverItem(object o)
        {
            Item item = o as Item;

            if (item == null)
            {
                return;
            }

            // Without the cancel-fiscal-item permission nothing happens.
            var autorizacao = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida,
                PermitirCancelarItemDocumentoFiscal>();

            if (autorizacao == null)
            {
                return;
            }

            // The special-condition check reads the list's selected line, while the plain cancel
            // below uses the passed item.
            if (ItensMovimentacao.ItemSelecionado.Dto.CondicaoEspecial.IsNot<CondicaoEspecialDtoNull>())
            {
                // Inside an active condition, confirming cancels every line of the same product
                // and removes the item from the condition tracking. Declining cancels nothing. In
                // both cases the total is refreshed and the single-line cancel is skipped.
                if (DateTime.Now >= ItensMovimentacao.ItemSelecionado.Dto.CondicaoEspecial.DataVigenciaInicial.Date &&
                    DateTime.Now <= ItensMovimentacao.ItemSelecionado.Dto.CondicaoEspecial.DataVigenciaFinal.ToFinalDia())
                {
                    if (DialogoFactory.MostrarDialogoSimNao(
                        "Todos os itens já lançados com o mesmo Produto/Serviço serão cancelados por possuírem condição especial no cadastro. Confirmar?",
                        false) == MessageBoxResult.Yes)
                    {
                        _condicaoEspecialService.RemoverItemDasCondicoesEspeciais(ItensMovimentacao.ItemSelecionado.Dto);

                        // ToList takes a snapshot of the matching lines before their Cancelado
                        // flags are changed.
                        foreach (Item iten in ItensMovimentacao.Itens.Where(x =>
                                x.Produto.Id == ItensMovimentacao.ItemSelecionado?.Produto
                                    .Id).ToList())
                        {
                            iten.Cancelado = true;
                        }
                    }
                    AtualizarTotal();
                    return;
                }
            }

            // Outside an active special condition, only this line is cancelled, and the total then
            // drops its value.
            item.Cancelar();

            AtualizarTotal();
        }

        #endregion

        #endregion
    }
}
