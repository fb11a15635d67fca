/*
 * Immutable link between one piece of entered text and its custom field, holding both the field's
 * code and the field object; the constructor does not check that they agree.
 */
namespace TalriBex.ServiceAdmG4.Objects.CamposPersonalizados
{
    public class InformacaoCampoPersonalizado
    {
        public InformacaoCampoPersonalizado(int codigo, string informacao, int codigoCampoPersonalizado, CampoPersonalizado campoPersonalizado)
        {
            Codigo = codigo;
            Informacao = informacao;
            CodigoCampoPersonalizado = codigoCampoPersonalizado;
            CampoPersonalizado = campoPersonalizado;
        }

        public int Codigo { get; private set; }
        public string Informacao { get; private set; }
        public int CodigoCampoPersonalizado { get; private set; }
        public CampoPersonalizado CampoPersonalizado { get; private set; }
    }
}
