/*
 * Builds a landscape price-list report as a pivot grid of products by company, showing cost and
 * sale price for each company. The constructor registers two user parameters in Parametros: a
 * subgroup selection and an ordering choice. ObterRelatorio fetches rows for the selected subgroup
 * through the service channel and stamps each row with an Ordem value from Ordenar. It then binds
 * the rows to the grid, whose custom sort handler orders products by that Ordem, so the chosen
 * ordering survives the pivot's own sorting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UI.PivotGrid;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.ProdutoServico
{
    public partial class ListaPrecosProdutoServicoConsolidado : XtraReport, IRelatorioParametros
    {
        private readonly SelecaoViewModel<SubGrupoDto> _subGrupo;
        private readonly ComboBoxViewModel _ordenacao;
        private bool _favorito;

        /// <summary>
        /// Codes of the ordering combo box options. Ordenar checks only for OrdemCodigoInterno, so
        /// any other selected code falls back to description order.
        /// </summary>
        private const int OrdemDescricao = 0;
        private const int OrdemCodigoInterno = 1;

        public IList<TipoViewModelBase> Parametros { get; set; } = new List<TipoViewModelBase>();

        public ListaPrecosProdutoServicoConsolidado()
        {
            InitializeComponent();
            _subGrupo = new SelecaoViewModel<SubGrupoDto>(new SelecaoDto { Titulo = "SubGrupo" }, "ProdutoServicoSubGrupoListaView", true);
            Parametros.Add(_subGrupo);

            var opcoes = new[]
            {
                new CodigoDescricaoDto { Codigo = OrdemDescricao, Descricao = "Descrição" },
                new CodigoDescricaoDto { Codigo = OrdemCodigoInterno, Descricao = "Código interno" }
            };

            _ordenacao = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = opcoes }, string.Empty);
            Parametros.Add(_ordenacao);
        }

        public string TituloRelatorio => "Lista de preços consolidada";

        public string SubTituloRelatorio
        {
            get
            {
                if (!string.IsNullOrEmpty(_subGrupo.DescricaoReferencia))
                    return _subGrupo.DescricaoReferencia;

                return string.Empty;
            }
        }

        public bool Retrato => false;

        public string DescricaoDetalhada => "Listagem com os preços por produto de cada empresa por subgrupos. Caso o subgrupo não seja indicado, será impresso de todos os subgrupos.";

        public bool Favorito
        {
            get
            {
                return _favorito;
            }
            set
            {
                _favorito = value;
                // Besides storing the flag, the setter publishes a FavoritouRelatorioEvent
                // carrying this report and the new value.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            var lista = await DadosSistema.GetService().Canal((IProdutoServicoRelatorioModuleService x) => x.ObterListaPrecosProdutoServicoConsolidado(_subGrupo.Referencia));

            // An empty result aborts with an exception instead of producing an empty report.
            if (!lista.Any())
                throw new Exception("Nenhum produto foi encontrado!");

            grid.CustomFieldSort += GridOnCustomFieldSort;
            grid.DataSource = Ordenar(lista);
            grid.BestFit();
            return this;
        }

        private IEnumerable<ProdutoServicoPrecoEmpresaDto> Ordenar(IEnumerable<ProdutoServicoPrecoEmpresaDto> lista)
        {
            // Rows are grouped per internal code so that every company row of one product gets the
            // same Ordem, which is the group's position after sorting.
            var listaProdutos = lista.GroupBy(x => x.CodigoInterno).ToListEmptyWhenNull();
            var ordenacao = _ordenacao.ComboBox.ItemSelecionado.Codigo;

            // Codes are compared as integers: for codes "10" and "2", rows of "2" get Ordem 0 and
            // rows of "10" get Ordem 1, whereas text order would put "10" first.
            if (ordenacao == OrdemCodigoInterno)
                return listaProdutos.OrderBy(x => x.Key.ToInt()).SelectMany((item, i) => item.Select(x =>
                {
                    x.Ordem = i;
                    return x;
                })).ToList();

            // Description order takes the description from the first row of each group.
            return listaProdutos.OrderBy(x => x.FirstOrDefault().Descricao).SelectMany((item, i) => item.Select(x =>
            {
                x.Ordem = i;
                return x;
            })).ToList();
        }

        /// <summary>
        /// Runs for the internal code row field, whose SortMode is Custom in the designer. It
        /// compares the Ordem stamped on the two underlying rows, and setting Handled replaces the
        /// grid's default comparison.
        /// </summary>
        private void GridOnCustomFieldSort(object sender, PivotGridCustomFieldSortEventArgs e)
        {
            var value1 = e.GetListSourceColumnValue(e.ListSourceRowIndex1, "Ordem");
            var value2 = e.GetListSourceColumnValue(e.ListSourceRowIndex2, "Ordem");

            e.Result = Comparer.Default.Compare(value1, value2);
            e.Handled = true;
        }
    }
}
