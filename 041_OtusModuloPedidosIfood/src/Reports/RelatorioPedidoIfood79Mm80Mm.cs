/*
 * Builds a printable receipt for one iFood order on a 80 mm roll layout. The constructor stores
 * the order, the left margin and the roll-paper flag. Processar then fills the header from the
 * logged-in company and the order, and shows only the sections that fit how the order is
 * fulfilled. It binds the order as the data source and renders the document.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;


namespace Otus.Modulo.PedidosIfood.Reports
{
    public partial class RelatorioPedidoIfood79Mm80Mm : XtraReport, IRelatorio
    {
        private readonly PedidoIfoodDto _pedidoIfood;
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        private readonly bool _rollPaper;

        public RelatorioPedidoIfood79Mm80Mm(PedidoIfoodDto pedidoIfood, int margemEsquerdaImpressoraNaoFiscal, bool rollPaper)
        {
            _pedidoIfood = pedidoIfood;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _rollPaper = rollPaper;
            InitializeComponent();
        }

        #region IRelatorio interface

        public int Id { get; set; }
        public string Descricao => "Pedido iFood";
        public IParametros Parametros { get; set; }
        public bool ExibirNoModuloRelatorios => false;

        public XtraReport Processar()
        {
            // Callers get null rather than a report when there is no order, so they must check for
            // it.
            if (_pedidoIfood == null)
                return null;

            lblNomeEmitente.Text = DadosSistema.EmpresaLogada.Fantasia;
            lblDocumentoEmitente.Text = DadosSistema.EmpresaLogada.CpfCnpjFormatado;
            lblTelefoneEmitente.Text = DadosSistema.EmpresaLogada.Telefone;
            lblEnderecoEmitente.Text = DadosSistema.EmpresaLogada.EnderecoToText;
            lblNome.Text = $"Cliente: {_pedidoIfood.NomeCliente}";
            lblCelular.Text = $"Telefone: {_pedidoIfood.TelefoneCliente}";
            lblEndereco.Text = $"Endereço de entrega: {_pedidoIfood.Entrega.Endereco.ToText}";
            // When the code is empty, the label keeps the rich text loaded from the designer
            // resources.
            if (!String.IsNullOrEmpty(_pedidoIfood.Entrega.CodigoValidarEntrega))
            {
                lblCodigoValidadorEntrega.Text = $"Código para validar a entrega: {_pedidoIfood.Entrega.CodigoValidarEntrega}";
            }

            informacoesAdicionais.Visible = !_pedidoIfood.InformacoesAdicionais.IsNullOrEmpty();
            agendamento.Visible = _pedidoIfood.Agendado;
            // Each section is shown only when its object is not the matching Null placeholder
            // type.
            retirada.Visible = _pedidoIfood.Retirada.IsNot<PedidoIfoodRetiradaDtoNull>();
            consumoInterno.Visible = _pedidoIfood.ConsumoInterno.IsNot<PedidoIfoodConsumoInternoDtoNull>();
            delivery.Visible = _pedidoIfood.Entrega.IsNot<PedidoIfoodDeliveryDtoNull>();

            // A one-element list gives the bound members such as Itens and
            // Pagamentos.MetodosPagamento a single root row.
            DataSource = new List<PedidoIfoodDto>{_pedidoIfood};

            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;
            // This replaces the designer's left margin of 50, in tenths of a millimetre; a value
            // of 30 means 3 mm.
            Margins.Left = _margemEsquerdaImpressoraNaoFiscal;
            RollPaper = _rollPaper;
            CreateDocument();

            return this;
        }

        #endregion

        private void consumidor_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
           // Printing is cancelled whenever the label has text, so the dashed separator prints
           // only while its text is empty.
           e.Cancel = !String.IsNullOrEmpty(consumidor.Text);
        }
    }
}
