/*
 * Lets the user set sale prices for the items of a purchase invoice, either by hand or from a
 * price-calculation index, and then save them. ProjectedAsViewModel copies the loaded Dto into
 * bindable item rows and the list of available indices. Picking a default index, or an index on
 * one row, asks the product service to calculate prices: one id at a time, or in batches of ten
 * for all rows. Changes to an item's PrecoVenda and to the previous-price flag recompute
 * TotalVenda and TotalCusto. Confirmar sends every item's price to the service, offers a printed
 * list and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.Models.Dto;
using Otus.Modulo.Movimentacoes.Reports.FormacaoPrecoVenda;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalCompra
{
    public class CompraFormacaoPrecoVendaViewModel : CompraFormacaoPrecoVendaFichaViewModel<FormacaoPrecovendaDto>
    {
        public CompraFormacaoPrecoVendaViewModel(IWService service)
            : base(service)
        {
            // Binds each user action to its handler. The per-item commands receive the row object
            // from the view as their parameter.
            ConfirmarCommand = new DelegateCommand(Confirmar);
            DesvincularIndiceDeVendaCommand = new DelegateCommand(DesvinclularIndiceDeVenda);
            DesvincularIndiceDeVendaItemCommand = new DelegateCommand<object>(DesvincularIndiceDeVendaItem);
            CalcularIndiceDeVendaItemCommand = new DelegateCommand<object>(CalcularIndiceDeVendaItem);
        }

        /// <summary>
        /// Saves the prices and closes the view. An error while printing is shown, but the view
        /// still closes. An error before the print prompt is shown, and the view stays open.
        /// </summary>
        private void Confirmar()
        {
            try
            {
                foreach (var item in FormacaoPrecoVendaItens.Itens)
                {
                    // Each item is finalized before its ProdutoServicoEmpresa.Preco is collected,
                    // so the service gets each item's finished price.
                    item.FinalizarItem();
                }

                _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IProdutoServicoModuleService>(
                    service =>
                    {
                        service.AtualizarPrecosAsync(
                            FormacaoPrecoVendaItens.Itens.Select(
                                x => x.ProdutoServicoEmpresa.Preco));
                    });

                // Printing is optional. The loader is hidden in finally, so it does not stay on
                // screen if the report fails.
                var resultado =
                    DialogoFactory.MostrarDialogoSimNao("Imprimir a relação dos itens com preço atualizado?", false);

                if (resultado == MessageBoxResult.Yes)
                {
                    try
                    {
                        LoaderProcessoService.MostrarLoader("Imprimindo...");
                        new ListaPrecosAtualizados(FormacaoPrecoVendaItens.Itens).Processar().ShowPreviewDialog();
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
                FecharView();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// The loop only runs if the user answers Yes. The default index is cleared either way.
        /// Setting it to null reaches AplicarIndicePadrao, which returns at once on null, so no
        /// prices are recalculated.
        /// </summary>
        private void DesvinclularIndiceDeVenda()
        {
            var result = DialogoFactory.MostrarDialogoSimNao(
                "O preço de venda dos itens irá voltar ao valor anterior ao cálculo, prosseguir?");

            if (result == MessageBoxResult.Yes)
            {
                ConfirmouRemocaoIndice();
            }

            IndicesCalculoPrecoDeVendaPadrao = null;
        }

        /// <summary>
        /// Each item drops its selected index and goes back to its previous sale price. The flag is
        /// set afterwards, and its change callback reapplies previous prices and recomputes the
        /// totals.
        /// </summary>
        private void ConfirmouRemocaoIndice()
        {
            foreach (var item in FormacaoPrecoVendaItens.Itens)
            {
                item.IndicesCalculoPrecoDeVenda.ItemSelecionado = null;
                item.UsarPrecoAnterior();
            }
            UsarPrecoVendaAnterior = true;
        }

        /// <summary>
        /// Ignores a null parameter. It moves the list's selection to the row whose Id matches the
        /// parameter, then works on ItemSelecionado rather than on the parameter itself.
        /// </summary>
        private void DesvincularIndiceDeVendaItem(object obj)
        {
            if(obj == null)
                return;
            FormacaoPrecoVendaItens.Posicionar(x => x.Id == (obj as CompraFormacaoPrecoVendaItem).Id);
            FormacaoPrecoVendaItens.ItemSelecionado.UsarPrecoAnterior();
            FormacaoPrecoVendaItens.ItemSelecionado.IndicesCalculoPrecoDeVenda.ItemSelecionado = null;
        }

        /// <summary>
        /// Recalculates only the clicked row, and only when that row has an index selected. Rows
        /// with no index keep their current price.
        /// </summary>
        private async void CalcularIndiceDeVendaItem(object obj)
        {
            if (obj == null)
                return;
            FormacaoPrecoVendaItens.Posicionar(x => x.Id == (obj as CompraFormacaoPrecoVendaItem).Id);
            if (FormacaoPrecoVendaItens.ItemSelecionado.IndicesCalculoPrecoDeVenda.ItemSelecionado != null)
            {
                var itemDto =
                    await ObterPrecoPorItem(FormacaoPrecoVendaItens.ItemSelecionado.ProdutoServicoEmpresa.Id,
                        FormacaoPrecoVendaItens.ItemSelecionado.IndicesCalculoPrecoDeVenda.ItemSelecionado);
                FormacaoPrecoVendaItens.ItemSelecionado.SetarPrecoVenda(itemDto.Preco.Custo.AlteracaoPreco.ValorCalculado);
            }
        }

        /// <summary>
        /// Each read builds a new selection parameter. When the user picks an index, the code
        /// checks whether it already exists in the view-model Lista. If not, it adds it to a new
        /// copy of Dto.ListaIndiceCalculoPrecoDeVendas. It then makes that index the default, which
        /// applies it to all rows.
        /// </summary>
        public ISelecaoCommandParameter PrecoVendaCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<AlteracaoPrecoDto>("CalculoPrecoVendaListaView",
                    indice =>
                    {
                        if (!ListaIndiceCalculoPrecoDeVendas.Existe(x => x.Id.Equals(indice.Id)))
                        {
                            List<AlteracaoPrecoDto> lista = new List<AlteracaoPrecoDto>();
                            lista.AddRange(Dto.ListaIndiceCalculoPrecoDeVendas);
                            lista.Add(indice);
                            Dto.ListaIndiceCalculoPrecoDeVendas = new List<AlteracaoPrecoDto>(lista);
                        }

                        IndicesCalculoPrecoDeVendaPadrao = indice;
                    }, true);
            }
        }

        /// <summary>
        /// Builds the editable state from Dto. It must run before any command or total that reads
        /// FormacaoPrecoVendaItens.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            FormacaoPrecoVendaItens = new Lista<CompraFormacaoPrecoVendaItem>();
            ListaIndiceCalculoPrecoDeVendas = new Lista<AlteracaoPrecoDto>();
            ListaIndiceCalculoPrecoDeVendas.Adicionar(Dto.ListaIndiceCalculoPrecoDeVendas);
            Fornecedor = Dto.Pessoa.Nome;
            Numero = Dto.Numero;
            Total = Dto.Total;

            foreach (FormacaoPrecoVendaItemDto formacaoPrecoVendaItemDto in Dto.FormacaoPrecoVendaItens)
            {
                CompraFormacaoPrecoVendaItem item = new CompraFormacaoPrecoVendaItem
                {
                    ProdutoServicoEmpresa = formacaoPrecoVendaItemDto.ProdutoServicoEmpresa,
                    Id = formacaoPrecoVendaItemDto.Id,
                    DataHora = Dto.DataHora,
                    PrecoVenda = formacaoPrecoVendaItemDto.Preco.Venda.Valor,
                    Quantidade = formacaoPrecoVendaItemDto.Quantidade,
                    IndicesCalculoPrecoDeVenda = new Lista<AlteracaoPrecoDto>()
                };
                // If the product already has a calculation index Id, that index is preselected in
                // the row's list. Otherwise the row starts with no index, and CalcularPrecoVenda
                // skips it.
                item.IndicesCalculoPrecoDeVenda.Adicionar(formacaoPrecoVendaItemDto.IndicesCalculoPrecoDeVenda);
                if (HelperObject.IsNull(item.PrecosCustoHistorico))
                {
                    item.PrecosCustoHistorico = new Lista<PrecoHistoricoDto>();
                }
                item.PrecosCustoHistorico.Adicionar(formacaoPrecoVendaItemDto.HistoricoPrecoCusto);
                if (!string.IsNullOrEmpty(formacaoPrecoVendaItemDto.ProdutoServicoEmpresa.CalculoPrecoVenda.Id))
                    item.IndicesCalculoPrecoDeVenda.Posicionar(x => x.Id.Equals(formacaoPrecoVendaItemDto.ProdutoServicoEmpresa.CalculoPrecoVenda.Id));
                else
                    item.IndicesCalculoPrecoDeVenda.ItemSelecionado = null;

                // The subscription lets a manual price edit refresh the totals. Dispose removes
                // it.
                item.PropertyChanged += ItemOnPropertyChanged;

                FormacaoPrecoVendaItens.Adicionar(item);
            }

            // CalcularPrecoVenda is async void and returns at its first await, if there is one. So
            // CalcularTotais sums the prices loaded from the Dto for any row still waiting for the
            // service.
            CalcularPrecoVenda();
            CalcularTotais();
        }

        /// <summary>
        /// Only PrecoVenda changes on item rows trigger a recount. Other properties and other
        /// senders are ignored.
        /// </summary>
        private void ItemOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (!(sender is CompraFormacaoPrecoVendaItem))
                return;
            if (propertyChangedEventArgs.PropertyName == "PrecoVenda")
            {
                CalcularTotais();
            }
        }

        /// <summary>
        /// Requests prices one product at a time, in list order, for rows that have a selected
        /// index. Rows without an index keep the price they already have.
        /// </summary>
        private async void CalcularPrecoVenda()
        {
            foreach (var item in FormacaoPrecoVendaItens.Itens)
            {
                if (item.IndicesCalculoPrecoDeVenda.ItemSelecionado == null)
                    continue;
                var itemDto = await ObterPrecoPorItem(item.ProdutoServicoEmpresa.Id, item.IndicesCalculoPrecoDeVenda.ItemSelecionado);
                item.SetarPrecoVenda(itemDto.Preco.Custo.AlteracaoPreco.ValorCalculado);
            }
        }

        /// <summary>
        /// Does nothing unless UsarPrecoVendaAnterior is true. Clearing the flag does not restore
        /// the calculated prices.
        /// </summary>
        private void AplicarPrecoVendaAnterior()
        {
            if (!UsarPrecoVendaAnterior)
                return;

            foreach (var item in FormacaoPrecoVendaItens.Itens)
            {
                item.UsarPrecoAnterior();
            }
        }

        /// <summary>
        /// Cuts the list into consecutive chunks of at most ten, using integer division of the
        /// position. For example, 23 ids give chunks of 10, 10 and 3. An empty list gives no
        /// chunks.
        /// </summary>
        public static List<List<T>> Split<T>(IList<T> lista)
        {
            return lista
                .Select((x, i) => new { Index = i, Value = x })
                .GroupBy(x => x.Index / 10)
                .Select(x => x.Select(v => v.Value).ToList())
                .ToList();
        }

        /// <summary>
        /// Wraps a single id in an array so it can use the batch call. Returns the first result, or
        /// null if the service returns nothing.
        /// </summary>
        private async System.Threading.Tasks.Task<ProdutoServicoEmpresaDto> ObterPrecoPorItem(string id, AlteracaoPrecoDto indice)
        {
            var parametros = ObterParametroIndice(indice);

            var lstItens = await ObterPrecoPorListaItem(new[] { id }, parametros);
            return lstItens.FirstOrDefault();
        }

        /// <summary>
        /// A configuration value of 1 makes the calculation use the cost price. Any other value
        /// uses the average cost. CalcularTotais applies the same choice.
        /// </summary>
        private static FiltroAlteracaoDto ObterParametroIndice(AlteracaoPrecoDto indice)
        {
            var percentualDto = ConfiguracaoDto.Entrada.CustoBaseFormacaoPrecoVenda.Valor == 1
                ? new AlteracaoPercentualDto { Custo = true }
                : new AlteracaoPercentualDto { CustoMedio = true };

            var result = new FiltroAlteracaoDto
            {
                AlteracaoPreco = indice,
                Percentual = percentualDto
            };
            return result;
        }

        /// <summary>
        /// Opens a service channel and awaits the calculated product prices for the given ids and
        /// filter.
        /// </summary>
        private async System.Threading.Tasks.Task<IEnumerable<ProdutoServicoEmpresaDto>> ObterPrecoPorListaItem(string[] ids, FiltroAlteracaoDto parametros)
        {
            return await _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IProdutoServicoModuleService, System.Threading.Tasks.Task<IEnumerable<ProdutoServicoEmpresaDto>>>(
                service =>
                {
                    return service.CalcularPrecoPorProdutoEmpresa(ids, parametros);
                });
        }

        /// <summary>
        /// TotalVenda adds up the unit sale prices without multiplying by Quantidade. For
        /// TotalCusto, if the configuration is not 1, the average cost is used, falling back to the
        /// cost price when the average is zero. For example, with a cost of 10 and an average of 0
        /// the row adds 10; with an average of 8 it adds 8.
        /// </summary>
        private void CalcularTotais()
        {
            TotalVenda = FormacaoPrecoVendaItens.Itens.Sum(x => x.PrecoVenda);
            TotalCusto = FormacaoPrecoVendaItens.Itens.Sum(x =>
                                                    ConfiguracaoDto.Entrada.CustoBaseFormacaoPrecoVenda.Valor == 1
                                                        ? x.ProdutoServicoEmpresa.Preco.Custo.Valor
                                                        : (x.ProdutoServicoEmpresa.ProdutoEmpresa.ValorCustoMedio == decimal.Zero
                                                           ? x.ProdutoServicoEmpresa.Preco.Custo.Valor
                                                           : x.ProdutoServicoEmpresa.ProdutoEmpresa.ValorCustoMedio));
        }

        public DelegateCommand<object> ConfirmarCommand { get; set; }

        public DelegateCommand<object> DesvincularIndiceDeVendaItemCommand { get; set; }

        public DelegateCommand<object> CalcularIndiceDeVendaItemCommand { get; set; }

        public DelegateCommand DesvincularIndiceDeVendaCommand { get; set; }

        /// <summary>
        /// Holds the item rows. It is created in ProjectedAsViewModel, and Dispose disposes it and
        /// sets it to null.
        /// </summary>
        public Lista<CompraFormacaoPrecoVendaItem> FormacaoPrecoVendaItens
        {
            get { return GetProperty(() => FormacaoPrecoVendaItens); }
            set { SetProperty(() => FormacaoPrecoVendaItens, value); }
        }

        public Lista<AlteracaoPrecoDto> ListaIndiceCalculoPrecoDeVendas
        {
            get { return GetProperty(() => ListaIndiceCalculoPrecoDeVendas); }
            set { SetProperty(() => ListaIndiceCalculoPrecoDeVendas, value); }
        }

        /// <summary>
        /// Setting this passes AplicarIndicePadrao as the change callback, so choosing a default
        /// reprices every row.
        /// </summary>
        public AlteracaoPrecoDto IndicesCalculoPrecoDeVendaPadrao
        {
            get { return GetProperty(() => IndicesCalculoPrecoDeVendaPadrao); }
            set { SetProperty(() => IndicesCalculoPrecoDeVendaPadrao, value, AplicarIndicePadrao); }
        }

        /// <summary>
        /// A null default is ignored. Otherwise each row's index list is moved to the entry with
        /// the same Id before prices are requested for all rows.
        /// </summary>
        private void AplicarIndicePadrao()
        {
            if (IndicesCalculoPrecoDeVendaPadrao == null)
                return;
            foreach (var item in FormacaoPrecoVendaItens.Itens)
            {
                item.IndicesCalculoPrecoDeVenda.Posicionar(x => x.Id == IndicesCalculoPrecoDeVendaPadrao.Id);
            }

            ObterPrecoVendaItens();
        }

        /// <summary>
        /// Matches each returned product to its row by ProdutoServicoEmpresa.Id, then recounts the
        /// totals once after every row is set.
        /// </summary>
        private async void ObterPrecoVendaItens()
        {
            var dados = await ObterPrecosAtualizados(IndicesCalculoPrecoDeVendaPadrao);

            foreach (var item in FormacaoPrecoVendaItens.Itens)
            {
                item.SetarPrecoVenda(dados.FirstOrDefault(x => x.Id == item.ProdutoServicoEmpresa.Id)
                                    .Preco.Custo.AlteracaoPreco.ValorCalculado);
            }

            CalcularTotais();
        }

        /// <summary>
        /// Sends the ids in chunks of ten, one chunk after another, and collects the results into a
        /// single list. The loader is hidden in finally, even if a call throws.
        /// </summary>
        private async System.Threading.Tasks.Task<IEnumerable<ProdutoServicoEmpresaDto>> ObterPrecosAtualizados(AlteracaoPrecoDto indice)
        {
            var parametros = ObterParametroIndice(indice);
            
            var ids = FormacaoPrecoVendaItens.Itens.Select(x => x.ProdutoServicoEmpresa.Id).ToArray();
            var listaCompletaProdutoServicoEmpresaDto = new List<ProdutoServicoEmpresaDto>();

            var itensSplitados = Split(ids);

            try
            {
                LoaderProcessoService.MostrarLoader("Processando...");
                foreach (var produtos in itensSplitados)
                {
                    listaCompletaProdutoServicoEmpresaDto.AddRange(await ObterPrecoPorListaItem(produtos.ToArray(), parametros));
                }
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
           
            return listaCompletaProdutoServicoEmpresaDto;
        }

        /// <summary>
        /// When the value changes, previous prices are reapplied if the flag is true, and the
        /// totals are recomputed.
        /// </summary>
        public bool UsarPrecoVendaAnterior
        {
            get { return GetProperty(() => UsarPrecoVendaAnterior); }
            set
            {
                SetProperty(() => UsarPrecoVendaAnterior, value,
                () =>
                {
                    AplicarPrecoVendaAnterior();
                    CalcularTotais();
                });
            }
        }

        /// <summary>
        /// Numero, Fornecedor and Total are copied from the invoice Dto for display only. Total is
        /// not recomputed from the rows.
        /// </summary>
        public long Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public string Fornecedor
        {
            get { return GetProperty(() => Fornecedor); }
            set { SetProperty(() => Fornecedor, value); }
        }

        public decimal Total
        {
            get { return GetProperty(() => Total); }
            set { SetProperty(() => Total, value); }
        }

        /// <summary>
        /// TotalVenda and TotalCusto are set only by CalcularTotais.
        /// </summary>
        public decimal TotalVenda
        {
            get { return GetProperty(() => TotalVenda); }
            set { SetProperty(() => TotalVenda, value); }
        }

        public decimal TotalCusto
        {
            get { return GetProperty(() => TotalCusto); }
            set { SetProperty(() => TotalCusto, value); }
        }

        /// <summary>
        /// Unsubscribes every row before disposing the list, so rows that are still referenced no
        /// longer call back into this instance.
        /// </summary>
        public override void Dispose()
        {
            foreach (var item in FormacaoPrecoVendaItens.Itens)
            {
                item.PropertyChanged -= ItemOnPropertyChanged;
            }
            FormacaoPrecoVendaItens.Dispose();
            FormacaoPrecoVendaItens = null;
            base.Dispose();
        }
    }
}
