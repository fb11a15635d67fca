/*
 * Maps a service Classificacao onto the framework TipoClassificacao through its enum name, so a
 * match depends on both enums sharing member names.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.FrameworkAdmG4.Projections.Pessoas.Validations
{
    public class ValidarClassificacaoPessoa
    {
        public static TipoClassificacao ValidaClassificacaoPessoa(Classificacao classificacao)
            => classificacao.GetNameEnum().StringToEnum<TipoClassificacao>();
    }
}
