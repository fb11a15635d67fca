/*
 * Defines a Veiculo subtype whose parameterless constructor passes three empty strings to the base
 * constructor.
 */
namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class VeiculoNull : Veiculo
    {
        public VeiculoNull()
            : base(string.Empty, string.Empty, string.Empty)
        {
        }
    }
}
