/*
 * Pairs a ConfiguracoesDoServidor value with the GrupoConfiguracao it belongs to, both set once in
 * the constructor. TipoConfiguracao is get-only and GrupoConfiguracao has a private setter, so
 * neither changes after construction.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.Configuracoes.Validations
{
    public class RelacaoGrupoConfiguracaoServidor
    {
        public RelacaoGrupoConfiguracaoServidor(ConfiguracoesDoServidor tipoConfiguracao, GrupoConfiguracao grupoConfiguracao)
        {
            TipoConfiguracao = tipoConfiguracao;
            GrupoConfiguracao = grupoConfiguracao;
        }

        public ConfiguracoesDoServidor TipoConfiguracao { get; }
        public GrupoConfiguracao GrupoConfiguracao { get; private set; }
    }
}
