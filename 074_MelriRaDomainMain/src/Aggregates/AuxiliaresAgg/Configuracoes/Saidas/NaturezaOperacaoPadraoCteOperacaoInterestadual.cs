/*
 * Holds a default text setting for the interstate case via Tipos.Texto, giving the base the string
 * and a fixed label.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class NaturezaOperacaoPadraoCteOperacaoInterestadual : Tipos.Texto
    {
        public NaturezaOperacaoPadraoCteOperacaoInterestadual(string valor) : base(valor, "Natureza de operação padrão para operação interestadual") { }
        public NaturezaOperacaoPadraoCteOperacaoInterestadual() : base() { }
    }
}
