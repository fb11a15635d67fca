/*
 * Holds a default text setting for the internal case via Tipos.Texto, giving the base the string
 * and a fixed label.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class NaturezaOperacaoPadraoCteOperacaoInterna : Tipos.Texto
    {
        public NaturezaOperacaoPadraoCteOperacaoInterna(string valor) : base(valor, "Natureza de operação padrão para operação interna") { }
        public NaturezaOperacaoPadraoCteOperacaoInterna() : base() { }
    }
}
