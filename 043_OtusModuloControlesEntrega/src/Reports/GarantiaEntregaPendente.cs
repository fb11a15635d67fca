/*
 * Fills and renders the pending-delivery report for one DTO held from the constructor. Processar
 * must be called after construction: it sets footer and total text, hides brand or location
 * columns that are empty for every item while widening the product column, then binds the DTO and
 * builds the document.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Otus.Modulo.ControlesEntrega.Reports
{
    public partial class GarantiaEntregaPendente : Relatorio
    {
        private readonly ControleEntregaGarantiaEntregaPendenteDto _controleEntrega;

        public GarantiaEntregaPendente(ControleEntregaGarantiaEntregaPendenteDto controleEntrega)
        {
            _controleEntrega = controleEntrega;
            InitializeComponent();
        }

        public override string Descricao => "Garantia de entrega pendente";

        public override bool ExibirNoModuloRelatorios => false;

        public override DevExpress.XtraReports.UI.XtraReport Processar()
        {
            lblMensagemRodape.Text = "Emitido por Fornecedor Exemplo®  www.fornecedor.example";
            // Sums pending quantity times unit price over all items, e.g. 2 × 10.00 plus 1 × 5.00
            // gives 25.00; no items gives zero.
            total.Text = $"Total dos itens pendentes: {MelriRa.Infrastructure.Crosscutting.Helper.HelperDecimal.FormatarCampoValor(_controleEntrega.Itens.Sum(x => x.QuantidadePendente*x.PrecoUnitario), 2, 0, false)}";
            ProcessarMarca();
            ProcessarLocalizacao();
            // A one-element list gives the master report a single record, whose Itens feed the
            // DetailReport rows.
            DataSource = new List<ControleEntregaGarantiaEntregaPendenteDto>() { _controleEntrega };

            ShowPrintMarginsWarning = false;
            CreateDocument();
            return this;
        }

        private void ProcessarMarca()
        {
            // All is true on an empty Itens, so no items also hides the column.
            if (!_controleEntrega.Itens.All(x => string.IsNullOrEmpty(x.Marca)))
                return;

            lblMarca.Visible = false;
            marca.Visible = false;
            lblProduto.Width += 192;
            produto.Width += 192;
        }

        private void ProcessarLocalizacao()
        {
            if (!_controleEntrega.Itens.All(x => string.IsNullOrEmpty(x.Localizacao)))
                return;

            // If both columns are empty, product gains 384 in total: 130.24 + 756.56 + 384 =
            // 1270.8, exactly where the UN column starts.
            lblMarca.Location = new Point(lblLocalizacao.Location.X, lblLocalizacao.Location.Y);
            marca.Location = new Point(localizacao.Location.X, localizacao.Location.Y);
            lblLocalizacao.Visible = false;
            localizacao.Visible = false;
            lblProduto.Width += 192;
            produto.Width += 192;
        }
    }
}
