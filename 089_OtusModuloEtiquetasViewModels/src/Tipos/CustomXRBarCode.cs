/*
 * Barcode control for a label, set up entirely in its constructor. Symbology, orientation, text
 * visibility and font come from the arguments, and geometry goes through Polegada. The encoded
 * content comes from the supplied data binding, not from a fixed value.
 */
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public class CustomXRBarCode : XRBarCode
    {
        public CustomXRBarCode(string titulo,
            decimal posicaoX,
            decimal posicaoY,
            bool negrito,
            string fonte,
            decimal tamanhoFonte,
            string cor,
            bool multiLinha,
            decimal largura,
            decimal altura,
            string nomePropriedade,
            TextAlignment alinhamentoTexto, XRBinding xrBinding,
			BarCodeGeneratorBase padraoBarras,
			BarCodeOrientation orientacaoCodigoBarras, 
			bool naoMostrarTextoBarras)
        {
            // Size is set twice: as rounded integers here and again through SizeF further down
            // with unrounded Valor values, so the later SizeF assignment is the one that remains.
            Height = new Polegada(altura).ToInt();
            Width = new Polegada(largura).ToInt();
            Name = nomePropriedade;
            Symbology = padraoBarras;
            // Lets the module (bar width) be computed from the control's size instead of being
            // fixed.
            AutoModule = true;

            Text = titulo;
            LocationFloat = new PointFloat((float)new Polegada(posicaoX).Valor, (float)new Polegada(posicaoY).Valor);
            Font = negrito ? new Font(fonte, (float)tamanhoFonte, FontStyle.Bold) : new Font(fonte, (float)tamanhoFonte);
            ForeColor = ColorTranslator.FromHtml(cor);
            WordWrap = multiLinha;
            TextAlignment = alinhamentoTexto;
            SizeF = new SizeF((float)new Polegada(largura).Valor, (float)new Polegada(altura).Valor);
			BarCodeOrientation = orientacaoCodigoBarras;
			// The flag is inverted: naoMostrarTextoBarras true hides the human-readable text.
			ShowText = !naoMostrarTextoBarras;

			DataBindings.Add(xrBinding);
        }
    }
}
