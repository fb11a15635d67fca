/*
 * Label whose content comes from report data. It passes every setting to CustomBaseXRLabel
 * unchanged and then attaches one XRBinding.
 */
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public class CustomXRLabel : CustomBaseXRLabel
    {
        public CustomXRLabel(string titulo,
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
            TextAlignment alinhamentoTexto, XRBinding xrBinding)
            : base(titulo, posicaoX, posicaoY, negrito, fonte, tamanhoFonte, cor, multiLinha, largura, altura, angulo, nomePropriedade, alinhamentoTexto)
        {
            // One binding per label; the binding's own target property decides which property of
            // the control it drives.
            DataBindings.Add(xrBinding);
        }
    }
}
