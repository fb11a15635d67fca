/*
 * Builds the portrait DANFE report for the NFeProc held by the Relatorio base, setting it up,
 * binding it and rendering it in one Processar call. Processar first sets the footer text and the
 * watermark, then calls the private helpers that show or hide bands, labels and the logo from the
 * invoice data and the base-class flags. It then binds the single NFeProc to this report and its
 * two subreports. Font fitting is hooked to binding evaluation before CreateDocument runs, so the
 * helpers must finish before the document is generated.
 */
namespace MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeRetrato
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Linq;
    using DevExpress.XtraPrinting.Drawing;
    using DevExpress.XtraReports.UI;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Y01;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Report.Models;
    using MelriRa.Infrastructure.Crosscutting.Report.Helper;
    using HelperImage = MelriRa.Infrastructure.Crosscutting.Helper.HelperImage;

    public partial class RelatorioDanfeRetrato : Relatorio
    {
        public override XtraReport Processar()
        {
            lblMensagemRodape.Text = "Emitido por Sistema Exemplo S.A.®  www.sistema-exemplo.example";
            // When tpAmb is 2 the watermark carries the homologation text; otherwise it is
            // cleared, and an image may replace it below.
            Watermark.Text = NFeProc.NFe.InfNFe.Ide.tpAmb == 2 ? "AMBIENTE DE HOMOLOGAÇÃO - SEM VALOR FISCAL" : "";
            var cpjCnpjEmitente = NFeProc.NFe.InfNFe.Emit.CNPJ.IsNullOrEmpty() ? NFeProc.NFe.InfNFe.Emit.CPF : NFeProc.NFe.InfNFe.Emit.CNPJ;
            // The image watermark is used only outside tpAmb 2, only when an image is set, and
            // only when the emitter's CNPJ (or its CPF when the CNPJ is empty) matches CpfCnpj
            // after RemoveCaracteresAlfanumerico.
            if (NFeProc.NFe.InfNFe.Ide.tpAmb != 2 && !ImagemMarcaAgua.IsNull() && cpjCnpjEmitente.RemoveCaracteresAlfanumerico().Equals(CpfCnpj))
            {
                Watermark.Image = HelperImage.Decompress(ImagemMarcaAgua).ToImage();
                Watermark.ImageTransparency = TransparenciaMarcaAgua;
                Watermark.ImageViewMode = ImageViewMode.Clip;
            }

            PosicionarBandaDoIssqn(NFeProc.NFe.InfNFe.Total.ISSQNtot != null);
            ExibirBandaDuplicatas(NFeProc.NFe.InfNFe.Cobr?.dup.Any() ?? false);
            ExibirBandaEnderecoEntrega(NFeProc.NFe.InfNFe.Entrega != null);
            ExibirBandaEnderecoRetirada(NFeProc.NFe.InfNFe.Retirada != null);
            // The carrier band shows when a carrier is given or modFrete is not 9; the volumes
            // detail also needs Vol to be present.
            ExibirBandaTransportadora(NFeProc.NFe.InfNFe.Transp.transporta != null || NFeProc.NFe.InfNFe.Transp.modFrete != 9, NFeProc.NFe.InfNFe.Transp.Vol != null);
            ExibirTotaisReformaTributaria(!SuprimirTotaisReformaTributariaDanfeNfe);
            ExibirAssinaturaTodasAsPaginas();
            EsconderCampoDataHoraSaidaEntrada(NFeProc.NFe.InfNFe.Ide.dhSaiEnt == DateTime.MinValue);
            FormatarTelefone(NFeProc.NFe.InfNFe.Dest.enderDest.fone);
            ExibirLogotipo();

            // The SEFAZ message is printed only when cMsg equals 200; any null along the protocol
            // chain yields an empty label.
            lblMensagemSefaz.Text = NFeProc?.protNFe?.infProt?.cMsg.Equals(200) ?? false ? NFeProc?.protNFe?.infProt?.xMsg ?? string.Empty : string.Empty;
            // A one-item list lets the bindings resolve against this NFeProc, and the subreports
            // reuse the same list below.
            DataSource = new List<NFeProc> { NFeProc };

            // Built fresh on every call so the item options set by the With methods take effect
            // before DefinirDescricaoItem.
            danfeProdutosEServicos.ReportSource = new RelatorioParcialDanfeRetratoDadosProdutoEServico()
                                                    .ComImprimirItemResumidoDanfeNfe(ImprimirItemResumidoDanfeNfe)
                                                    .ComCasasDecimaisQuantidade(CasasDecimaisQuantidade)
                                                    .ComImprimirCodigoBarrasItemDanfeNfe(ImprimirCodigoBarrasItemDanfeNfe)
                                                    .ComImprimirFcpItemDanfeNfe(ImprimirFcpItemDanfeNfe)
                                                    .ComImprimirStItemDanfeNfe(ImprimirStItemDanfeNfe)
                                                    .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(ImprimirUnidadeQuantidadeTributariaItemDanfeNfe)
                                                    .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(ImprimirNumeroEItemPedidoCompraItemDanfeNfe)
                                                    .DefinirDescricaoItem();
            // Must come after the new ReportSource is assigned, or the new products subreport
            // would have no data.
            danfeProdutosEServicos.ReportSource.DataSource = DataSource;
            danfeDuplicatas.ReportSource.DataSource = DataSource;

            ShowPrintMarginsWarning = false;
            // Handlers are attached before CreateDocument, because EvaluateBinding fires while the
            // document is being generated.
            AjustarTamanhoDasFontes();
            Margins = new Margins(MargemEsquerdaImpressoraNaoFiscalDanfeNfe, 50, MargemSuperiorImpressoraNaoFiscalDanfeNfe, 40);
            CreateDocument();
            // Set after CreateDocument so the generated pages are scaled to fit one page wide.
            PrintingSystem.Document.AutoFitToPagesWidth = 1;
            return this;
        }

        public void ExibirAssinaturaTodasAsPaginas()
        {
            // Exactly one header is visible: ReportHeader prints once at the start, PageHeader
            // repeats on every page.
            ReportHeader.Visible = !ExibirAssinaturaDataRecebimentoTodasPaginas;
            PageHeader.Visible = ExibirAssinaturaDataRecebimentoTodasPaginas;
        }

        private void FormatarTelefone(string fone)
        {
            if (string.IsNullOrWhiteSpace(fone))
                return;

            // Spaces are removed and the digits parsed as a number, then a mask is picked by
            // length: "1191234567X"-style 11 characters use the five-digit mask, so 11912345678
            // gives "(11) 91234-5678" and 1133334444 gives "(11) 3333-4444".
            var telefone = Convert.ToInt64(fone.Trim().Replace(" ", ""));
            xrLabelFone.Text = telefone.ToString(fone.Length == 11 ? @"(##) #####-####" : @"(##) ####-####");
        }

        private void PosicionarBandaDoIssqn(bool mostrarBandaIssqn)
        {
            panelIssqn.Visible = mostrarBandaIssqn;
        }

        private void ExibirBandaDuplicatas(bool mostrarBandaDuplicatas)
        {
            Cobrança.Visible = mostrarBandaDuplicatas;
        }

        private void ExibirBandaEnderecoEntrega(bool mostrarBandaEnderecoEntrega)
        {
            Entrega.Visible = mostrarBandaEnderecoEntrega;
        }

        private void ExibirBandaEnderecoRetirada(bool mostrarBandaEnderecoRetirada)
        {
            Retirada.Visible = mostrarBandaEnderecoRetirada;
        }

        private void ExibirBandaTransportadora(bool mostrarBandaTransportadora, bool mostrarVolumesTransportados)
        {
            Transportador.Visible = mostrarBandaTransportadora;
            // The volumes detail can never show while the carrier band is hidden.
            detailVolumesTransportados.Visible = Transportador.Visible & mostrarVolumesTransportados;
        }

        private void ExibirTotaisReformaTributaria(bool mostrarTotaisReformaTributaria)
        {
            if (mostrarTotaisReformaTributaria)
                return;

            // When the totals are suppressed, the eight labels are passed with DetailTotal to
            // HelperRelatorio.RemoverLinha.
            HelperRelatorio.RemoverLinha(DetailTotal, xrLabel151, xrLabel152, xrLabel153, xrLabel154, xrLabel155, xrLabel156, xrLabel157, xrLabel158);

            // The remaining labels take xrLabel103's top and height, so they line up with it after
            // the row is taken out.
            xrLabel128.TopF = xrLabel104.TopF = xrLabel103.TopF;
            xrLabel128.HeightF = xrLabel104.HeightF = xrLabel103.HeightF;
        }

        private void EsconderCampoDataHoraSaidaEntrada(bool esconderCampoDataEntradaSaida)
        {
            if (!esconderCampoDataEntradaSaida)
                return;

            // A transparent fore colour hides the date and time text while the labels keep their
            // place in the layout; this runs when dhSaiEnt is DateTime.MinValue.
            lblDataEntradaSaida.ForeColor = Color.Transparent;
            lblHoraEntradaSaida.ForeColor = Color.Transparent;
        }

        private void ExibirLogotipo()
        {
            var cpjCnpjEmitente = NFeProc.NFe.InfNFe.Emit.CNPJ ?? NFeProc.NFe.InfNFe.Emit.CPF;
            // The stored logo is decompressed only when it has bytes and CpfCnpj equals the
            // emitter's CNPJ, or its CPF when the CNPJ is null.
            if (Imagem.IsNotNull() && Imagem.Length > 0)
                if (CpfCnpj.Equals(cpjCnpjEmitente))
                    logotipoEmitente.Image = HelperImage.Decompress(Imagem).ToImage();

            // The emitter text block and the logo are mutually exclusive: the text shows only
            // while the logo control has no image.
            dadosEmitente.Visible = logotipoEmitente.Image.IsNull();
            logotipoEmitente.Visible = !logotipoEmitente.Image.IsNull();
        }

        private void AjustarTamanhoDasFontes()
        {
            lblRazaoSocial.EvaluateBinding += AlterarTamanhoDaFonte;
            lblEnderecoDestinatario.EvaluateBinding += AlterarTamanhoDaFonte;
            lblBairro.EvaluateBinding += AlterarTamanhoDaFonte;
            lblMunicipio.EvaluateBinding += AlterarTamanhoDaFonte;
            lblEnderecoEntrega.EvaluateBinding += AlterarTamanhoDaFonte;
            lblBairroEntrega.EvaluateBinding += AlterarTamanhoDaFonte;
            lblComplementoEntrega.EvaluateBinding += AlterarTamanhoDaFonte;
            lblMunicipioEntrega.EvaluateBinding += AlterarTamanhoDaFonte;
        }

        private void AlterarTamanhoDaFonte(object sender, BindingEventArgs e)
        {
            // Each bound label passes its evaluated text to the base-class fitter; a null value is
            // passed on as null.
            AjustarAutomaticamenteTamanhoDaFonteDoTexto((XRControl)sender, e.Value?.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal, then lets the base report
            // release its own resources.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
    }
}
