/*
 * Drives an annual inventory screen. It gathers the search filters: base year, valuation option,
 * zero or negative stock flag and active-only flag. After the user confirms, it packs them into a
 * GeradorArquivoInventarioDto and hands that to an injected callback rather than querying itself.
 * Rows loaded through SetarResultado fill Lista. Loading builds an aggregate monthly chart summed
 * over every row, and each selection change rebuilds a per-row monthly chart. Two Visibility
 * properties, toggled by commands, pick which chart is shown, and that choice also decides the
 * grid tag and whether print or export is allowed. ProjectedAsViewModel must run before a search,
 * because it creates the option list the search reads.
 */
namespace Otus.Modulo.DemonstrativoResultado.ViewModels.InventarioDetalhesViewModel
{
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
    using MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Otus.Infraestrutura.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Specialises the base detail view model for InventarioAnualItemDto rows, each carrying twelve
    /// monthly inventory entries with Quantidade, Preco and Total.
    /// </summary>
    public class InventarioAnualDetalheViewModel : InventarioBaseDetalheViewModel<InventarioAnualItemDto>
    {
        /// <summary>
        /// Callback that performs the actual search; this class only builds its argument and never
        /// sees what the callback does with it.
        /// </summary>
        private readonly Action<GeradorArquivoInventarioDto> _pesquisarInventario;

        /// <summary>
        /// The printing service goes to the base class; the search callback is kept for
        /// ExecutarPesquisa.
        /// </summary>
        public InventarioAnualDetalheViewModel(Action<GeradorArquivoInventarioDto> pesquisarInventario, IImpressaoRelatorioService impressaoRelatorioService)
            : base(impressaoRelatorioService)
        {
            _pesquisarInventario = pesquisarInventario;
            // The screen starts on the per-item view: general chart hidden and item chart shown,
            // matching the state MostrarGraficoItem produces.
            GraficoGeralVisivel = Visibility.Collapsed;
            GraficoItemVisivel = Visibility.Visible;
            // Both commands are created once here and exposed through the settable ICommand
            // properties at the end of the class for binding.
            MostrarGraficoItemCommand = new DelegateCommand(MostrarGraficoItem);
            MostrarGraficoGeralCommand = new DelegateCommand(MostrarGraficoGeral);
        }

        /// <summary>
        /// Switches to the aggregate view. The two visibilities are always set as a pair, so
        /// exactly one of them is Visible after either command runs.
        /// </summary>
        private void MostrarGraficoGeral()
        {
            // Making the general chart visible also flips TagProperty to the general grid name and
            // makes PodeImprimirExportar return false.
            GraficoGeralVisivel = Visibility.Visible;
            GraficoItemVisivel = Visibility.Collapsed;
        }

        /// <summary>
        /// Switches back to the per-item view, the state the constructor also sets up.
        /// </summary>
        private void MostrarGraficoItem()
        {
            GraficoItemVisivel = Visibility.Visible;
            GraficoGeralVisivel = Visibility.Collapsed;
        }

        /// <summary>
        /// Base year for the search, sent as Data in the DTO. ProjectedAsViewModel initialises it
        /// to the current moment. Only its year is shown in the report subtitle.
        /// </summary>
        public DateTime AnoBase
        {
            get
            {
                return GetProperty(() => AnoBase);
            }
            set
            {
                SetProperty(() => AnoBase, value);
            }
        }

        /// <summary>
        /// Pairs of display text and ValorEscriturarInventario values built from the enum by
        /// ProjectedAsViewModel. The search reads the Value of whichever pair is currently
        /// selected.
        /// </summary>
        public Lista<KeyValuePair<string, ValorEscriturarInventario>> ValoresEscriturarInventario
        {
            get
            {
                return GetProperty(() => ValoresEscriturarInventario);
            }
            set
            {
                SetProperty(() => ValoresEscriturarInventario, value);
            }
        }

