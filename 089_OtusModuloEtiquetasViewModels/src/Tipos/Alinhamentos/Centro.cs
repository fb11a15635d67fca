/*
 * Centre alignment option, stored as code 3 and mapped to DevExpress TextAlignment.MiddleCenter.
 */
using DevExpress.XtraPrinting;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Alinhamentos
{
    public class Centro : AlinhamentoTexto
    {
        public override int Codigo => 3;

        public override TextAlignment Alinhamento => TextAlignment.MiddleCenter;

        public override string Descricao => "Centro";
    }
}
