/*
 * Serves as a DevExpress XtraReport base whose IRelatorio members have defaults for subclasses to
 * override: an empty Descricao, visibility in the reports module, and Processar returning null.
 * Its protected helper shrinks a control's font until the given text fits the control's height,
 * measuring through the owning report's PrintingSystem graphics.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Drawing;

namespace MelriRa.Infrastructure.Crosscutting.Report.Models
{
    public class Relatorio : XtraReport, IRelatorio
    {
        public virtual int Id { get; set; }

        public virtual string Descricao => string.Empty;

        public virtual IParametros Parametros { get; set; }

        public virtual bool ExibirNoModuloRelatorios => true;

        public virtual XtraReport Processar() => null;

        /// <summary>
        /// Lowers the font by 0.1 point per pass, keeping its family and style. A 10 pt font whose
        /// text first fits at 8.5 pt takes 15 passes, and text that already fits leaves the font
        /// unchanged.
        /// </summary>
        protected void AjustarAutomaticamenteTamanhoDaFonteDoTexto(XRControl controle, string texto)
        {
            while (MedirTamanhoDoTextoEmPixels(controle, texto).Height > controle.HeightF)
                controle.Font = new Font(controle.Font.FontFamily, controle.Font.Size - (0.1F), controle.Font.Style);
        }

        private SizeF MedirTamanhoDoTextoEmPixels(XRControl controle, string texto)
        {
            var tamanho = texto;
            ((XtraReport)controle.Report.Report).PrintingSystem.Graph.Font = controle.Font;

            var largura = controle.WidthF;

            // Converts the control width from report units into GraphicsUnit.Document units (1/300
            // inch) for measuring. For example, 200 hundredths of an inch is converted as 200
            // inches and divided by 100, giving 600 document units.
            switch (((XtraReport)controle.Report.Report).ReportUnit)
            {
                case ReportUnit.HundredthsOfAnInch:
                    largura = GraphicsUnitConverter.Convert(largura, GraphicsUnit.Inch, GraphicsUnit.Document) / 100;
                    break;

                case ReportUnit.TenthsOfAMillimeter:
                    largura = GraphicsUnitConverter.Convert(largura, GraphicsUnit.Millimeter, GraphicsUnit.Document) / 10;
                    break;
            }

            var tamanhoTexto = ((XtraReport)controle.Report.Report).PrintingSystem.Graph.MeasureString(tamanho, (int)largura);

            // Converts the measured height back into report units. For any other ReportUnit the
            // height stays 0, so the font loop above stops at once.
            var altura = 0F;
            switch (((XtraReport)controle.Report.Report).ReportUnit)
            {
                case ReportUnit.HundredthsOfAnInch:
                    altura = GraphicsUnitConverter.Convert(tamanhoTexto.Height, GraphicsUnit.Document, GraphicsUnit.Inch) * 100;
                    break;
                case ReportUnit.TenthsOfAMillimeter:
                    altura = GraphicsUnitConverter.Convert(tamanhoTexto.Height, GraphicsUnit.Document, GraphicsUnit.Millimeter) * 10;
                    break;
            }

            return new SizeF(tamanhoTexto.Width, altura);
        }
    }
}