        /// <summary>
        /// Copied unchanged into the search DTO. ProjectedAsViewModel does not set it, so it keeps
        /// whatever value it already has unless the user changes it.
        /// </summary>
        public bool GerarEstoqueZeradoOuNegativo
        {
            get
            {
                return GetProperty(() => GerarEstoqueZeradoOuNegativo);
            }
            set
            {
                SetProperty(() => GerarEstoqueZeradoOuNegativo, value);
            }
        }

        /// <summary>
        /// Copied into the search DTO. ProjectedAsViewModel defaults it to true.
        /// </summary>
        public bool MostrarSomenteProdutosAtivos
        {
            get
            {
                return GetProperty(() => MostrarSomenteProdutosAtivos);
            }
            set
            {
                SetProperty(() => MostrarSomenteProdutosAtivos, value);
            }
        }

        /// <summary>
        /// Also acts as the view-mode switch read by PodeImprimirExportar and TagProperty, not just
        /// a layout flag.
        /// </summary>
        public Visibility GraficoItemVisivel
        {
            get
            {
                return GetProperty(() => GraficoItemVisivel);
            }
            set
            {
                SetProperty(() => GraficoItemVisivel, value);
            }
        }

        /// <summary>
        /// Always set opposite to GraficoItemVisivel by the two chart commands.
        /// </summary>
        public Visibility GraficoGeralVisivel
        {
            get
            {
                return GetProperty(() => GraficoGeralVisivel);
            }
            set
            {
                SetProperty(() => GraficoGeralVisivel, value);
            }
        }

        /// <summary>
        /// Both conditions must hold. Lista must exist with Numero above zero, and the per-item
        /// view must be active. If Lista is null, the lifted comparison of a null int? with 0 is
        /// false, so nothing can be printed before a list exists. With the general chart shown, the
        /// result is false even when rows are loaded.
        /// </summary>
        public override bool PodeImprimirExportar(object arg)
        {
            return Lista?.Numero > 0 && GraficoItemVisivel == Visibility.Visible;
        }

        public override string TituloRelatorio
        {
            get
            {
                return "Inventário anual";
            }
        }

        /// <summary>
        /// Uses the "yyyy" custom format, so only the four-digit year of AnoBase appears. Any two
        /// AnoBase values within the same year give the same subtitle.
        /// </summary>
        public override string SubTituloRelatorio
        {
            get
            {
                return $"Ano base: { AnoBase:yyyy}";
            }
        }

        /// <summary>
        /// Chooses the grid identifier from the current view. It returns
        /// "InventarioAnualGridControl" only while the item chart is Visible. Any other state,
        /// including Hidden, yields "InventarioAnualGeralGridControl".
        /// </summary>
        public override string TagProperty
        {
            get
            {
                return GraficoItemVisivel != Visibility.Visible ? "InventarioAnualGeralGridControl" : "InventarioAnualGridControl";
            }
        }

        public override string NomeArquivoLayoutPadrao
        {
            get
            {
                return "InventarioAnual.xml";
            }
        }

        /// <summary>
        /// Asks for confirmation first, because the search is announced as potentially taking
        /// minutes. Only an explicit Yes proceeds; any other dialog result returns without calling
        /// the callback.
        /// </summary>
        public override void ExecutarPesquisa()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Esse processo pode demorar vários minutos. Continuar?", false) != MessageBoxResult.Yes)
            {
                return;
            }

            // Precondition: ValoresEscriturarInventario must have been created and have a selected
            // item, which ProjectedAsViewModel arranges by positioning it on MarkupPraticado.
            // ItemSelecionado is a KeyValuePair, so taking Value reads the enum part of the
            // selected pair.
            GeradorArquivoInventarioDto dto = new GeradorArquivoInventarioDto
            {
                Data = AnoBase,
                GerarEstoqueZeradoOuNegativo = GerarEstoqueZeradoOuNegativo,
                ValorEscriturar = ValoresEscriturarInventario.ItemSelecionado.Value,
                MostrarSomenteProdutosAtivos = MostrarSomenteProdutosAtivos
            };

