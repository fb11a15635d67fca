/*
 * Normalises a classification number string. Inputs of exactly two or eight characters are kept as
 * given, and anything else is left-padded with '0' after ToStringEmpty.
 */
using static TalriBex.Framework.Helpers.HelperExtensions;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects
{
    public class NcmNbsNull : NcmNbs
    {
        public NcmNbsNull() : base(string.Empty) { }
    }
    public class NcmNbs
    {
        public NcmNbs(string numero)
        {
            // PadLeft never shortens, so a text longer than eight characters keeps its length. For
            // example, a seven-character result gains one leading zero.
            if (numero.Length == 2 || numero.Length == 8)
            {
                Numero = numero;
                return;
            }

            Numero = ToStringEmpty(numero).PadLeft(8, '0');
        }

        public string Numero { get; }
    }
}
