/*
 * Left alignment option, stored as code 1 and mapped to DevExpress TextAlignment.MiddleLeft.
 */
using DevExpress.XtraPrinting;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Alinhamentos
{
    public class Esquerda : AlinhamentoTexto
    {
        public override int Codigo => 1;

        public override TextAlignment Alinhamento => TextAlignment.MiddleLeft;

        public override string Descricao => "Esquerda";
    }
}