            // The callback gets a fresh DTO on every search. This method does not touch Lista, so
            // rows only change when SetarResultado is called.
            _pesquisarInventario(dto);
        }

        /// <summary>
        /// Loads search results. It replaces Lista with a new instance, subscribes the selection
        /// handler, positions on the first row and then computes the aggregate chart. The
        /// subscription comes before PosicionarNoPrimeiro so that, if positioning raises the
        /// selection event, GraficoItem is built for the first row straight away.
        /// ProcessarGraficoGeral runs last so it sums the rows that were just added.
        /// </summary>
        public void SetarResultado(IEnumerable<InventarioAnualItemDto> resultado)
        {
            // A new list replaces the old one instead of clearing it, so the handler attached here
            // belongs to this instance only. Dispose removes it from whatever Lista holds at that
            // time.
            Lista = new Lista<InventarioAnualItemDto>();
            Lista.Adicionar(resultado);
            Lista.AlterouItemSelecionadoEvent += GraficoOnAlterouItemSelecionadoEvent;
            Lista.PosicionarNoPrimeiro();
            ProcessarGraficoGeral();
        }

        /// <summary>
        /// Per-row chart data, rebuilt on every selection change by
        /// GraficoOnAlterouItemSelecionadoEvent.
        /// </summary>
        public GraficoItem GraficoItem
        {
            get
            {
                return GetProperty(() => GraficoItem);
            }
            set
            {
                SetProperty(() => GraficoItem, value);
            }
        }

        /// <summary>
        /// Aggregate chart data, rebuilt only when results are loaded through SetarResultado.
        /// </summary>
        public GraficoItem GraficoGeral
        {
            get
            {
                return GetProperty(() => GraficoGeral);
            }
            set
            {
                SetProperty(() => GraficoGeral, value);
            }
        }

