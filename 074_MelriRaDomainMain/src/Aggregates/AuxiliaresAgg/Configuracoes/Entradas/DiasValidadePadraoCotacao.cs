/*
 * Wraps the default reply deadline for quotations, counted in days as its description states, as
 * an Inteiro setting built by the base constructor.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class DiasValidadePadraoCotacao : Inteiro
    {
        public DiasValidadePadraoCotacao(int valor)
            : base(valor, "Prazo padrão de resposta da cotação (dias)")
        {
        }
        public DiasValidadePadraoCotacao()
        {
        }
    }
}
