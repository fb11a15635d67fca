/*
 * Referencia pairs a code with a description, and both are fixed at construction. ReferenciaNull
 * is the subclass with both values empty, and the settings classes use it as the unset default and
 * test for its type.
 */
namespace TalriBex.Framework.Models.Configuracoes.Objects
{
    public class ReferenciaNull : Referencia
    {
        public ReferenciaNull() : base(string.Empty, string.Empty)
        {
        }
    }
    public class Referencia
    {
        public Referencia(string codigoReferencia, string descricaoReferencia)
        {
            CodigoReferencia = codigoReferencia;
            DescricaoReferencia = descricaoReferencia;
        }

        public string CodigoReferencia { get; private set; }
        public string DescricaoReferencia { get; private set; }
    }
}