        /// <summary>
        /// Turns the selected row into three chart series: Quantidades, Precos and Totais. Each
        /// series has twelve points in month order, and each point copies the matching monthly
        /// field of the row unchanged. A row whose January entry has Quantidade 4, Preco 2.5 and
        /// Total 10 gives January points of 4, 2.5 and 10 in the three series.
        /// </summary>
        private void GraficoOnAlterouItemSelecionadoEvent(object sender, InventarioAnualItemDto inventarioAnualItemDto)
        {
            // A null selection leaves the previous GraficoItem in place instead of clearing the
            // chart.
            if (HelperObject.IsNull(inventarioAnualItemDto))
            {
                return;
            }

            // Assigning a new GraficoItem object, rather than editing the old one, goes through
            // SetProperty so bindings see the change.
            GraficoItem = new GraficoItem
            {
                Quantidades = new List<GraficoItemMes>
                {
                    new GraficoItemMes
                    {
                        // Quantity series: one point per month, labelled with the month name and
                        // valued from that month's Quantidade.
                        Mes = "Janeiro",
                        Valor = inventarioAnualItemDto.InventarioJaneiro.Quantidade
                    },
                    new GraficoItemMes
                    {
                        Mes = "Feveriro",
                        Valor = inventarioAnualItemDto.InventarioFevereiro.Quantidade
                    },
                    new GraficoItemMes
                    {
                        Mes = "Março",
                        Valor = inventarioAnualItemDto.InventarioMarco.Quantidade
                    },
                    new GraficoItemMes
                    {
                        Mes = "Abril",
                        Valor = inventarioAnualItemDto.InventarioAbril.Quantidade
                    },
                    new GraficoItemMes
                    {
                        Mes = "Maio",
                        Valor = inventarioAnualItemDto.InventarioMaio.Quantidade
                    },
                    new GraficoItemMes
                    {
                        Mes = "Junho",
                        Valor = inventarioAnualItemDto.InventarioJunho.Quantidade
                    },
                    new GraficoItemMes
                    {
                        Mes = "Julho",
                        Valor = inventarioAnualItemDto.InventarioJulho.Quantidade
                    },
                    new GraficoItemMes
                    {
                        Mes = "Agosto",
                        Valor = inventarioAnualItemDto.InventarioAgosto.Quantidade
                    },
                    new GraficoItemMes
                    {
                        Mes = "Setembro",
                        Valor = inventarioAnualItemDto.InventarioSetembro.Quantidade
                    },
                    new GraficoItemMes
                    {
                        Mes = "Outubro",
                        Valor = inventarioAnualItemDto.InventarioOutubro.Quantidade
                    },
                    new GraficoItemMes
                    {
                        Mes = "Novembro",
                        Valor = inventarioAnualItemDto.InventarioNovembro.Quantidade
                    },
                    new GraficoItemMes
                    {
                        Mes = "Dezembro",
                        Valor = inventarioAnualItemDto.InventarioDezembro.Quantidade
                    }
                },
                Precos = new List<GraficoItemMes>
                {
                    new GraficoItemMes
                    {
                        // Price series, built the same way from each month's Preco.
                        Mes = "Janeiro",
                        Valor = inventarioAnualItemDto.InventarioJaneiro.Preco
                    },
                    new GraficoItemMes
                    {
                        Mes = "Feveriro",
                        Valor = inventarioAnualItemDto.InventarioFevereiro.Preco
                    },
                    new GraficoItemMes
                    {
                        Mes = "Março",
                        Valor = inventarioAnualItemDto.InventarioMarco.Preco
                    },
                    new GraficoItemMes
                    {
                        Mes = "Abril",
                        Valor = inventarioAnualItemDto.InventarioAbril.Preco
                    },
                    new GraficoItemMes
                    {
                        Mes = "Maio",
                        Valor = inventarioAnualItemDto.InventarioMaio.Preco
                    },
                    new GraficoItemMes
                    {
                        Mes = "Junho",
                        Valor = inventarioAnualItemDto.InventarioJunho.Preco
                    },
                    new GraficoItemMes
                    {
                        Mes = "Julho",
                        Valor = inventarioAnualItemDto.InventarioJulho.Preco
                    },
                    new GraficoItemMes
                    {
                        Mes = "Agosto",
                        Valor = inventarioAnualItemDto.InventarioAgosto.Preco
                    },
                    new GraficoItemMes
                    {
                        Mes = "Setembro",
                        Valor = inventarioAnualItemDto.InventarioSetembro.Preco
                    },
                    new GraficoItemMes
                    {
                        Mes = "Outubro",
                        Valor = inventarioAnualItemDto.InventarioOutubro.Preco
                    },
                    new GraficoItemMes
                    {
                        Mes = "Novembro",
                        Valor = inventarioAnualItemDto.InventarioNovembro.Preco
                    },
                    new GraficoItemMes
                    {
                        Mes = "Dezembro",
                        Valor = inventarioAnualItemDto.InventarioDezembro.Preco
                    }
                },
                Totais = new List<GraficoItemMes>
                {
                    new GraficoItemMes
                    {
                        // Total series, built the same way from each month's Total.
                        Mes = "Janeiro",
                        Valor = inventarioAnualItemDto.InventarioJaneiro.Total
                    },
                    new GraficoItemMes
                    {
                        Mes = "Feveriro",
                        Valor = inventarioAnualItemDto.InventarioFevereiro.Total
                    },
                    new GraficoItemMes
                    {
                        Mes = "Março",
                        Valor = inventarioAnualItemDto.InventarioMarco.Total
                    },
                    new GraficoItemMes
                    {
                        Mes = "Abril",
                        Valor = inventarioAnualItemDto.InventarioAbril.Total
                    },
                    new GraficoItemMes
                    {
                        Mes = "Maio",
                        Valor = inventarioAnualItemDto.InventarioMaio.Total
                    },
                    new GraficoItemMes
                    {
                        Mes = "Junho",
                        Valor = inventarioAnualItemDto.InventarioJunho.Total
                    },
                    new GraficoItemMes
                    {
                        Mes = "Julho",
                        Valor = inventarioAnualItemDto.InventarioJulho.Total
                    },
                    new GraficoItemMes
                    {
                        Mes = "Agosto",
                        Valor = inventarioAnualItemDto.InventarioAgosto.Total
                    },
                    new GraficoItemMes
                    {
                        Mes = "Setembro",
                        Valor = inventarioAnualItemDto.InventarioSetembro.Total
                    },
                    new GraficoItemMes
                    {
                        Mes = "Outubro",
                        Valor = inventarioAnualItemDto.InventarioOutubro.Total
                    },
                    new GraficoItemMes
                    {
                        Mes = "Novembro",
                        Valor = inventarioAnualItemDto.InventarioNovembro.Total
                    },
                    new GraficoItemMes
                    {
                        Mes = "Dezembro",
                        Valor = inventarioAnualItemDto.InventarioDezembro.Total
                    }
                }
            };
        }

