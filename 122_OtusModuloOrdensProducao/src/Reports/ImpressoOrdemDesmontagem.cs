/*
 * Prints a disassembly order as a DevExpress report. The constructor stores the order DTO. Until
 * ObterRelatorio runs, the header labels keep their placeholder text. That method fills the group
 * header with the produced product's description, quantity, stock text and unit, then makes the
 * raw-material list the data source so each item prints as one detail row. Title, subtitle and
 * orientation are exposed through IViewModelItemImprimirRelatorio. Print-time handlers reset each
 * detail row's rich-text font and, for hour units, rewrite its quantity text.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading.Tasks;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.OrdensProducao.Reports
{
    public partial class ImpressoOrdemDesmontagem : XtraReport, IViewModelItemImprimirRelatorio
    {
        private readonly OrdemDesmontagemDto _dto;

        public ImpressoOrdemDesmontagem(OrdemDesmontagemDto dto)
        {
            _dto = dto;
            InitializeComponent();
        }

        public string TituloRelatorio { get { return "Ordem de desmontagem"; } }

        public string SubTituloRelatorio { get { return string.Format("Número da ordem de produção: {0}", _dto.NumeroOrdemProducao); } }

        public bool Retrato { get { return true; } }

        public async Task<XtraReport> ObterRelatorio()
        {
            return await Task.Factory.StartNew(() =>
                                               {
                                                   lblProdutoProduzidoDescricao.Text = _dto.ProdutoProduzido.ProdutoDescricao;
                                                   lblProdutoProduzidoQuantidade.Text = HelperDecimal.FormatarCampoValor(_dto.ProdutoProduzido.EstoqueUtilizado.Quantidade, 3, 0, false);
                                                   lblProdutoProduzidoEstoque.Text = _dto.ProdutoProduzido.ToText;
                                                   lblProdutoProduzidoUnidade.Text = _dto.ProdutoProduzido.UnidadeMedida;
                                                   // Replacing the typed object source with this list
                                                   // makes the detail band's bindings
                                                   // (ProdutoDescricao, UnidadeMedida,
                                                   // EstoqueUtilizado.Quantidade, ToText) resolve
                                                   // against each raw-material item.
                                                   DataSource = _dto.MateriasPrimas;

                                                   return this;
                                               });
        }

        private void xrRichText1_BeforePrint(object sender, PrintEventArgs e)
        {
            (sender as XRRichText).Font = new Font("Segoe UI", 10);
        }

        private void lblQuantidade_BeforePrint(object sender, PrintEventArgs e)
        {
            // Only rows whose bound unit reads exactly "H" are rewritten as hours and minutes. Any
            // exception is swallowed, which leaves the bound quantity text as it was.
            if (lblUnidade.Text != "H")
                return;

            try
            {
                var horas = (int)lblQuantidade.Text.ToDecimal();
                var minutos = (int)Math.Round((lblQuantidade.Text.ToDecimal() - horas) * 100.0M) * 60;

                lblQuantidade.Text = string.Format("{0}:{1}",
                    $"{horas.ToStringLeftZero(3)}".CopiarTexto(3),
                    $"{minutos.ToStringLeftZero(2)}".CopiarTexto(2));
            }
            catch
            {
            }
        }
    }
}
