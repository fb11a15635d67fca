/*
 * Maps a TipoCalculo to the TipoClassificacao member with the same name by parsing the enum's name
 * string.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Pessoas.Validations
{
    public class ValidarClassificacaoPessoa
    {
        public static TipoClassificacao ValidaClassificacaoPessoa(TipoCalculo pessoaTipoCalculo)
            => pessoaTipoCalculo.GetNameEnum().StringToEnum<TipoClassificacao>();
    }
}