        /// <summary>
        /// Builds the aggregate chart. For every month and every series, the value is the sum of
        /// that field across all rows of Lista.Itens. With two rows whose January Quantidade values
        /// are 3 and 5, the January quantity point is 8. The same plain summing applies to Preco
        /// and Total.
        /// </summary>
        private void ProcessarGraficoGeral()
        {
            // With no rows the method returns early and GraficoGeral keeps its previous value, so
            // an empty result does not reset the aggregate chart.
            if (!Lista.Itens.Any())
            {
                return;
            }

            GraficoGeral = new GraficoItem
            {
                Quantidades = new List<GraficoItemMes>
                {
                    new GraficoItemMes
                    {
                        // Each Sum walks the whole Itens sequence again, so building this chart
                        // traverses the rows thirty-six times, once per month and series.
                        Mes = "Janeiro",
                        Valor = Lista.Itens.Sum(x => x.InventarioJaneiro.Quantidade)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Feveriro",
                        Valor = Lista.Itens.Sum(x => x.InventarioFevereiro.Quantidade)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Março",
                        Valor = Lista.Itens.Sum(x => x.InventarioMarco.Quantidade)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Abril",
                        Valor = Lista.Itens.Sum(x => x.InventarioAbril.Quantidade)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Maio",
                        Valor = Lista.Itens.Sum(x => x.InventarioMaio.Quantidade)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Junho",
                        Valor = Lista.Itens.Sum(x => x.InventarioJunho.Quantidade)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Julho",
                        Valor = Lista.Itens.Sum(x => x.InventarioJulho.Quantidade)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Agosto",
                        Valor = Lista.Itens.Sum(x => x.InventarioAgosto.Quantidade)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Setembro",
                        Valor = Lista.Itens.Sum(x => x
                            .InventarioSetembro.Quantidade)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Outubro",
                        Valor = Lista.Itens.Sum(x => x.InventarioOutubro.Quantidade)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Novembro",
                        Valor = Lista.Itens.Sum(x => x.InventarioNovembro.Quantidade)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Dezembro",
                        Valor = Lista.Itens.Sum(x => x.InventarioDezembro.Quantidade)
                    }
                },
                Precos = new List<GraficoItemMes>
                {
                    new GraficoItemMes
                    {
                        // Price series of the aggregate chart: each month's Preco values added
                        // across all rows.
                        Mes = "Janeiro",
                        Valor = Lista.Itens.Sum(x => x.InventarioJaneiro.Preco)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Feveriro",
                        Valor = Lista.Itens.Sum(x => x.InventarioFevereiro.Preco)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Março",
                        Valor = Lista.Itens.Sum(x => x.InventarioMarco.Preco)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Abril",
                        Valor = Lista.Itens.Sum(x => x.InventarioAbril.Preco)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Maio",
                        Valor = Lista.Itens.Sum(x => x.InventarioMaio.Preco)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Junho",
                        Valor = Lista.Itens.Sum(x => x.InventarioJunho.Preco)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Julho",
                        Valor = Lista.Itens.Sum(x => x.InventarioJulho.Preco)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Agosto",
                        Valor = Lista.Itens.Sum(x => x.InventarioAgosto.Preco)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Setembro",
                        Valor = Lista.Itens.Sum(x => x
                            .InventarioSetembro.Preco)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Outubro",
                        Valor = Lista.Itens.Sum(x => x.InventarioOutubro.Preco)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Novembro",
                        Valor = Lista.Itens.Sum(x => x.InventarioNovembro.Preco)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Dezembro",
                        Valor = Lista.Itens.Sum(x => x.InventarioDezembro.Preco)
                    }
                },
                Totais = new List<GraficoItemMes>
                {
                    new GraficoItemMes
                    {
                        // Total series of the aggregate chart: each month's Total values added
                        // across all rows.
                        Mes = "Janeiro",
                        Valor = Lista.Itens.Sum(x => x.InventarioJaneiro.Total)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Feveriro",
                        Valor = Lista.Itens.Sum(x => x.InventarioFevereiro.Total)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Março",
                        Valor = Lista.Itens.Sum(x => x.InventarioMarco.Total)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Abril",
                        Valor = Lista.Itens.Sum(x => x.InventarioAbril.Total)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Maio",
                        Valor = Lista.Itens.Sum(x => x.InventarioMaio.Total)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Junho",
                        Valor = Lista.Itens.Sum(x => x.InventarioJunho.Total)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Julho",
                        Valor = Lista.Itens.Sum(x => x.InventarioJulho.Total)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Agosto",
                        Valor = Lista.Itens.Sum(x => x.InventarioAgosto.Total)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Setembro",
                        Valor = Lista.Itens.Sum(x => x.InventarioSetembro.Total)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Outubro",
                        Valor = Lista.Itens.Sum(x => x.InventarioOutubro.Total)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Novembro",
                        Valor = Lista.Itens.Sum(x => x.InventarioNovembro.Total)
                    },
                    new GraficoItemMes
                    {
                        Mes = "Dezembro",
                        Valor = Lista.Itens.Sum(x => x.InventarioDezembro.Total)
                    }
                }
            };
        }

