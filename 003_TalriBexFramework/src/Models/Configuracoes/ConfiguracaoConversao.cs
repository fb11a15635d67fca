/*
 * Groups one settings object per area (general, financial, inbound, outbound, auxiliary and
 * server). The constructor creates each one, and the getter-only properties keep them from being
 * replaced, so callers fill them through their own setters.
 */
using TalriBex.Framework.Models.Configuracoes.Objects;

namespace TalriBex.Framework.Models.Configuracoes
{
    public class ConfiguracaoConversao
    {
        public ConfiguracaoConversao()
        {
            // Id has no setter, so every instance carries the same fixed value 1.
            Id = 1;
            Geral = new Geral();
            Financeiro = new Financeiro();
            Entrada = new Entrada();
            Saida = new Saida();
            Auxiliar = new Auxiliar();
            Servidor = new Servidor();
        }

        public int Id { get; }
        public Geral Geral { get; }
        public Financeiro Financeiro { get; }
        public Entrada Entrada { get; }
        public Saida Saida { get; }
        public Auxiliar Auxiliar { get; }
        public Servidor Servidor { get; }
    }
}
