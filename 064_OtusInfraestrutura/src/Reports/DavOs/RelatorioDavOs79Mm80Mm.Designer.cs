using System;
using System.Collections.Generic;
using System.Linq;
using Otus.Infraestrutura.Interfaces;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Reports.DavOs
{
    public partial class RelatorioDavOs79Mm80Mm : RelatorioMovimentacao
    {
        private readonly MovimentacaoDto _movimentacaoDto;
        private readonly bool _imprimirItemResumidoDanfeNfce;
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        private readonly bool _rollPaper;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource;
        private DetailReportBand DetalheDaVenda;
        private DetailBand bandaItens;
        private ReportHeaderBand bandCabecalho;
        private XRLabel totalItem;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private GroupHeaderBand cabecalhoItens;
        private XRLabel xrLabel21;
        private XRLabel lblDescontoItem;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel23;
        private XRLabel xrLabel24;
        private XRLabel xrLabel22;
        private XRRichText xrRichText11;
        private XRLabel consumidor;
        private XRLabel lblTitulo;
        private XRPictureBox logotipoEmitente;
        private DetailReportBand DetalheDaVendaResumido;
        private DetailBand bandaItensResumido;
        private XRLabel xrLabel33;
        private XRLabel xrLabel35;
        private XRLabel xrLabel36;
        private XRLabel xrLabel37;
        private XRLabel xrLabel38;
        private XRLabel totalItemResumido;
        private GroupHeaderBand cabecalhoItensResumido;
        private XRLabel xrLabel4;
        private XRLabel xrLabel9;
        private XRLabel xrLabel11;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private XRLabel xrLabel34;
        private XRRichText xrRichText13;
        private XRRichText xrRichText9;
        private XRRichText xrRichText16;
        private XRRichText lblNomeFantasia;
        private XRRichText lblIE;
        private XRRichText xrRichText20;
        private XRRichText xrRichText19;
        private XRRichText xrRichText18;
        private XRLabel xrLabel12;
        private XRLabel xrLabel10;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel40;
        private XRLabel xrLabel41;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private DetailReportBand PagamentosRecebimentos;
        private DetailBand Detail2;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel8;
        private XRLabel xrLabel14;
        private XRLabel xrLabel28;
        private XRLabel xrLabel42;
        private XRLabel xrLabel30;
        private XRLabel xrLabel29;
        private XRRichText xrRichText12;
        private XRRichText lblVendedorCabecalho;
        private XRRichText xrRichText14;
        private XRLabel lblMensagemRodapeDavOs;
        private XRPanel painelEmitente;
        private XRLabel xrLabel3;
        private XRRichText xrRichText2;
        private XRRichText xrRichText3;
        private XRRichText xrRichText4;
        private XRRichText xrRichText10;
        private XRRichText xrRichText5;
        private XRLabel lblVendedor;
        private XRLabel lblVendedorResumido;
        private ReportFooterBand Canhoto;
        private XRRichText xrRichText1;
        private XRRichText xrRichText7;
        private XRRichText xrRichText6;
        private XRRichText xrRichText8;
        private XRRichText xrRichText15;
        private XRLabel lblMensagemFixaCanhoto;
        private XRLabel xrLabel112;
        private XRRichText xrRichText21;
        private XRRichText xrRichText17;
        private XRRichText xrRichText22;
        private XRRichText xrRichText23;
        private XRRichText lblDataHoraEntrega;
        private DetailReportBand objetos;
        private DetailBand Detail3;
        private XRRichText xrRichText24;
        private XRLabel xrLabel43;
        private XRRichText lblTecnicoCabecalho;
        private XRLabel lblTecnicoResumido;
        private XRLabel lblTecnico;
        private XRLabel xrLabel45;
        private XRLabel xrLabel44;
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRRichText xrRichText27;
        private XRLabel xrLabel46;
        private XRLabel xrLabel47;
        private XRLabel xrLabel48;
        private XRLabel xrLabel49;
        private XRRichText xrRichText28;
        private XRLabel xrLabel50;
        private XRLabel xrLabel51;
        private XRLabel lblMensagemRodapeCanhoto;
        private XRLabel lblMensagemRodape;
        private DetailReportBand animais;
        private DetailBand Detail4;
        private XRRichText xrRichText25;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel53;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel52;
        private XRLabel xrLabel13;
        private XRRichText xrRichText26;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel55;
        private XRLabel xrLabel54;
        private XRLabel xrLabel56;
        private XRLabel xrLabel57;
        private ReportHeaderBand ReportHeader1;
        private XRLabel lblMensagemSC;
        private XRLabel tituloFrete;
        private XRLabel totalFrete;
        private DetailReportBand FormaPagamento;
        private DetailBand Detail5;
        private XRLabel xrLabel58;

        public RelatorioDavOs79Mm80Mm(MovimentacaoDto movimentacaoDto, bool imprimirItemResumidoDanfeNfce, int margemEsquerdaImpressoraNaoFiscal, bool rollPaper)
        {
            _movimentacaoDto = movimentacaoDto;
            _imprimirItemResumidoDanfeNfce = imprimirItemResumidoDanfeNfce;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _rollPaper = rollPaper;
            InitializeComponent();
        }

        public override string Descricao => "Dav-OS não fiscal";

        public override XtraReport Processar()
        {
            var isPet = DadosSistema.IsPet;

            if (_movimentacaoDto == null)
                return null;

            if (DadosSistema.IsPafNfce)
            {
                lblMensagemSC.Text = "NÃO É DOCUMENTO FISCAL - NÃO É VÁLIDO COMO RECIBO E COMO GARANTIA DE MERCADORIA - NÃO COMPROVA PAGAMENTO";
            }

            lblMensagemRodape.Text = "Emitido por Fornecedor Sistemas Ltda®  www.fornecedor-sistemas.example";
            lblMensagemRodapeCanhoto.Text = "Emitido por Fornecedor Sistemas Ltda®  www.fornecedor-sistemas.example";

            DataSource = new List<MovimentacaoDto>
            {
                _movimentacaoDto
            };

            AplicarBindingTotalItem(totalItem, "{0:#0.00##}");
            AplicarBindingTotalItem(totalItemResumido, "{0:#0.00##}");

            animais.Visible = isPet;
            objetos.Visible = !isPet;

            ExibirLogotipo();

            // Itens
            DetalheDaVendaResumido.Visible = _imprimirItemResumidoDanfeNfce;
            DetalheDaVenda.Visible = !DetalheDaVendaResumido.Visible;

            // Mensagens rodapé e canhoto
            PreencherMensagemRodape();
            Canhoto.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirCanhotoDestacavelDavOs.Valor;

            if (Canhoto.Visible)
                PreencherMensagemCanhoto();

            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;

            Margins.Left = _margemEsquerdaImpressoraNaoFiscal;
            RollPaper = _rollPaper;

            CreateDocument();

            return this;
        }

        private void ExibirLogotipo()
        {
            logotipoEmitente.Visible = false;

            if (DadosSistema.EmpresaLogada.Imagem.IsNull() || DadosSistema.EmpresaLogada.Imagem.Length == 0)
                return;

            logotipoEmitente.Image = DadosSistema.EmpresaLogada.Imagem.Decompress().ToImage();

            if (logotipoEmitente.Image == null)
                return;

            logotipoEmitente.Visible = true;
            painelEmitente.Visible = false;
        }

        private void PreencherMensagemRodape()
        {
            if(!string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeDavOs.Valor))
                lblMensagemRodapeDavOs.Text = DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeDavOs.Valor;
        }

        private void PreencherMensagemCanhoto()
        {
            if (!string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.MensagemCanhotoDavOs.Valor))
                lblMensagemFixaCanhoto.Text = DadosSistema.ConfiguracaoDto.Saida.MensagemCanhotoDavOs.Valor;
        }

        private void lblVendedorCabecalho_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            e.Cancel = !VendedorNoCabecalho();
        }

        private bool VendedorNoCabecalho()
        {
            var vendedores = _movimentacaoDto.Itens.Where(x => x.VendedorResponsavel.IsNot<PessoaDtoNull>()).GroupBy(x => x.VendedorResponsavel.Nome).ToListEmptyWhenNull();

            if (vendedores.Count <= 1 && _movimentacaoDto.Itens.Where(x => x.ProdutoServico.Tipo != MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Servico)
                .All(x => (x.VendedorResponsavel?.Nome ?? string.Empty) == (vendedores.FirstOrDefault()?.Key ?? string.Empty)))
            {
                if (vendedores.Count > 0)
                {
                    lblVendedorCabecalho.Text = string.Format("Vendedor: {0}", vendedores.FirstOrDefault()?.Key);
                }

                return true;
            }

            return false;
        }

        private void lblVendedor_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            e.Cancel = VendedorNoCabecalho();
        }

        private void lblNomeFantasia_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            e.Cancel = string.IsNullOrEmpty(_movimentacaoDto.Pessoa.Juridica.NomeFantasia);
        }

        private void lblIE_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            e.Cancel = string.IsNullOrEmpty(_movimentacaoDto.Pessoa.Ie.Numero);
        }

        private void lblDataHoraEntrega_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            e.Cancel = _movimentacaoDto.DataHoraEntrega == DateTime.MinValue;
        }

        private void lblTecnicoCabecalho_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            e.Cancel = !TecnicoNoCabecalho();
        }

        private bool TecnicoNoCabecalho()
        {
            var tecnicos = _movimentacaoDto.Itens.Where(x => x.TecnicoResponsavel.IsNot<PessoaDtoNull>()).GroupBy(x => x.TecnicoResponsavel.Nome).ToListEmptyWhenNull();

            if (tecnicos.Count <= 1 && _movimentacaoDto.Itens.Where(x => x.ProdutoServico.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Servico)
                .All(x => (x.TecnicoResponsavel?.Nome ?? string.Empty) == (tecnicos.FirstOrDefault()?.Key ?? string.Empty)))
            {
                if (tecnicos.Count > 0)
                {
                    lblTecnicoCabecalho.Text = string.Format("Técnico: {0}", tecnicos.FirstOrDefault()?.Key);
                }

                return true;
            }

            return false;
        }

        private void lblTecnico_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            e.Cancel = TecnicoNoCabecalho();
        }

        private void lblFrete_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            e.Cancel = _movimentacaoDto.TotalFrete <= 0;
        }

        private void RelatorioDavOs79Mm80Mm_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            FormaPagamento.Visible = !DadosSistema.ConfiguracaoDto.Saida.ImprimirParcelamentoDavDavOs.Valor;
            PagamentosRecebimentos.Visible = DadosSistema.ConfiguracaoDto.Saida.ImprimirParcelamentoDavDavOs.Valor;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
