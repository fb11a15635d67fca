/*
 * Null-object custom type built from a null record, so both of its codes stay 0.
 */
namespace TalriBex.Framework.Models.Cadastros.CamposPersonalizados.Objects
{
    public class TipoPersonalizadoNull : TipoPesonalizado
    {
        public TipoPersonalizadoNull() : base(null)
        {
        }
    }
}
