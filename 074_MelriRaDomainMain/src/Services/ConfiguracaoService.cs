/*
 * Reads a company's configuration through a static read repository that PreencherDependencias must
 * set first.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;



namespace MelriRa.Domain.Main.Services
{
    public static class ConfiguracaoService
    {
        #region

        private static IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        public static void PreencherDependencias(IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        public static Configuracao ObterConfiguracao(string idEmpresa)
        {
            // If PreencherDependencias hasn't run, the null-conditional returns null instead of
            // throwing.
            return _configuracaoRepositoryRead?.Get(idEmpresa);
        }

        #endregion
    }
}
