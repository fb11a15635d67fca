/*
 * Assembles a Configuracao by collecting its parts through chained setters and passing them all to
 * the constructor in Criar. Each setter stores one value in a private field and returns the same
 * factory, so calls can be chained in any order. A group that is never set stays null when Criar
 * runs. Every group setter accepts the shared GrupoConfiguracao base type and narrows it to one
 * concrete group.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public class ConfiguracaoFactory : FactoryEntityBase<ConfiguracaoFactory>
    {
        private ObjectId _empresaReferencia;
        private Gerais.Geral _geral;
        private Financeiros.Financeiro _financeiro;
        private Entradas.Entrada _entrada;
        private Saidas.Saida _saida;
        private Auxiliares.Auxiliar _auxiliar;
        private Automacoes.Automacao _automacao;
        private Industrias.Industria _industria;
        private Restaurantes.AutoatendimentoRestaurante _autoatendimentoRestaurante;
        private Ecommerce _ecommerce;

        public ConfiguracaoFactory()
        {
        }

        public virtual ConfiguracaoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // The bool returned by TryParse is ignored, so an unparseable string raises no error,
            // and the field keeps whatever TryParse writes to it.
            ObjectId.TryParse(empresaReferencia, out _empresaReferencia);
            return this;
        }

        public virtual ConfiguracaoFactory SetarGeral(GrupoConfiguracao geral)
        {
            // The `as` cast gives null instead of throwing when the group is another subtype. For
            // example, passing a Financeiro here leaves _geral null. The same holds for every
            // setter below.
            _geral = geral as Gerais.Geral;
            return this;
        }

        public virtual ConfiguracaoFactory SetarFinanceiro(GrupoConfiguracao financeiro)
        {
            _financeiro = financeiro as Financeiros.Financeiro;
            return this;
        }

        public virtual ConfiguracaoFactory SetarEntrada(GrupoConfiguracao entrada)
        {
            _entrada = entrada as Entradas.Entrada;
            return this;
        }

        public virtual ConfiguracaoFactory SetarSaida(GrupoConfiguracao saida)
        {
            _saida = saida as Saidas.Saida;
            return this;
        }

        public virtual ConfiguracaoFactory SetarAuxiliar(GrupoConfiguracao auxiliar)
        {
            _auxiliar = auxiliar as Auxiliares.Auxiliar;
            return this;
        }

        public virtual ConfiguracaoFactory SetarAutomacao(GrupoConfiguracao automacao)
        {
            _automacao = automacao as Automacoes.Automacao;
            return this;
        }

        public virtual ConfiguracaoFactory SetarIndustria(GrupoConfiguracao industria)
        {
            _industria = industria as Industrias.Industria;
            return this;
        }

        public virtual ConfiguracaoFactory SetarAutoatendimentoRestaurante(GrupoConfiguracao autoatendimentoRestaurante)
        {
            _autoatendimentoRestaurante = autoatendimentoRestaurante as Restaurantes.AutoatendimentoRestaurante;
            return this;
        }

        public virtual ConfiguracaoFactory SetarEcommerce(GrupoConfiguracao ecommerce)
        {
            _ecommerce = ecommerce as Ecommerce;
            return this;
        }

        public virtual Configuracao Criar()
        {
            // The constructor's argument order differs from the field order: _automacao goes after
            // _ecommerce, and the inherited Id comes last.
            return new Configuracao(_empresaReferencia, _geral, _financeiro, _entrada, _saida, _auxiliar, _industria, _autoatendimentoRestaurante, _ecommerce, _automacao, Id);
        }
    }
}