        /// <summary>
        /// Detaches the selection handler from the current Lista before the base class disposes, so
        /// that list no longer calls back into this view model.
        /// </summary>
        public override void Dispose()
        {
            Lista.AlterouItemSelecionadoEvent -= GraficoOnAlterouItemSelecionadoEvent;
            base.Dispose();
        }

        #region IProjectedAsViewModel

        /// <summary>
        /// Resets the screen to its initial state after the base class has done its own setup. It
        /// creates an empty Lista, sets AnoBase to now, builds the valuation options and turns the
        /// active-only flag on.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            // The empty list set here has no selection handler attached. The handler is only
            // subscribed when SetarResultado creates a list.
            Lista = new Lista<InventarioAnualItemDto>();
            AnoBase = DateTime.Now;
            ValoresEscriturarInventario = new Lista<KeyValuePair<string, ValorEscriturarInventario>>();
            // Fills the options with the enum's display pairs from HelperEnum before positioning;
            // otherwise Posicionar would have nothing to match.
            ValoresEscriturarInventario.Adicionar(HelperEnum.ObterParDeValores<ValorEscriturarInventario>());
            // Preselects MarkupPraticado, so ExecutarPesquisa has a selected item even if the user
            // never touches the option list.
            ValoresEscriturarInventario.Posicionar(a => a.Value == ValorEscriturarInventario.MarkupPraticado);
            MostrarSomenteProdutosAtivos = true;
        }

        #endregion

        /// <summary>
        /// Bound to the view to switch to the per-item chart; assigned in the constructor.
        /// </summary>
        public ICommand MostrarGraficoItemCommand { get; set; }
        /// <summary>
        /// Bound to the view to switch to the aggregate chart; assigned in the constructor.
        /// </summary>
        public ICommand MostrarGraficoGeralCommand { get; set; }
    }
}
