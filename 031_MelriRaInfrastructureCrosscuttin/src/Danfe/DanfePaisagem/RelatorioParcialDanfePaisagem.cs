/*
 * Prepares a landscape DANFE report just before it prints, basing every decision on the first
 * NFeProc in the DataSource list. OnBeforePrint calls helpers that show or hide the ISSQN,
 * billing, delivery, pickup, carrier and tax-reform sections. Each hidden section adds height to
 * Detail2, and DefinirTamanhoDasLinhasDivisorias then resizes lblDadosDosProdutos to Detail2's new
 * height. These height changes add up, so each helper is meant to run once per print. The report
 * also formats the recipient phone, fills the SEFAZ and footer labels, and shows either the
 * emitter logo or the emitter text block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfePaisagem
{
    public partial class RelatorioParcialDanfePaisagem : XtraReport
    {
        private void OnBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            PosicionarBandaDoIssqn(((List<NFeProc>)DataSource).FirstOrDefault()?.NFe.InfNFe.Total.ISSQNtot != null);
            ExibirBandaDuplicatas(((List<NFeProc>)DataSource).FirstOrDefault()?.NFe.InfNFe.Ide.indPag != 2);
            ExibirBandaEnderecoEntrega(((List<NFeProc>)DataSource).FirstOrDefault()?.NFe.InfNFe.Entrega != null);
            ExibirBandaEnderecoRetirada(((List<NFeProc>)DataSource).FirstOrDefault()?.NFe.InfNFe.Retirada != null);
            // The carrier band is shown when a carrier is given or modFrete is not 9. The volumes
            // part also needs Vol to be present.
            ExibirBandaTransportadora(
                ((List<NFeProc>)DataSource).FirstOrDefault()?.NFe.InfNFe.Transp.transporta != null ||
                ((List<NFeProc>)DataSource).FirstOrDefault()?.NFe.InfNFe.Transp.modFrete != 9,
                ((List<NFeProc>)DataSource).FirstOrDefault()?.NFe.InfNFe.Transp.Vol != null);
            ExibirTotaisReformaTributaria(!SuprimirTotaisReformaTributariaDanfeNfe);
            EsconderCamposComValoresDefault();
            FormatarTelefone(((List<NFeProc>)DataSource).FirstOrDefault()?.NFe.InfNFe.Dest.enderDest.fone);
            ExibirLogotipo();

            // The SEFAZ text xMsg is shown only when cMsg equals 200. A missing protocol, or a
            // missing first item, leaves the label empty.
            lblMensagemSefaz.Text = ((List<NFeProc>)DataSource).FirstOrDefault()?.protNFe?.infProt?.cMsg.Equals(200) ?? false
                ? ((List<NFeProc>)DataSource).FirstOrDefault()?.protNFe?.infProt?.xMsg ?? string.Empty
                : string.Empty;

            lblMensagemRodape.Text = $"Emitido por Empresa Exemplo Ltda®  www.empresa-exemplo.example";
        }

        private void FormatarTelefone(string fone)
        {
            if (string.IsNullOrWhiteSpace(fone)) return;
            // Example: "11987654321" has 11 digits and becomes (11) 98765-4321. Any other length
            // uses the mask with a four-digit middle group.
            var telefone = Convert.ToInt64(fone);
            xrLabelFone.Text = telefone.ToString(fone.Length == 11 ? "(##) #####-####" : "(##) ####-####");
        }

        private void PosicionarBandaDoIssqn(bool mostrarBandaIssqn)
        {
            panelIssqn.Visible = mostrarBandaIssqn;

            // When ISSQN totals exist, the designed layout is kept. Otherwise the additional-data
            // panel moves to the top, the footer height becomes 239, and Detail2 gains 67.
            if (mostrarBandaIssqn) return;
            
            panelDadosAdicionais.Location = new Point(0, 0);
            panelPageFooter.Height = 239;
            PageFooter.Height = 239;
            Detail2.Height += 67;

            DefinirTamanhoDasLinhasDivisorias();
        }

        private void ExibirBandaDuplicatas(bool mostrarBandaDuplicatas)
        {
            Cobrança.Visible = mostrarBandaDuplicatas;
        }

        private void ExibirBandaEnderecoEntrega(bool mostrarBandaEnderecoEntrega)
        {
            Entrega.Visible = mostrarBandaEnderecoEntrega;

            // When the delivery band is hidden, Detail2 is given 143 more units of height. The
            // pickup band below does the same.
            if (!mostrarBandaEnderecoEntrega)
                Detail2.Height += 143;

            DefinirTamanhoDasLinhasDivisorias();
        }

        private void ExibirBandaEnderecoRetirada(bool mostrarBandaEnderecoRetirada)
        {
            Retirada.Visible = mostrarBandaEnderecoRetirada;

            if (!mostrarBandaEnderecoRetirada)
                Detail2.Height += 143;

            DefinirTamanhoDasLinhasDivisorias();
        }

        private void DefinirTamanhoDasLinhasDivisorias()
        {
            lblDadosDosProdutos.Size = new Size(51, Detail2.Height);
        }

        private void ExibirBandaTransportadora(bool mostrarBandaTransportadora, bool mostrarVolumesTransportados)
        {
            Transportador.Visible = mostrarBandaTransportadora;

            if (!mostrarBandaTransportadora)
                Detail2.Height += 224;

            // Volumes can only be visible when the carrier band is visible.
            detailVolumesTransportados.Visible = Transportador.Visible & mostrarVolumesTransportados;

            // This step runs even if the carrier band is already hidden. With no carrier band and
            // no volumes, Detail2 grows by 224 + 76 = 300.
            if (!mostrarVolumesTransportados)
                Detail2.Height += 76;

            DefinirTamanhoDasLinhasDivisorias();
        }

        private void ExibirTotaisReformaTributaria(bool mostrarTotaisReformaTributaria)
        {
            if (mostrarTotaisReformaTributaria)
                return;

            // The height returned by HelperRelatorio.RemoverLinha for the listed DetailTotal
            // labels is added to Detail2.
            Detail2.HeightF += HelperRelatorio.RemoverLinha(DetailTotal, xrLabel156, xrLabel157, xrLabel158, xrLabel159, xrLabel160, xrLabel161, xrLabel162, xrLabel163);

            // After the row is removed, labels 140 and 104 take the same top and height as label
            // 103.
            xrLabel140.TopF = xrLabel104.TopF = xrLabel103.TopF;
            xrLabel140.HeightF = xrLabel104.HeightF = xrLabel103.HeightF;

            DefinirTamanhoDasLinhasDivisorias();
        }

        private void EsconderCamposComValoresDefault()
        {
            // A dhSaiEnt equal to DateTime.MinValue is treated as unset. The label is made
            // transparent instead of hidden, so it still takes up its space.
            if (((List<NFeProc>)DataSource).FirstOrDefault()?.NFe.InfNFe.Ide.dhSaiEnt == DateTime.MinValue)
                lblDataEntradaSaida.ForeColor = Color.Transparent;
        }

        private void ExibirLogotipo()
        {
            // The emitter's CNPJ is used first. CPF is used only when CNPJ is null.
            var cpfCnpjEmitenteEmitente = ((List<NFeProc>)DataSource).FirstOrDefault()?.NFe.InfNFe.Emit.CNPJ ?? ((List<NFeProc>)DataSource).FirstOrDefault()?.NFe.InfNFe.Emit.CPF;

            // The logo is loaded only when Imagem has bytes and CpfCnpj matches this note's
            // emitter. The bytes are decompressed before they are turned into an image.
            if (Imagem.IsNotNull() && Imagem.Length > 0 && CpfCnpj.Equals(cpfCnpjEmitenteEmitente))
                logotipoEmitente.Image = HelperImage.ToImage(Imagem.Decompress());

            // Exactly one of the emitter text block and the logo ends up visible.
            dadosEmitente.Visible = logotipoEmitente.Image.IsNull();
            logotipoEmitente.Visible = !logotipoEmitente.Image.IsNull();
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on explicit disposal. base.Dispose always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
