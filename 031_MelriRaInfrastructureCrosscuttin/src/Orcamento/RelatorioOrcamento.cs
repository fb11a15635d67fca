/*
 * Builds a one-record quote report from a MovimentacaoReport. The constructor stores the record
 * and builds the layout. Processar then sets the footer text, binds the record, and picks between
 * the logo and the rich-text issuer block before returning the report itself.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Report.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Report.Orcamento
{
    public partial class RelatorioOrcamento : XtraReport, IRelatorio
    {
        private readonly MovimentacaoReport  _movimentacaoReport;

        public int Id { get; set; }
        public string Descricao { get { return "Orçamento"; } }
        public IParametros Parametros { get; set; }
        public bool ExibirNoModuloRelatorios { get { return false; } }

        public RelatorioOrcamento(MovimentacaoReport movimentacaoReport)
        {
            _movimentacaoReport = movimentacaoReport;
         
            InitializeComponent();
        }

        public XtraReport Processar()
        {
            lblMensagemRodape.Text = "Emitido por ZenriZo Tecnologia Ltda®  www.zenrizo.example";
            // Wrapping the single record in a one-item list makes the report print one document
            // for it.
            DataSource = new List<MovimentacaoReport>() { _movimentacaoReport };

            ExibirLogotipo();

            return this;
        }

        private void ExibirLogotipo()
        {
            // A null or zero-length image leaves the picture box without an image.
            if (_movimentacaoReport.Emitente.Imagem.IsNotNull() && _movimentacaoReport.Emitente.Imagem.Length > 0)
            {
                logotipoEmitente.Image = _movimentacaoReport.Emitente.Imagem.Decompress().ToImage();
            }

            // The logo and the issuer text occupy the same area, so exactly one of them is shown.
            dadosEmitente.Visible = logotipoEmitente.Image.IsNull();
            logotipoEmitente.Visible = !logotipoEmitente.Image.IsNull();
        }
    }
}
