using System.Collections.Generic;
using System.Globalization;
using DevExpress.XtraReports.UI;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.BoletoImpressao
{
    /// <summary>
    /// The slips for a receipt printer (79 to 80 mm of roll paper): one detail band per slip with
    /// the bank, the payee and payer, the due date, amount and nosso número, the typeable line and
    /// the bar code.
    /// </summary>
    public class Boleto79Mm80Mm
    {
        private readonly IList<Boleto.Boleto> _boletos;
        private readonly int _margemEsquerda;
        private readonly int _margemDireita;

        public Boleto79Mm80Mm(IList<Boleto.Boleto> boletos, int margemEsquerda, int margemDireita)
        {
            _boletos = boletos;
            _margemEsquerda = margemEsquerda;
            _margemDireita = margemDireita;
        }

        public XtraReport Processar()
        {
            var brasil = new CultureInfo("pt-BR");
            var relatorio = new XtraReport { RollPaper = true, PageWidth = 315 };
            relatorio.Margins.Left = _margemEsquerda;
            relatorio.Margins.Right = _margemDireita;

            foreach (var boleto in _boletos)
            {
                var banda = new DetailBand();
                foreach (var texto in new[]
                         {
                             boleto.Banco.ToString(),
                             "Beneficiário: " + boleto.Cedente.Nome,
                             "Pagador: " + boleto.Sacado.Nome,
                             "Vencimento: " + boleto.DataVencimento.ToString("dd/MM/yyyy"),
                             "Valor: " + boleto.ValorBoleto.ToString("N2", brasil),
                             "Nosso número: " + boleto.NossoNumeroFormatado,
                             boleto.LinhaDigitavel
                         })
                    banda.Controls.Add(new XRLabel { Text = texto });

                banda.Controls.Add(new XRBarCode { Text = boleto.CodigoBarra });
                relatorio.Bands.Add(banda);
            }

            return relatorio;
        }
    }
}
