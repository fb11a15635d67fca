/*
 * Text setting built on Texto for the default operation nature of incoming NF-e; without an
 * argument the value passed is null.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class NaturezaOperacaoPadraoEntrada : Texto
    {
        public NaturezaOperacaoPadraoEntrada(string valor)
            : base(valor, "Natureza de operação padrão para NF-e de entrada")
        {

        }
        public NaturezaOperacaoPadraoEntrada()
            : base(default(string), "Natureza de operação padrão para NF-e de entrada")
        {
            // Entrada is assigned only in the parameterless constructor.
            Entrada = this;
        }
    }
}
