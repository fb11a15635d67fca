/*
 * Inteiro setting that holds the number of grace days before fines and interest are charged, under
 * a fixed label.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    using Tipos;

    public class DiasCarenciaJuroMulta : Inteiro
    {
        public DiasCarenciaJuroMulta(int valor)
          : base(valor, "Dias de carência para cobrança de multa e juros")
        { }

        public DiasCarenciaJuroMulta() { }
    }
}
