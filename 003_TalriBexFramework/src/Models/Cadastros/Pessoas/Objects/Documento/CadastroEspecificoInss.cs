/*
 * Document type for this registration number. It keeps the base Documento normalisation and no-op
 * validation, and adds an implicit string conversion and an empty-number null object.
 */
namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento
{
    public class CadastroEspecificoInss : Documento
    {
        public CadastroEspecificoInss(string numero) : base(numero)
        {
        }

        public static implicit operator CadastroEspecificoInss(string cadastroEspecificoInns)
        {
            return new CadastroEspecificoInss(cadastroEspecificoInns);
        }
    }

    public class CadastroEspecificoInssNull : CadastroEspecificoInss
    {
        public CadastroEspecificoInssNull() : base(string.Empty)
        {
        }
    }
}
