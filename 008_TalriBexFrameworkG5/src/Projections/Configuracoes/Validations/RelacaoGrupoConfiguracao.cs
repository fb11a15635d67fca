/*
 * Pairs a Types.Configuracoes value with the GrupoConfiguracao it belongs to, both set once in the
 * constructor. TipoConfiguracao is get-only and GrupoConfiguracao has a private setter, so neither
 * changes after construction.
 */
using TalriBex.ServiceG5.Types;
using Types = TalriBex.ServiceG5.Types.Configuracoes;

namespace TalriBex.FrameworkG5.Projections.Configuracoes.Validations
{
    public class RelacaoGrupoConfiguracao
    {
        public RelacaoGrupoConfiguracao(Types tipoConfiguracao, GrupoConfiguracao grupoConfiguracao)
        {
            TipoConfiguracao = tipoConfiguracao;
            GrupoConfiguracao = grupoConfiguracao;
        }

        public Types TipoConfiguracao { get; }
        public GrupoConfiguracao GrupoConfiguracao { get; private set; }
    }
}
