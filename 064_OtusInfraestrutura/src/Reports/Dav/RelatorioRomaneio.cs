/*
 * Prints a single movement as a romaneio. Processar sets the data source, applies the company
 * watermark and renders the report. During rendering, the report's BeforePrint handler sorts the
 * items and rearranges the columns. DataSourceRowChanged stores the current row index in
 * _itemAtual, and DetalheEstoque_BeforePrint reads it to attach a stock subreport under each item
 * row.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Reports.Dav
{
    public partial class RelatorioRomaneio : RelatorioMovimentacao
    {
        /// <summary>
        /// The movement being printed. Its Itens, Empresa.CpfCnpj and Pessoa.CpfCnpj are changed in
        /// place during BeforePrint.
        /// </summary>
        private readonly MovimentacaoDto _movimentacao;
        /// <summary>
        /// Index of the item row being printed. It is written by DetailReport_DataSourceRowChanged
        /// and read by DetalheEstoque_BeforePrint.
        /// </summary>
        private int _itemAtual;

        public RelatorioRomaneio(MovimentacaoDto movimentacao)
        {
            _movimentacao = movimentacao;
            InitializeComponent();
        }

        public override string Descricao { get { return "Romaneio"; } }
        public override bool ExibirNoModuloRelatorios { get { return false; } }

        public override XtraReport Processar()
        {
            lblMensagemRodape.Text = "Emitido por Fornecedor Exemplo®  www.fornecedor.example";
            // Wrapping the DTO in a one-element list makes the header band print once, while the
            // "Itens" detail report repeats for each item.
            DataSource = new List<MovimentacaoDto> { _movimentacao };
            ShowPrintMarginsWarning = false;

            // The watermark is applied only when the logged-in company has an image; the stored
            // bytes are decompressed before conversion.
            if (HelperObject.IsNotNull(DadosSistema.EmpresaLogada.ImagemMarcaAgua))
            {
                Watermark.Image = HelperImage.ToImage(HelperImage.Decompress(DadosSistema.EmpresaLogada.ImagemMarcaAgua));
                Watermark.ImageTransparency = DadosSistema.EmpresaLogada.TransparenciaMarcaAgua;
                Watermark.ImageViewMode = DevExpress.XtraPrinting.Drawing.ImageViewMode.Clip;
            }

            // CreateDocument fires the BeforePrint handlers, so the column and visibility changes
            // below take effect inside this call.
            CreateDocument();

            return this;
        }

        #region Eventos
        private void RelatorioPedidoVenda_BeforePrint(object sender, PrintEventArgs e)
        {
            ProcessarLocalizacao();
            ExibirLogotipo();
            FormatarCpfCnpj();
            ProcessarQuantidadeImportacaoParcial();

            // Both description labels share the same position and width, and exactly one is shown,
            // depending on the ImprimirMarca setting.
            lblToDescricao.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirMarca.Valor;
            lblToDescricaoSemMarca.Visible = !DadosSistema.ConfiguracaoDto.Saida.ImprimirMarca.Valor;
        }

        private void ProcessarLocalizacao()
        {
            // If any item has a real location, items are sorted by location and then by product
            // description, and the location column stays. Otherwise that column's 434 width goes
            // to the description labels, so 721.42 becomes about 1155.
            if(!_movimentacao.Itens.All(x => HelperObject.Is<LocalizacaoDtoNull>(x.Localizacao)))
            {
                _movimentacao.Itens = _movimentacao.Itens.OrderBy(x => x.Localizacao.Descricao).ThenBy(x => x.ProdutoServico.Descricao);
                return;
            }

            lblLocalizacao.Visible = false;
            localizacao.Visible = false;
            lblDescricao.Width += 434;
            lblToDescricao.Width += 434;
            lblToDescricaoSemMarca.Width += 434;
        }

        private void ExibirLogotipo()
        {
            if (!HelperObject.IsNull(DadosSistema.EmpresaLogada.Imagem))
            {
                logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(DadosSistema.EmpresaLogada.Imagem));
            }

            // The rich-text emitter block and the logo share the same 930×259 area. The text block
            // shows only when no logo image was set.
            dadosEmitente.Visible = HelperObject.IsNull(logotipoEmitente.Image);
            logotipoEmitente.Visible = !HelperObject.IsNull(logotipoEmitente.Image);
        }

        private void FormatarCpfCnpj()
        {
            // Both numbers are formatted in place, so the bound labels print the formatted value.
            _movimentacao.Empresa.CpfCnpj = Formatar(_movimentacao.Empresa.CpfCnpj);
            _movimentacao.Pessoa.CpfCnpj = Formatar(_movimentacao.Pessoa.CpfCnpj);
        }

        private void ProcessarQuantidadeImportacaoParcial()
        {
            // The delivered and remaining columns appear only for administrators printing a
            // Pedido.
            if(DadosSistema.IsAdministrador && _movimentacao.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Pedido)
            {
                tituloEntregue.Visible = lblEntregue.Visible = somaEntregue.Visible = tituloRestante.Visible = lblRestante.Visible = somaRestante.Visible = true;
                return;
            }

            // When the columns are hidden, the freed space is handed on. With a location column,
            // the description grows by 141 and ends near 1116.7. The location shifts right to
            // start there and widens by the unit width, ending near 1678.8. The unit column then
            // moves into the remaining slot at 1679.09, ending where Qtd. begins.
            tituloEntregue.Visible = lblEntregue.Visible = somaEntregue.Visible = tituloRestante.Visible = lblRestante.Visible = somaRestante.Visible = false;
            lblToDescricao.Width += lblEntregue.Width;
            lblToDescricaoSemMarca.Width += lblEntregue.Width;
            lblDescricao.Width += tituloEntregue.Width;
            if (localizacao.Visible)
            {
                localizacao.Width += unidade.Width;
                lblLocalizacao.Width += tituloUnidade.Width;
                localizacao.Location = new System.Drawing.Point(localizacao.Location.X + lblEntregue.Width, localizacao.Location.Y);
                lblLocalizacao.Location = new System.Drawing.Point(lblLocalizacao.Location.X + tituloEntregue.Width, lblLocalizacao.Location.Y);
            }
            else
            {
                lblToDescricao.Width += unidade.Width;
                lblToDescricaoSemMarca.Width += unidade.Width;
                lblDescricao.Width += tituloUnidade.Width;
            }
            tituloUnidade.Location = tituloRestante.Location;
            tituloUnidade.Width = tituloRestante.Width;
            unidade.Location = lblRestante.Location;
            unidade.Width = lblRestante.Width;
            // The footer count label absorbs the widths of both hidden sum labels.
            lblQtdItensCancelados.Width += somaEntregue.Width + somaRestante.Width;
        }

        private void DetalheEstoque_BeforePrint(object sender, PrintEventArgs e)
        {
            var x = (XRSubreport)sender;
            // Only non-service items are indexed here. ElementAtOrDefault returns null past the
            // end, which hides the subreport.
            var itensAtuais = _movimentacao.Itens.Where(y => !y.ProdutoServico.IsServico);
            var item = itensAtuais.ElementAtOrDefault(_itemAtual);

            // The subreport is shown only for an item that is not cancelled and has a non-empty
            // stock information list.
            if(HelperObject.IsNotNull(item) && !item.Cancelado && item.Estoque.InformacoesEstoqueRelatorioLista != null && item.Estoque.InformacoesEstoqueRelatorioLista.Any())
            {
                x.Visible = true;
                x.ReportSource = new RelatorioDinamico(item.Estoque.InformacoesEstoqueRelatorioLista, 2, 120);
                return;
            }

            x.Visible = false;
        }
        
        private void DetailReport_DataSourceRowChanged(object sender, DataSourceRowEventArgs e)
        {
            // Records the zero-based index of the row about to print, for use by the subreport's
            // BeforePrint.
            _itemAtual = e.CurrentRow;
        }
        #endregion

    }
}
