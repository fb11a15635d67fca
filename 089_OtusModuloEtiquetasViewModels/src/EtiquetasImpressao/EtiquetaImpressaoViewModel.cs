/*
 * Holds the list of label setups behind the print screen and wraps it in a combo box view model
 * that the other tabs watch. It lets the user replace a setup picked from a list and add the
 * selected setup's temporary search results to its data. It can also push a product into every
 * setup that filters by product, after looking up that product's sale price history.
 * CriarFormulario builds a form over the same list, and Dispose tears down the combo box.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
    public class EtiquetaImpressaoViewModel : ViewModelBase<List<EtiquetaConfiguracaoDto>>
    {
        private readonly Action<object> _navegar;
        private readonly IWService _service;

        /// <summary>
        /// Leaves the combo box and the command null; Adicionar checks the combo box with IsNull to
        /// cover this case.
        /// </summary>
        public EtiquetaImpressaoViewModel()
        {
        }

        public EtiquetaImpressaoViewModel(List<EtiquetaConfiguracaoDto> dto, IWService service, Action<object> navegar, Action<bool> origemProduto)
            : base(dto)
        {
            _service = service;
            _navegar = navegar;

            // The combo box is built over the same Model list and receives the form's
            // origemProduto callback.
            EtiquetasConfiguracaoComboBox = new EtiquetaConfiguracaoComboBoxViewModel(Model, origemProduto);
            AdicionarCommand = new DelegateCommand(Adicionar, () => true);
        }

        /// <summary>
        /// A new parameter is built on each read. Its callback wraps the chosen setup in a fresh
        /// view model, projects it, and swaps it in for the combo box entry with the same Id.
        /// </summary>
        public SelecaoCommandParameter<EtiquetaConfiguracaoDto> EtiquetaConfiguracaoCommandParameter =>
            new SelecaoCommandParameter<EtiquetaConfiguracaoDto>(
                "EtiquetaConfiguracaoListaView",
                etiqueta =>
                {
                    var etiquetaImpressaoViewModel = new EtiquetaConfiguracaoViewModel(etiqueta);
                    etiquetaImpressaoViewModel.ProjectedAsViewModel();
                    EtiquetasConfiguracaoComboBox.Substituir(x => x.Dto.Id == etiqueta.Id, etiquetaImpressaoViewModel);

                }, true);

        public EtiquetaConfiguracaoComboBoxViewModel EtiquetasConfiguracaoComboBox { get; protected set; }

        public ICommand AdicionarCommand { get; set; }

        private void Adicionar()
        {
            // Any broken link ends with the same message that there is nothing to add: no combo
            // box, an invalid combo box, no valid filter type, or temporary data that is not
            // valid.
            if (EtiquetasConfiguracaoComboBox.IsNull() || !EtiquetasConfiguracaoComboBox.Valido || !(EtiquetasConfiguracaoComboBox.ItemSelecionado.OrigemComboBox.ItemSelecionado.Filtro.TipoComboBox.Valido) || !(EtiquetasConfiguracaoComboBox.ItemSelecionado.OrigemComboBox.ItemSelecionado.Filtro.TipoComboBox.ItemSelecionado.ViewModel.DadosTemporarios.Valido))
            {
                DialogoFactory.MostrarDialogoConfirma("A lista de itens não possui registros para adicionar");
                return;
            }

            EtiquetasConfiguracaoComboBox.ItemSelecionado.OrigemComboBox.ItemSelecionado.AdicionarData();
        }

        public override void ProjectedAsViewModel()
        {
        }

        private BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityMovimentacaoViewModel ObterFiltroMovimentacaoProduto(BuscaFiltroViewModelBase viewModelSelecionado, string view)
        {
            // Reuses the given filter when it already is the movement filter. Otherwise it creates
            // one for view, but only if some setup filters by product; if none does, it returns
            // the default.
            if (viewModelSelecionado.Is<BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityMovimentacaoViewModel>())
                return viewModelSelecionado.To<BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityMovimentacaoViewModel>();

            if (!PossuiFiltroProdutoSelecionado())
                return default;

            return new BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityMovimentacaoViewModel(view);
        }

        private bool PossuiFiltroProdutoSelecionado()
        {
            return EtiquetasConfiguracaoComboBox.Itens.Any(x => x.OrigemComboBox.ItemSelecionado.Filtro.TipoComboBox.ItemSelecionado.ViewModel.Is<BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityProdutoViewModel>());
        }

        public void SetarProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, int quantidade = 1)
        {
            // Price history is requested for this one product id, through the service from
            // DadosSistema rather than the injected one.
            var itemPrecoVendaDtos = DadosSistema.GetService().Canal<ICompraModuleService, IEnumerable<ItemPrecoVendaDto>>(service => service.ObterPrecoVendaHistorico(new List<string>() { produtoServicoEmpresaDto.Id }));

            // Passes the first history entry, or the default when the history is empty.
            var dadosProduto = new BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityProdutoViewModel().ObterDadoProduto(produtoServicoEmpresaDto, quantidade, itemPrecoVendaDtos.FirstOrDefault());

            // Every setup whose selected filter type is the product filter gets the same data. For
            // quantidade 3, each such setup gets the product added and NumeroEtiquetasPorItem set
            // to 3.
            foreach (var x in EtiquetasConfiguracaoComboBox.Itens)
            {
                if (x.OrigemComboBox.ItemSelecionado.Filtro.TipoComboBox.ItemSelecionado.ViewModel.Is<BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityProdutoViewModel>())
                {
                    x.OrigemComboBox.ItemSelecionado.Filtro.TipoComboBox.ItemSelecionado.ViewModel.DadosTemporarios.Adicionar(dadosProduto);
                    x.OrigemComboBox.ItemSelecionado.Filtro.TipoComboBox.ItemSelecionado.ViewModel.DescricaoReferencia = produtoServicoEmpresaDto.ProdutoServico.Descricao;
                    x.OrigemComboBox.ItemSelecionado.Filtro.TipoComboBox.ItemSelecionado.ViewModel.NumeroEtiquetasPorItem = quantidade;
                }
            }
        }

        public string ToTituloLista() => string.Empty;
        public IFormulario CriarFormulario()
        {
            // The form builds its own view model over this same Model list, service and navigation
            // action.
            return new EtiquetaImpressaoFormulario(Model, _service, _navegar);
        }

        public string ToTituloFicha() => "Etiquetas";

        public override bool Valido => true;

        public override void Dispose()
        {
            EtiquetasConfiguracaoComboBox.Dispose();
            // Clearing the reference after disposal lets IsNull checks, such as the one in
            // Adicionar, see the combo box as gone.
            EtiquetasConfiguracaoComboBox = default;
            base.Dispose();
        }
    }
}
