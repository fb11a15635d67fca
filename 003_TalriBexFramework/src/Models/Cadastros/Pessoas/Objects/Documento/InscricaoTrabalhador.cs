/*
 * Worker-registration document with no cleanup beyond Documento's whitespace removal and no
 * validation of its own. It adds an implicit string conversion and an empty null object.
 */
namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento
{
    public class InscricaoTrabalhador : Documento
    {
        public InscricaoTrabalhador(string numero) : base(numero)
        {
        }

        public static implicit operator InscricaoTrabalhador(string numeroInscricaoTrabalhor)
        {
            return new InscricaoTrabalhador(numeroInscricaoTrabalhor);
        }
    }

    public class InscricaoTrabalhadorNull : InscricaoTrabalhador
    {
        public InscricaoTrabalhadorNull() : base(string.Empty)
        {
        }
    }
}
