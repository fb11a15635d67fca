using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.PedidosIfood.Reports
{
    public partial class RelatorioPedidoIfood56Mm57Mm58Mm : XtraReport, IRelatorio
    {
        private readonly PedidoIfoodDto _pedidoIfood;
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        private readonly bool _rollPaper;

        public RelatorioPedidoIfood56Mm57Mm58Mm(PedidoIfoodDto pedidoIfood, int margemEsquerdaImpressoraNaoFiscal, bool rollPaper)
        {
            _pedidoIfood = pedidoIfood;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _rollPaper = rollPaper;
            InitializeComponent();
        }
        public int Id { get; set; }
        public string Descricao => "Pedido iFood";
        public IParametros Parametros { get; set; }
        public bool ExibirNoModuloRelatorios => false;

        public XtraReport Processar()
        {
            // Returns null instead of a report when there is no order, so callers must check the
            // result.
            if (null == _pedidoIfood)
                return null;

            lblNomeEmitente.Text = DadosSistema.EmpresaLogada.Fantasia;
            lblDocumentoEmitente.Text = DadosSistema.EmpresaLogada.CpfCnpjFormatado;
            lblTelefoneEmitente.Text = DadosSistema.EmpresaLogada.Telefone;
            lblEnderecoEmitente.Text = DadosSistema.EmpresaLogada.EnderecoToText;

            //Identificação do cliente no pedido
            lblNome.Text = $"Cliente: {_pedidoIfood.NomeCliente}";

            lblCelular.Text = $"Telefone: {_pedidoIfood.TelefoneCliente}";

            // Endereço de entrega
            lblEndereco.Text = $"Endereço de entrega: {_pedidoIfood.Entrega.Endereco.ToText}";

            // Exibe somente quando não vazio
            if (!string.IsNullOrEmpty(_pedidoIfood.Entrega.CodigoValidarEntrega))
            {
                lblCodigoValidadorEntrega.Text = $"Código para validar a entrega: {_pedidoIfood.Entrega.CodigoValidarEntrega}";
            }

            // Exibe ou oculta informações da ordem do pedido, agendamento, retirada e consumo interno
            agendamento.Visible = _pedidoIfood.Agendado; // SubBand: agendamento
            // Each sub-band shows only when its section is not the matching Null object, so an
            // order can show several sections at once; agendamento depends only on the Agendado
            // flag.
            retirada.Visible = HelperObject.IsNot<PedidoIfoodRetiradaDtoNull>(_pedidoIfood.Retirada); // SubBand: retirada
            consumoInterno.Visible = HelperObject.IsNot<PedidoIfoodConsumoInternoDtoNull>(_pedidoIfood.ConsumoInterno); // SubBand: consumoInterno
            delivery.Visible = HelperObject.IsNot<PedidoIfoodDeliveryDtoNull>(_pedidoIfood.Entrega); //SubBand: delivery

            // The report and its detail bands read from this one-element list; members such as
            // "Itens" and "Pagamentos.MetodosPagamento" are resolved against this single order.
            DataSource = new List<PedidoIfoodDto> { _pedidoIfood };
            ShowPrintMarginsWarning = false; // desabilita a mensagem com a aviso de margens, caso a margem ultrapasse aos limites da impressora que venha causar o corte da impressão
            ShowPrintStatusDialog = false; // desabilita mensagem "Gerando relatório e "Salvando arquivo""
            // Overrides the designer's left margin of 35 (tenths of a millimetre, since ReportUnit
            // is TenthsOfAMillimeter), so 35 means 3.5 mm.
            Margins.Left = _margemEsquerdaImpressoraNaoFiscal; // define margem esquerda, por gambiarra... utilizado para ajustar alguma marges que não conseguirei ou não vale o tempo já que roll paper so se aplica para os tamanhos 58mm e 57mm e a impressora de 80mm é A4
            RollPaper = _rollPaper; // Ativa impressora térmica com bobina, pode ajsutar papel para tamanho de bobina especifica
            // Must run after all labels, visibility and page settings are set, because the
            // document is built from their state at this point.
            CreateDocument();
            return this;
        }
        private void consumidor_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Suppresses the label whenever it has text, so it only prints while empty and shows
            // just its dashed top border.
            e.Cancel = !string.IsNullOrEmpty(consumidor.Text);
        }
    }
}
