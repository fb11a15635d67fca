/*
 * Lets the user add one product at a time to the label print list by typing an identifier,
 * optionally weighing it on a scale. Pesquisar looks the product up through the service. A match
 * is turned into DadoProduto items by ObterDadoProduto. A miss opens the product list view, and
 * the chosen product goes through the same steps. ProcessarProduto then either adds the items at
 * once or, in manual mode, waits for weights and one of the manual commands. Adicionar writes each
 * item into the temporary list of the selected type's view model, pushes it to the print list and
 * resets the entry fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Behavior;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Component;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Modulo.Windows.Component;
using MelriRa.Modulo.Windows.ViewModels.Base;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.UserControls;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;
using ZenrizoEtiqueta = MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    public class BuscaFiltroLancamentoItemRapidoViewModel : UpdateViewBindableBase, IViewModelBase
    {
        public ICommand PesquisarProdutoServicoCommand { get; set; }
        public ICommand AdicionarManualmenteCommand { get; set; }
        public ICommand AdicionarManualmenteEImprimirCommand { get; set; }

        private readonly IBalancaService _balancaService;
        private readonly IWService _service;
        private readonly Action<object> _navegar;
        private readonly EtiquetaImpressaoViewModel _etiquetaImpressaoViewModel;

        /// <summary>
        /// The scale is fetched and initialized before anything else. The label count per item
        /// starts at 1, so a quick add without edits yields one label per product. Both manual
        /// commands share PodeAdicionarManualmente, so both are enabled or disabled together.
        /// </summary>
        public BuscaFiltroLancamentoItemRapidoViewModel(IWService service, Action<object> navegar, EtiquetaImpressaoViewModel etiquetaImpressaoViewModel)
        {
            _balancaService = DadosSistema.GetBalancaService();
            InicializarBalanca();

            NumeroEtiquetasPorItem = 1;

            PesquisarProdutoServicoCommand = new AsyncCommand(() => Pesquisar(), () => true);

            _service = service;
            _navegar = navegar;
            _etiquetaImpressaoViewModel = etiquetaImpressaoViewModel;

            AdicionarManualmenteCommand = new DelegateCommand(AdicionarManualmente, PodeAdicionarManualmente);
            AdicionarManualmenteEImprimirCommand = new DelegateCommand(AdicionarManualmenteEImprimir, PodeAdicionarManualmente);
        }

        /// <summary>
        /// The lookup uses the raw InformacaoPesquisa text. On a match the search box is replaced
        /// with the product's ToText and Tara is taken from the first item. Setting Tara also
        /// recomputes PesoLiquido. Any exception from the call or the processing is shown to the
        /// user rather than rethrown.
        /// </summary>
        private async Task Pesquisar()
        {
            try
            {
                var resultado = _service.Canal<IProdutoServicoModuleService, ProdutoServicoEmpresaDto>(service => service.ObterProdutoServicoEmpresaPorIdentificador(InformacaoPesquisa));

                if (HelperObject.IsNot<ProdutoServicoEmpresaDtoNull>(resultado))
                {
                    DadoProduto = ObterDadoProduto(resultado);

                    InformacaoPesquisa = DadoProduto.FirstOrDefault().ToText;
                    Tara = DadoProduto.FirstOrDefault().Tara;

                    await ProcessarProduto();
                }
                else
                    NavegarProdutoServicoListaView();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Outside manual mode the items go straight to the print list. In manual mode a weighable
        /// product reads the scale and focuses the net weight field. A product that is not
        /// weighable focuses the gross weight field so the user can type it.
        /// </summary>
        private async Task ProcessarProduto()
        {
            try
            {
                if (!PreencherDadosManualmente)
                {
                    Adicionar(DadoProduto);
                    return;
                }

                if (DadoProduto.First().IsPesavel)
                {
                    PesoBruto = await CapturarPeso();
                    // Tara was already set by the caller, so this derives the net weight from the
                    // freshly read gross weight.
                    CalcularPesoLiquido();

                    // The focus flags are flipped rather than set to true, so their value changes
                    // on every call.
                    DormirAsync(100, (o) => { FocoNoPesoLiquido = !FocoNoPesoLiquido; });
                }
                else
                    DormirAsync(100, (o) => { FocoNoPesoBruto = !FocoNoPesoBruto; });
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Stamps the current gross weight, net weight and tare on every item and prints them
        /// through the preview view model. Only then does it add them to the print list. Adicionar
        /// clears DadoProduto and the weights, so the stamping must happen first.
        /// </summary>
        protected void AdicionarManualmenteEImprimir()
        {
            List<DadoProduto> dadoProdutos = new List<DadoProduto>();

            foreach (DadoProduto produto in DadoProduto)
            {
                produto.SetarPesoBruto(PesoBruto);
                produto.SetarPesoLiquido(PesoLiquido);
                produto.SetarTara(Tara);
                dadoProdutos.Add(produto);
            }

            _etiquetaImpressaoViewModel.EtiquetasConfiguracaoComboBox.PreVisualizacaoViewModel.Imprimir(dadoProdutos);

            Adicionar(dadoProdutos);
        }

        /// <summary>
        /// Returns only the weight from the scale reading; any other data in ResultadoBalanca is
        /// dropped.
        /// </summary>
        protected async Task<decimal> CapturarPeso()
        {
            ResultadoBalanca resultado = await _balancaService.LerPeso();
            return resultado.Peso;
        }

        /// <summary>
        /// Errors from the scale are shown instead of thrown, so the constructor still completes
        /// when no scale answers.
        /// </summary>
        private void InicializarBalanca()
        {
            try
            {
                _balancaService.ObterTimeOut();
                _balancaService.Inicializar(false);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Fetches the price history for the product's Id. It then delegates the conversion to a
        /// product filter view model, asking for 1 label per item and passing the first history
        /// entry, or null when the history is empty.
        /// </summary>
        private static IEnumerable<DadoProduto> ObterDadoProduto(ZenrizoEtiqueta resultado)
        {
            IEnumerable<ItemPrecoVendaDto> listItemPrecoVendas = DadosSistema.GetService().Canal<ICompraModuleService, IEnumerable<ItemPrecoVendaDto>>(service => service.ObterPrecoVendaHistorico(new List<string>() { resultado.Id }));
            var viewModel = new BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityProdutoViewModel();
            return viewModel.ObterDadoProduto(resultado, 1, (listItemPrecoVendas.FirstOrDefault()));
        }

        /// <summary>
        /// The selection callback repeats the success path of Pesquisar. The typed text is passed
        /// as InformacaoPesquisa so the list view can start from it.
        /// </summary>
        private void NavegarProdutoServicoListaView()
        {
            var comando = new SelecaoCommandParameter<ZenrizoEtiqueta>("ProdutoServicoListaView", async (resultado) =>
            {
                DadoProduto = ObterDadoProduto(resultado);

                InformacaoPesquisa = DadoProduto.FirstOrDefault().ToText;
                Tara = DadoProduto.FirstOrDefault().Tara;

                await ProcessarProduto();
            }, true);

            comando.Parametros.Add("InformacaoPesquisa", InformacaoPesquisa);

            _navegar(comando);
        }

        /// <summary>
        /// Unlike AdicionarManualmenteEImprimir, this copies only the gross and net weights; Tara
        /// is not written onto the items.
        /// </summary>
        private void AdicionarManualmente()
        {
            List<DadoProduto> dadoProdutos = new List<DadoProduto>();

            foreach (DadoProduto produto in DadoProduto)
            {
                produto.SetarPesoBruto(PesoBruto);
                produto.SetarPesoLiquido(PesoLiquido);
                dadoProdutos.Add(produto);
            }

            Adicionar(dadoProdutos);
        }

        /// <summary>
        /// Manual adding needs manual mode on and a product already loaded by a search.
        /// </summary>
        private bool PodeAdicionarManualmente()
        {
            return PreencherDadosManualmente && HelperObject.IsNotNull(DadoProduto);
        }

        #region Propriedades

        public string InformacaoPesquisa
        {
            get
            {
                return GetProperty(() => InformacaoPesquisa);
            }
            set
            {
                SetProperty(() => InformacaoPesquisa, value);
            }
        }

        public decimal Tara
        {
            get { return GetProperty(() => Tara); }
            // Every tare change recomputes the net weight.
            set { SetProperty(() => Tara, value, CalcularPesoLiquido); }
        }

        /// <summary>
        /// The net weight never goes below zero. With gross 2.5 and tare 0.3 it becomes 2.2. With
        /// gross 2.5 and tare 3 the tare exceeds the gross, so the net stays 2.5.
        /// </summary>
        private void CalcularPesoLiquido()
        {
            PesoLiquido = ((Tara > PesoBruto) ? PesoBruto : (PesoBruto - Tara));
        }

        public long NumeroEtiquetasPorItem
        {
            get
            {
                return GetProperty(() => NumeroEtiquetasPorItem);
            }
            set
            {
                SetProperty(() => NumeroEtiquetasPorItem, value);
            }
        }

        /// <summary>
        /// Reads the first DadoProduto in the selected type's temporary list and converts its stock
        /// with Decimal.ToInt64, which truncates, so 3.7 gives 3. Adicionar calls this only when
        /// UtilizarQuantidadeDisponivel is true, so the stock is returned as is, zero included. The
        /// fallback to 1 for a zero stock applies only when the flag is false.
        /// </summary>
        protected long PreencherNumeroEtiquetasPorItem()
        {
            var dado = _etiquetaImpressaoViewModel.EtiquetasConfiguracaoComboBox.ItemSelecionado.OrigemComboBox.ItemSelecionado.Filtro.TipoComboBox.ItemSelecionado.ViewModel.DadosTemporarios.Itens.OfType<DadoProduto>().FirstOrDefault();
            if (!UtilizarQuantidadeDisponivel)
            {
                return ((Decimal.ToInt64(dado.QuantidadeEstoque) == 0) ? 1 : Decimal.ToInt64(dado.QuantidadeEstoque));
            }
            else
                return Decimal.ToInt64(dado.QuantidadeEstoque);
        }

        public bool UtilizarQuantidadeDisponivel
        {
            get
            {
                return GetProperty(() => UtilizarQuantidadeDisponivel);
            }
            set
            {
                SetProperty(() => UtilizarQuantidadeDisponivel, value);
            }
        }

        public bool PreencherDadosManualmente
        {
            get
            {
                return GetProperty(() => PreencherDadosManualmente);
            }
            set
            {
                // Toggling manual mode moves focus back to the search box.
                SetProperty(() => PreencherDadosManualmente, value, () => { FocoNaPesquisa = !FocoNaPesquisa; });
            }
        }

        public decimal PesoLiquido
        {
            get
            {
                return GetProperty(() => PesoLiquido);
            }
            set
            {
                SetProperty(() => PesoLiquido, value);
            }
        }

        public decimal PesoBruto
        {
            get
            {
                return GetProperty(() => PesoBruto);
            }
            set
            {
                SetProperty(() => PesoBruto, value);
            }
        }

        /// <summary>
        /// A plain auto-property with no change notification; it holds the items of the last
        /// product found until Adicionar sets it to null.
        /// </summary>
        public IEnumerable<DadoProduto> DadoProduto
        {
            get; set;
        }

        public bool FocoNoPesoBruto
        {
            get
            {
                return GetProperty(() => FocoNoPesoBruto);
            }
            set
            {
                SetProperty(() => FocoNoPesoBruto, value);
            }
        }

        public bool FocoNoPesoLiquido
        {
            get
            {
                return GetProperty(() => FocoNoPesoLiquido);
            }
            set
            {
                SetProperty(() => FocoNoPesoLiquido, value);
            }
        }

        public bool FocoNaPesquisa
        {
            get
            {
                return GetProperty(() => FocoNaPesquisa);
            }
            set
            {
                SetProperty(() => FocoNaPesquisa, value);
            }
        }
        #endregion

        //O usuario define quantos itens quer e confirma, então adiciona a lista (IColecaoItemTemporario)
        private void Adicionar(IEnumerable<DadoProduto> produtos)
        {
            // foreach keeps its own reference to produtos, so setting DadoProduto to null inside
            // the loop does not stop iteration, even when produtos is that same sequence. For each
            // product, the item is stored first, then its description and label count.
            // AdicionarData comes last and moves the stored data to the general print list.
            var textosProdutos = new List<string>();

            foreach (DadoProduto produto in produtos)
            {
                InformacaoPesquisa = null;

                //Adicionar o produto selecionado atual na lista temporaria da forma de itens e descrição para lista de impressão principal no FilterTipos
                _etiquetaImpressaoViewModel.EtiquetasConfiguracaoComboBox.ItemSelecionado.OrigemComboBox.ItemSelecionado.Filtro.TipoComboBox.ItemSelecionado.ViewModel.DadosTemporarios.Adicionar(produto);
                _etiquetaImpressaoViewModel.EtiquetasConfiguracaoComboBox.ItemSelecionado.OrigemComboBox.ItemSelecionado.Filtro.TipoComboBox.ItemSelecionado.ViewModel.DescricaoReferencia = produto.Descricao;

                //Adicionar as quantidades de cada produto atual na lista temporaria da forma de itens etiquetasPorItem para a lista de impressão principal no FilterTipos
                var etiquetaPorItem = (UtilizarQuantidadeDisponivel ? PreencherNumeroEtiquetasPorItem() : NumeroEtiquetasPorItem);
                _etiquetaImpressaoViewModel.EtiquetasConfiguracaoComboBox.ItemSelecionado.OrigemComboBox.ItemSelecionado.Filtro.TipoComboBox.ItemSelecionado.ViewModel.NumeroEtiquetasPorItem = etiquetaPorItem;

                //Adiciona o item da lista temporaria do filtrotipo na lista de visualização geral de impressão 
                _etiquetaImpressaoViewModel.EtiquetasConfiguracaoComboBox.ItemSelecionado.OrigemComboBox.ItemSelecionado.AdicionarData();

                DadoProduto = null;
                PesoBruto = 0;
                // Resetting Tara already recomputes the net weight from a gross of 0; the explicit
                // zero that follows makes the net value independent of that calculation.
                Tara = 0;
                PesoLiquido = 0;
                FocoNaPesquisa = !FocoNaPesquisa;
                textosProdutos.Add(produto.ToText);
            }

            // A single confirmation lists every added product's text, comma separated.
            DialogoFactory.MostrarDialogoConfirma(String.Format("Adicionado item {0} a lista de impressão", string.Join(", ", textosProdutos)), false);
        }

        /// <summary>
        /// Validation never blocks this view model.
        /// </summary>
        public bool Valido { get { return true; } }

        public void ProjectedAsViewModel()
        {
        }

        public void ProjectedAsListaViewModel()
        {
        }

        public void Dispose()
        {
        }
    }
}
