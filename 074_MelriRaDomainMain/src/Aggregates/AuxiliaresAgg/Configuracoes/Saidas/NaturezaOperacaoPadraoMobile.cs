/*
 * Holds a default text setting via Tipos.Texto, passing the given string and a fixed label to the
 * base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class NaturezaOperacaoPadraoMobile : Tipos.Texto
    {
        public NaturezaOperacaoPadraoMobile(string valor) : base(valor, "Natureza de operação padrão (NF-e Mobile)") { }
        public NaturezaOperacaoPadraoMobile() : base() { }
    }
}
