/*
 * Builds a DevExpress XRLabel entirely in its constructor from label-field settings. Sizes and
 * positions arrive as decimals and pass through Polegada: size is rounded by ToInt, while position
 * keeps its fraction through Valor.
 */
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public class CustomBaseXRLabel : XRLabel
    {
        public CustomBaseXRLabel(string titulo,
            decimal posicaoX,
            decimal posicaoY,
            bool negrito,
            string fonte,
            decimal tamanhoFonte,
            string cor,
            bool multiLinha,
            decimal largura,
            decimal altura,
            int angulo,
            string nomePropriedade,
            TextAlignment alinhamentoTexto)
        {

            Text = titulo;
            Height = new Polegada(altura).ToInt();
            Width = new Polegada(largura).ToInt();
            Multiline = multiLinha;
            Angle = angulo;
            Name = nomePropriedade;
            LocationFloat = new PointFloat((float)new Polegada(posicaoX).Valor, (float)new Polegada(posicaoY).Valor);
            // Bold is the only style choice; otherwise the regular face of the given family and
            // size is used.
            Font = negrito ? new Font(fonte, (float)tamanhoFonte, FontStyle.Bold) : new Font(fonte, (float)tamanhoFonte);
            // Color arrives as an HTML string such as "#FF0000" or "Red" and is parsed by
            // ColorTranslator.
            ForeColor = ColorTranslator.FromHtml(cor);
            // Both Multiline and WordWrap follow multiLinha, so a multi-line label also wraps.
            WordWrap = multiLinha;
            TextAlignment = alinhamentoTexto;
        }
    }
}
