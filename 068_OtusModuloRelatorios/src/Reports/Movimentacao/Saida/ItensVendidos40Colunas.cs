/*
 * The report declares its filter inputs in the constructor and exposes them through Parametros so
 * a host can show them. ObterRelatorio then sends the chosen values to the sold-items service,
 * sorts the result and binds it as the report's data. It returns the report itself.
 * SubTituloRelatorio and ObterRelatorio both read ItemSelecionado directly, so each combo box is
 * expected to have a selection before either is used. The designer layout binds to the fields of
 * ItemMovimentadoDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    /// <summary>
    /// Relatório de itens vendidos.
    /// </summary>
    public partial class ItensVendidos40Colunas : XtraReport, IRelatorioParametros40Colunas
    {
        private readonly DataHoraViewModel _dataFinal;
        private readonly BoleanoViewModel _consolidado;
        private readonly DataHoraViewModel _dataInicial;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private readonly ComboBoxViewModel _tiposProdutosServicos;
        private bool _favorito;
        /// <summary>
        /// Filter inputs in the order the constructor adds them; the host reads this list.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        private readonly BoleanoViewModel _agruparPorValorUnitario;

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        public ItensVendidos40Colunas()
        {
            InitializeComponent();

            // _consolidado is always created, but only a matriz in a matriz/filial setup gets it
            // in Parametros. Elsewhere its dto value false is what reaches the service.
            _consolidado = new BoleanoViewModel(new BoleanoDto {Titulo = "Consolidado", Valor = false});
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
            {

                Parametros.Add(_consolidado);
            }

            // Defaults to midnight of the current day.
            _dataInicial = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora inicial" }) { DataHora = DateTime.Now.Date };
            Parametros.Add(_dataInicial);

            _dataFinal = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora final" }) { DataHora = DateTime.Now.ToFinalDia() };
            Parametros.Add(_dataFinal);

            // Each enum pair becomes an option: the key is the description and the value, cast to
            // int, is Codigo. ObterRelatorio casts Codigo back to TipoProdutoServico.
            var tiposProdutosServicos = HelperEnum.ObterParDeValores<TipoProdutoServico>();

            _tiposProdutosServicos = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Tipo",
                Opcoes = tiposProdutosServicos.Select(item => new CodigoDescricaoDto
                {
                    Codigo = (int)item.Value,
                    Descricao = item.Key
                })
            });
            Parametros.Add(_tiposProdutosServicos);

            // ObterRelatorio tests only for code 1. Any other selected code sorts by Descricao.
            var ordenacoes = new List<CodigoDescricaoDto>
                         {
                             new CodigoDescricaoDto { Codigo = 1, Descricao = "Código interno" },
                             new CodigoDescricaoDto { Codigo = 2, Descricao = "Descrição" }
                         };

            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = ordenacoes });
            Parametros.Add(_ordenacoesComboBox);

            // The dto sets no Valor here. DescricaoDetalhada explains how this choice changes the
            // grouping.
            _agruparPorValorUnitario = new BoleanoViewModel(new BoleanoDto { Titulo = "Agrupar itens vendidos com base no preço de venda" });
            Parametros.Add(_agruparPorValorUnitario);
        }

        public string TituloRelatorio => "Itens vendidos - 40 colunas";
        public string SubTituloRelatorio => $"Tipo: {_tiposProdutosServicos.ComboBox.ItemSelecionado.Descricao}. De {_dataInicial.DataHora:dd/MM/yyyy HH:mm} até {_dataFinal.DataHora:dd/MM/yyyy HH:mm}";
        public bool Retrato => true;

        public string DescricaoDetalhada =>
            "Relação de itens vendidos com filtro por tipo de item e período.\n" +
            "Quando ativada a opção \"Agrupar itens vendidos com base no preço de venda\", o sistema agrupa os itens vendidos considerando o preço de venda de cada item, quando desativado, o agrupamento é feito por produto, calculando a média dos preços de venda.";

        public bool Favorito
        {
            get => _favorito;
            set
            {
                _favorito = value;

                // An event is published on every set, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {

            // Every parameter value is read here at call time, so changes made after construction
            // take effect.
            var itens = await DadosSistema.GetService().Canal<IMovimentacaoSaidaRelatorioModuleService, Task<IEnumerable<ItemMovimentadoDto>>>(
                service => service.ObterItensVendidos(
                    _dataInicial.DataHora,
                    _dataFinal.DataHora,
                    (TipoProdutoServico) _tiposProdutosServicos.ComboBox.ItemSelecionado.Codigo,
                    _consolidado.Valor,
                    _agruparPorValorUnitario.Valor
                )
            );

            // The sorted sequence replaces bindingSource1, which the designer set as DataSource.
            // OrderBy is deferred, so sorting happens when the report enumerates the data.
            DataSource = _ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo == 1 ? itens.OrderBy(x => x.CodigoInterno.ToInt()) : itens.OrderBy(x => x.Descricao);

            // The same instance is returned, so each call rebinds this one report.
            return this;
        }
    }
}
