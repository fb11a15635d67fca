/*
 * Lets the user pick a supplier and confirm quantities for selected purchase suggestions, then
 * turns them into a purchase-order movement. Projection copies the suggestions from the
 * constructor DTO and raises each non-positive quantity to 1. Generating asks the service for a
 * prefilled order DTO and sets the supplier and payment form. It then builds one item for each
 * suggestion whose product is found and navigates to PedidoCompraFichaAdicionarView with that DTO.
 * A one-shot Navigated handler closes the hosting view once the destination is reached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Parametros;
using MelriRa.Application.Main.Dto.Servicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Prism.Mvvm;
using Prism.Regions;

namespace Otus.Modulo.SugestaoCompras.ViewModels
{
    public class ImportacaoParcialPedidoCompraViewModel : ViewModelDtoBase<SugestoesCompraDto>,
        IViewModelPrincipal
    {
        /// <summary>
        /// The hosting ficha, used to navigate to the order screen, close itself afterwards and
        /// reset or update the workspace.
        /// </summary>
        private readonly NavigationBase _navigation;

        public ICommand GerarPedidoCompraCommand { get; set; }

        private bool PodeGerarPedidoCompra()
        {
            // Requires loaded suggestions and a supplier of exact type PessoaDto, so the
            // PessoaDtoNull placeholder set when the name is cleared does not count.
            return SugestoesCompra != null && HelperObject.IsExactlyObject<PessoaDto>(Pessoa);
        }

        /// <summary>
        /// Declared async void, so every failure must be handled here; the catch shows it, and the
        /// finally hides the loader on every path, including the early return.
        /// </summary>
        private async void GerarPedidoCompra()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Processando...");
                var movimentacaoDto = new MovimentacaoDto(TipoMovimentacao.PedidoCompra);
                // The service fills a new purchase-order movement with defaults, and its result
                // replaces movimentacaoDto as the DTO edited below.
                var dto = await _service.Canal<IMovimentacaoEntradaModuleService, Task<MovimentacaoBaseDto>>(service => service.AtualizarDtoAsync(movimentacaoDto));
                dto.Pessoa = Pessoa;
                HelperObject.ToDo<MovimentacaoDto>(dto, x => x.FormaPagamento = dto.Pessoa.Cliente.FormaPagamento);

                var itensDto = new List<ItemDto>();
                var itensPedido = HelperIEnumerable.ToListEmptyWhenNull(SugestoesCompra.Select(compraDto =>
              new ItemPedidoCompraSugestaoDto
              {
                  ProdutoEmpresaReferencia = compraDto.ProdutoEmpresaReferencia,
                  QuantidadePedir = compraDto.QuantidadePedir,
                  Grades = compraDto.Grades
              }));

                foreach (var item in itensPedido)
                {
                    // One service call per item. A reference with no match gives null, and that
                    // suggestion is skipped.
                    var produtoSelecionado = _service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>((service) => service.ObterProdutoServicoEmpresaPorId(new[] { item.ProdutoEmpresaReferencia })).FirstOrDefault();

                    if (!HelperObject.IsNull(produtoSelecionado))
                    {
                        var itemDto = CriarItemDto(produtoSelecionado, item, dto.CalculadoPeloSistema);

                        if (!HelperObject.Is<ItemDtoNull>(itemDto))
                        {
                            // Numbers follow the count of accepted items, so skipped products
                            // leave no gaps: if the second of three is rejected, the others get 1
                            // and 2.
                            itemDto.Numero = itensDto.Count + 1;
                            itensDto.Add(itemDto);
                        }
                    }
                }

                HelperObject.ToDo<MovimentacaoDto>(dto, x => x.Itens = itensDto);

                // When the setting demands an open shift and none is open, the items are built but
                // no navigation happens, and the user gets no message.
                if (DadosSistema.ConfiguracaoDto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Valor && !DadosSistema.TurnoAberto)
                    return;

                _navigation.Navegar("PedidoCompraFichaAdicionarView", (navigationResult) => { },
                    new NavigationParameters { { "MovimentacaoDto", dto } });

                //Fecha esta view quando chega no destino
                _navigation.NavigationService.Navigated += NavigationServiceOnNavigated;

                //Atualiza a área de trabalho
                _navigation.Resolucao.Reset();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Unsubscribes first, so later navigations of the same service do not close views again.
        /// </summary>
        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs e)
        {
            _navigation.NavigationService.Navigated -= NavigationServiceOnNavigated;
            _navigation.FecharView();
            _navigation.Resolucao.Update();
        }

        /// <summary>
        /// Builds the item request for one product and lets the service compute the final item; the
        /// company is fetched again for every item.
        /// </summary>
        private ItemDto CriarItemDto(ProdutoServicoEmpresaDto produtoServicoEmpresa, ItemPedidoCompraSugestaoDto item, bool calculadoPeloSistema)
        {
            var quantidadeVendida = item.QuantidadePedir;
            var empresa = _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));

            var itemDto = new ItemDto
            {
                ProdutoServicoEmpresaReferencia = produtoServicoEmpresa.Id,
                PrecoUnitarioInformado = produtoServicoEmpresa.Preco?.Custo?.Valor ?? 0,
                QuantidadeInformada = quantidadeVendida,
                Estoque = EstoquePedidoCompra.Montar(produtoServicoEmpresa, MontarQuantidadesPorCelula(item), quantidadeVendida),
                CondicaoEspecial = produtoServicoEmpresa.CondicaoEspecial,
                LimiteDesconto = produtoServicoEmpresa.LimiteDesconto,
                CalculadoPeloSistema = calculadoPeloSistema,
                PessoaMovimentacao = Pessoa,
                EmpresaMovimentacao = empresa,
                QuantidadeVendidaMovimentacao = quantidadeVendida,
                DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia,
                TipoMovimentacao = TipoMovimentacao.PedidoCompra
            };

            // .Result blocks until the service task finishes; a failure surfaces as an
            // AggregateException and is caught by GerarPedidoCompra.
            return _service.Canal<IMovimentacaoEntradaModuleService, Task<ItemDto>>((service) => service.CriarItemMovimentacao(itemDto)).Result;
        }

        /// <summary>
        /// Maps each grade cell with a positive quantity to its stock reference: cells A=2, B=0
        /// give {A: 2}, and null grades give an empty map. Duplicate references make ToDictionary
        /// throw.
        /// </summary>
        private static IDictionary<string, decimal> MontarQuantidadesPorCelula(ItemPedidoCompraSugestaoDto item)
        {
            return HelperIEnumerable.ToListEmptyWhenNull(item.Grades)
                .Where(x => x.QuantidadePedir > 0)
                .ToDictionary(x => x.EstoqueReferencia, x => x.QuantidadePedir);
        }

        public PessoaDto Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            set { SetProperty(() => Pessoa, value); }
        }

        public ISelecaoCommandParameter PessoaCommandParameter
        {
            // A new parameter is built on every read, pairing the person list view with the
            // selection callback and the supplier validation.
            get { return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouPessoa, ValidacaoPessoa); }
        }

        /// <summary>
        /// Accepts only people whose Fornecedor is exactly a FornecedorDto; anyone else gets the
        /// rejection message.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoPessoa => new ValidateParameterPessoa<PessoaDto>(
            (pessoaProcurar) => HelperObject.IsExactlyObject<FornecedorDto>(pessoaProcurar.Fornecedor),
            "Selecione um cadastro do tipo 'Fornecedor'!",
            TipoPessoaCadastro.Fornecedor);

        private void SelecionouPessoa(PessoaDto pessoa)
        {
            Pessoa = pessoa;
            // Pessoa is set before the name, so the name setter's callback sees a non-empty name
            // and keeps the new supplier.
            NomePessoa = pessoa.Nome;
        }

        public ICommand PesquisarPessoaCommand
        {
            get
            { return new DelegateCommand<ICommand>(PesquisarPessoa); }
        }

        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            // Searches suppliers by the typed name, reusing the same selection callback and
            // validation as the list view and navigating through the command passed in by the
            // view.
            await PesquisaPessoa.ExecutarAsync(NomePessoa, TipoPessoaCadastro.Fornecedor, SelecionouPessoa, (parametro) => { navegarCommand.Execute(parametro); }, true, ValidacaoPessoa);
        }

        private void RemoverPessoaQuandoNomeApagado()
        {
            // Only a real supplier is replaced; when Pessoa is null or already the placeholder, it
            // is left as is.
            if (HelperString.IsNullOrEmpty(NomePessoa) && HelperObject.IsNotNull(Pessoa) && HelperObject.IsNot<PessoaDtoNull>(Pessoa))
            {
                Pessoa = new PessoaDtoNull();
            }
        }

        /// <summary>
        /// Validation requires a non-empty supplier name, alongside the command's check on Pessoa.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Fornecedor' é obrigatório.")]
        public string NomePessoa
        {
            get { return GetProperty(() => NomePessoa); }
            set { SetProperty(() => NomePessoa, value, RemoverPessoaQuandoNomeApagado); }
        }

        /// <summary>
        /// This constructor leaves the service, the navigation and GerarPedidoCompraCommand unset.
        /// </summary>
        public ImportacaoParcialPedidoCompraViewModel()
        {

        }

        private readonly IWService _service;
        private readonly SugestoesCompraDto _sugestoesCompra;

        public ImportacaoParcialPedidoCompraViewModel(SugestoesCompraDto dto, NavigationBase navigation)
        {
            _sugestoesCompra = dto;
            _navigation = navigation;
            // The service is obtained once and shared by every call in this view model.
            _service = DadosSistema.GetService();
            GerarPedidoCompraCommand = new DelegateCommand(GerarPedidoCompra, PodeGerarPedidoCompra);
        }

        public IEnumerable<SugestaoCompraDto> SugestoesCompra
        {
            get { return GetProperty(() => SugestoesCompra); }
            set { SetProperty(() => SugestoesCompra, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // A null DTO gives null suggestions, which leaves AssumirQuantidadeMinima with nothing
            // to do and keeps generation disabled.
            SugestoesCompra = _sugestoesCompra?.SugestoesCompra;
            AssumirQuantidadeMinima();
        }

        private void AssumirQuantidadeMinima()
        {
            // Items are changed in place: quantities 0, -3 and 5 become 1, 1 and 5.
            foreach (var item in HelperIEnumerable.ToListEmptyWhenNull(SugestoesCompra).Where(x => x.QuantidadePedir <= 0))
            {
                item.QuantidadePedir = 1;
            }
        }

        public string ToTituloLista()
        {
            return string.Empty;
        }

        public IFormulario CriarFormulario()
        {
            // Builds a new form from the constructor DTO and navigation, not from the current
            // SugestoesCompra property.
            return new ImportacaoParcialPedidoCompraFormulario(_sugestoesCompra, _navigation);
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }
    }
}
