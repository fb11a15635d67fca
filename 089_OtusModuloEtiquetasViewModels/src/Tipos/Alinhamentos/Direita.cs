/*
 * Right alignment option, stored as code 2 and mapped to DevExpress TextAlignment.MiddleRight.
 */
using DevExpress.XtraPrinting;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Alinhamentos
{
    public class Direita : AlinhamentoTexto
    {
        public override int Codigo => 2;

        public override TextAlignment Alinhamento => TextAlignment.MiddleRight;

        public override string Descricao => "Direita";
    }
}
