/*
 * Binds the delivery-address report to Parametros.Objeto and renders it. Processar reads
 * Parametros, so it must be set before the call. If a MapaEndereco parameter exists, its value
 * replaces the designer's map picture with an image URL.
 */
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.EntregasDelivery.Reports
{
    public partial class ImpressoEndereco : XtraReport, IRelatorio
    {
        public ImpressoEndereco()
        {
            InitializeComponent();
        }

        public int Id { get; set; }

        public string Descricao { get; set; }

        public IParametros Parametros { get; set; }

        public bool ExibirNoModuloRelatorios => false;


        public XtraReport Processar()
        {
            DataSource = Parametros.Objeto;
            // Without a matching parameter, the picture keeps the image embedded by the designer.
            var imagem = Parametros.ListaDeParametros.FirstOrDefault(x => x.Titulo == "MapaEndereco");
            if (imagem != null)
            {
                xrpMapaEndereco.ImageUrl = imagem.Valor.ToString();
            }
            ShowPrintMarginsWarning = false;
            CreateDocument();
            return this;
        }
    }
}
