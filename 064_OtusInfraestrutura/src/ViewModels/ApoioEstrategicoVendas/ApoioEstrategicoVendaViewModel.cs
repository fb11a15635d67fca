/*
 * Backs a view that compares sale against cost and splits profit, costs and taxes in two charts.
 * ProjectedAsViewModel copies Dto into ApoioEstrategicoVenda, resets the search inputs, fills
 * TipoPrecoCusto from an enum and draws the charts. Pesquisar sends the selected price/cost type,
 * the fixed-cost percentage and the two formula DTOs to the service channel, either per item or
 * for the reference movement. It then replaces ApoioEstrategicoVenda and rebuilds both charts. The
 * print commands pass a chart object and its tag to the chart printing service, and DescricaoValor
 * holds each chart entry's label, amount and colour.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Infraestrutura.ViewModels.ApoioEstrategicoVendas
{
    public class ApoioEstrategicoVendaViewModel : ViewModelDtoBase<ApoioEstrategicoVendaDto>
    {
        /// <summary>
        /// This flag is true only while Pesquisar runs, and PodePesquisar reads it to disable
        /// PesquisarCommand during a search.
        /// </summary>
        public bool _pesquisando;
        public ItemDto _itemDto;
        public MovimentacaoDto _movimentacaoDto;
        private IImpressoraNaoFiscalService _impressoraNaoFiscalService;

        /// <summary>
        /// This constructor leaves the commands, the item, the movement and the printer service
        /// null, so ImprimirGraficoVisivel is false.
        /// </summary>
        public ApoioEstrategicoVendaViewModel()
        {
        }

        public ApoioEstrategicoVendaViewModel(ApoioEstrategicoVendaDto apoioEstrategicoDto, ItemDto itemDto, MovimentacaoDto movimentacaoDto, IImpressoraNaoFiscalService impressoraNaoFiscalService)
            : base(apoioEstrategicoDto)
        {
            _itemDto = itemDto;
            _movimentacaoDto = movimentacaoDto;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            // PodePesquisar is the can-execute check, so a second search cannot start while
            // _pesquisando is set.
            PesquisarCommand = new DelegateCommand(Pesquisar, PodePesquisar);
            ImprimirGraficoCommand = new DelegateCommand<object>(ImprimirGrafico);
            ImprimirGraficoPizzaCommand = new DelegateCommand<object>(ImprimirGraficoPizza);
        }

        public bool PodePesquisar()
        {
            return !_pesquisando;
        }

        public decimal PercentualCustoFixo
        {
            get { return GetProperty(() => PercentualCustoFixo); }
            set { SetProperty(() => PercentualCustoFixo, value); }
        }

        public FormulaPontoEquilibrioDto FormulaPontoEquilibrio
        {
            get { return GetProperty(() => FormulaPontoEquilibrio); }
            set { SetProperty(() => FormulaPontoEquilibrio, value); }
        }

        public FormulaLucroLiquidoDto FormulaLucroLiquido
        {
            get { return GetProperty(() => FormulaLucroLiquido); }
            set { SetProperty(() => FormulaLucroLiquido, value); }
        }

        public ApoioEstrategicoVendaDto ApoioEstrategicoVenda
        {
            get { return GetProperty(() => ApoioEstrategicoVenda); }
            set { SetProperty(() => ApoioEstrategicoVenda, value); }
        }

        public Lista<DescricaoValor> Grafico
        {
            get { return GetProperty(() => Grafico); }
            set { SetProperty(() => Grafico, value); }
        }

        public Lista<DescricaoValor> GraficoPizza
        {
            get { return GetProperty(() => GraficoPizza); }
            set { SetProperty(() => GraficoPizza, value); }
        }

        public Lista<ItemDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public Lista<KeyValuePair<string, TipoPrecoCustoRelatorio>> TipoPrecoCusto
        {
            get { return GetProperty(() => TipoPrecoCusto); }
            set { SetProperty(() => TipoPrecoCusto, value); }
        }

        public string TagGrafico
        {
            get
            {
                return "TagGrafico";
            }
        }

        private void ImprimirGrafico(object obj)
        {
            DadosSistema.GetImpressaoGraficoService()
                .ImprimirGrafico(obj, TagGrafico, "Gráfico apoio estratégico");
        }

        /// <summary>
        /// The chart print option is visible only when the constructor received a non-null printer
        /// service.
        /// </summary>
        public bool ImprimirGraficoVisivel
        {
            get
            {
                return _impressoraNaoFiscalService.IsNotNull();
            }
        }

        public string TagGraficoPizza
        {
            get
            {
                return "TagGraficoPizza";
            }
        }

        private void ImprimirGraficoPizza(object obj)
        {
            DadosSistema.GetImpressaoGraficoService()
                .ImprimirGrafico(obj, TagGraficoPizza, "Gráfico apoio estratégico");
        }

        public override void ProjectedAsViewModel()
        {
            _pesquisando = false;
            ApoioEstrategicoVenda = new ApoioEstrategicoVendaDto();
            ApoioEstrategicoVenda = Dto;
            PercentualCustoFixo = Decimal.Zero;
            FormulaLucroLiquido = new FormulaLucroLiquidoDto();
            FormulaPontoEquilibrio = new FormulaPontoEquilibrioDto();
            TipoPrecoCusto = new Lista<KeyValuePair<string, TipoPrecoCustoRelatorio>>();
            // The list is filled with name/value pairs for every TipoPrecoCustoRelatorio value
            // that HelperEnum returns.
            TipoPrecoCusto
                .Adicionar(HelperEnum.ObterParDeValores<TipoPrecoCustoRelatorio>());
            // The last pair is removed, so that enum value is never offered as a choice.
            TipoPrecoCusto.Remover(TipoPrecoCusto.Itens.LastOrDefault());
            // The first entry is selected because Pesquisar reads
            // TipoPrecoCusto.ItemSelecionado.Value and needs a selection to exist.
            TipoPrecoCusto.PosicionarNoPrimeiro();
            AtualizarGrafico(ApoioEstrategicoVenda);
        }

        public void AtualizarGrafico(ApoioEstrategicoVendaDto apoio)
        {
            // Fresh Lista instances replace the old ones, so each chart property setter receives a
            // new reference and notifies the view.
            Grafico = new Lista<DescricaoValor>();

            Grafico.Adicionar(new DescricaoValor("Venda", apoio.TotalLiquido, "#008000"));
            Grafico.Adicionar(new DescricaoValor("Custo", apoio.TotalCustosTotais, "#ba1106"));
            GraficoPizza = new Lista<DescricaoValor>();

            // The pie uses LucroLiquido, costs without tax and TotalImposto as separate slices.
            GraficoPizza.Adicionar(new DescricaoValor("Lucro", apoio.LucroLiquido, "#008000"));
            GraficoPizza.Adicionar(new DescricaoValor("Custos", apoio.TotalCustosTotaisSemImposto, "#ba1106"));
            GraficoPizza.Adicionar(new DescricaoValor("Impostos", apoio.TotalImposto, "#d49d04"));
        }

        public void Pesquisar()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Carregando...");
                _pesquisando = true;
                // The DTO is cleared before the call, so if the service throws,
                // ApoioEstrategicoVenda stays empty while the charts keep their previous values.
                ApoioEstrategicoVenda = new ApoioEstrategicoVendaDto();
                // When _itemDto passes IsExactlyObject<ItemDto>, the per-item query with
                // _movimentacaoDto runs; otherwise the query uses Dto.MovimentacaoReferencia.
                // Reading .Result blocks until the reply arrives.
                var result = _itemDto.IsExactlyObject<ItemDto>()
                    ? DadosSistema.GetService().Canal(x => x
                        .ObterApoioEstrategicoVendasPorItem(_movimentacaoDto, _itemDto, TipoPrecoCusto.ItemSelecionado.Value, PercentualCustoFixo, FormulaLucroLiquido, FormulaPontoEquilibrio)).Result
                    : DadosSistema.GetService().Canal(x => x
                        .ObterApoioEstrategicoVendas(Dto.MovimentacaoReferencia, TipoPrecoCusto.ItemSelecionado.Value, PercentualCustoFixo, FormulaLucroLiquido, FormulaPontoEquilibrio)).Result;

                ApoioEstrategicoVenda = result;

                AtualizarGrafico(result);
            }
            catch (Exception ex)
            {
                // The exception is written to the console and rethrown unchanged, and the finally
                // block still runs.
                Console.WriteLine(ex);
                throw;
            }
            finally
            {
                // On success or failure, the flag is cleared and the loader hidden, so searching
                // becomes possible again.
                _pesquisando = false;
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Both title methods return an empty string.
        /// </summary>
        public string ToTituloLista()
        {
            return "";
        }

        public string ToTituloFicha()
        {
            return "";
        }

        public System.Windows.Input.ICommand ImprimirGraficoCommand { get; set; }
        public System.Windows.Input.ICommand ImprimirGraficoPizzaCommand { get; set; }
        public System.Windows.Input.ICommand PesquisarCommand { get; set; }
    }
    /// <summary>
    /// The properties have protected setters, so values are fixed by the constructor unless a
    /// subclass changes them.
    /// </summary>
    public class DescricaoValor
    {
        public string Descricao { get; protected set; }
        public decimal Valor { get; protected set; }
        public string Cor { get; protected set; }

        public DescricaoValor(string descricao, decimal valor, string cor)
        {
            Descricao = descricao;
            Valor = valor;
            Cor = cor;
        }
    }
}
