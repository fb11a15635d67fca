/*
 * Work-card document that only applies the base Documento normalisation and inherits its no-op
 * validation. The implicit operator lets a plain string be assigned wherever this type is
 * expected.
 */
namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento
{
    public class CarteiraTrabalhoPrevidenciaSocial : Documento
    {
        public CarteiraTrabalhoPrevidenciaSocial(string numero) : base(numero)
        {
        }

        public static implicit operator CarteiraTrabalhoPrevidenciaSocial(string numeroCtps)
        {
            return new CarteiraTrabalhoPrevidenciaSocial(numeroCtps);
        }
    }

    public class CarteiraTrabalhoPrevidenciaSocialNull : CarteiraTrabalhoPrevidenciaSocial
    {
        public CarteiraTrabalhoPrevidenciaSocialNull() : base(string.Empty)
        {
        }
    }
}
