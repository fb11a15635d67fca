/*
 * Builds a DevExpress report of products and the quantity they hold in each physical stock. It can
 * be limited to one physical stock and sorted by internal code or description. The constructor
 * registers a stock selector and a sort combo in Parametros. ObterRelatorio reads both, lays out
 * the nested quantity band for the filtered or unfiltered case, fetches the products through the
 * service channel, sorts them and sets them as DataSource. Each product row feeds a nested band
 * bound to QuantidadesEstoqueFisico, and that band's footer sums the Quantidade values per
 * product.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Industria
{
    public partial class ProdutosPorEstoqueFisico : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Holds the stock selector first and the sort combo second, in the order the constructor
        /// adds them.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        private readonly SelecaoViewModel<EstoqueFisicoDto> _estoqueFisicoDto;
        private readonly ComboBoxViewModel _ordenacoesComboBox;

        public ProdutosPorEstoqueFisico()
        {
            InitializeComponent();

            _estoqueFisicoDto = new SelecaoViewModel<EstoqueFisicoDto>(new SelecaoDto() { Titulo = "Estoque físico" }, "EstoqueFisicoListaView", true);

            Parametros.Add(_estoqueFisicoDto);

            // ObterRelatorio sorts by internal code only for code 1; any other selected code sorts
            // by description.
            var ordenacoes = new List<CodigoDescricaoDto>()
            {
                new CodigoDescricaoDto() {Codigo = 1, Descricao = "Código interno"},
                new CodigoDescricaoDto() {Codigo = 2, Descricao = "Descrição"},
            };

            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto() { Titulo = "Ordenação", Opcoes = ordenacoes }, "");

            Parametros.Add(_ordenacoesComboBox);
        }


        public bool Retrato
        {
            get { return true; }
        }

        public string TituloRelatorio
        {
            get { return "Produtos por estoque físico"; }
        }

        public string SubTituloRelatorio
        {
            get
            {
                // An empty or null Referencia means no stock was picked, so the subtitle covers
                // all stocks.
                if (!string.IsNullOrEmpty(_estoqueFisicoDto.Referencia))
                    return string.Format("Estoque físico: {0}", _estoqueFisicoDto.DescricaoReferencia);

                return "Todos os estoques físicos da empresa";
            }
        }

        public string DescricaoDetalhada
        {
            get
            {
                return "Listagem com produtos e quantidades disponíveis por estoque físico. Se o estoque físico não for informado, o relatório irá ignorar este filtro.";
            }
        }

        private bool _favorito;

        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // Publishes on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }
        public async Task<XtraReport> ObterRelatorio()
        {
            // With a stock chosen, each quantity row shows only Informacao and a separator line,
            // and no stock name or footer total. Filtered: Informacao sits at y 0 and the line at
            // 58, so the band height is 58 + 5 = 63. Unfiltered: Informacao sits below the stock
            // name at y 58, so the band height is 58 + 58 = 116.
            var ocultarInformacaoRodape = !string.IsNullOrEmpty(_estoqueFisicoDto.Referencia);
            GroupFooterQuantidade.Visible = !ocultarInformacaoRodape;
            linhaInformacao.Visible = !GroupFooterQuantidade.Visible;
            EstoqueFisico.Visible = !ocultarInformacaoRodape;

            if (ocultarInformacaoRodape)
            {
                Informacao.Location = new Point(50, 0);
                Informacao.Size = new Size(1590, 58);

                linhaInformacao.Location = new Point(0, 58);
                DetailQuantidade.Height = Informacao.Size.Height + linhaInformacao.Size.Height;
            }
            else
            {
                Informacao.Location = new Point(50, 58);
                Informacao.Size = new Size(1650, 58);

                linhaInformacao.Location = new Point(0, 116);
                DetailQuantidade.Height = Informacao.Size.Height + EstoqueFisico.Size.Height;
            }

            // Referencia is passed as it is, so an empty selection asks for every stock.
            var lista = await DadosSistema.GetService().Canal<IEstoqueFisicoRelatorioModuleService, Task<IEnumerable<ProdutoEstoqueFisicoDto>>>(service => service.ObterProdutosPorEstoqueFisicoAsync(_estoqueFisicoDto.Referencia));

            IEnumerable<ProdutoEstoqueFisicoDto> produtos = lista;

            // The internal code goes through HelperString.ToInt, so "9" sorts before "10", unlike
            // plain string order.
            if (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo == 1)
                produtos = produtos.OrderBy(x => HelperString.ToInt(x.CodigoInterno));
            else
                produtos = produtos.OrderBy(x => x.Descricao);


            // This replaces the designer's bindingSource1. The deferred OrderBy runs when the
            // report enumerates the data.
            DataSource = produtos;

            return this;
        }

        /// <summary>
        /// Sets Segoe UI 10 on the rich text control each time it prints.
        /// </summary>
        private void informacao_BeforePrint(object sender, PrintEventArgs e)
        {
            var control = (sender as XRRichText);
            control.Font = new Font("Segoe UI", 10);
        }
    }
}
