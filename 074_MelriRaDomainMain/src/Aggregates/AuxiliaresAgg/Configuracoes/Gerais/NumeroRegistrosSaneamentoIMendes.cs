/*
 * Integer setting for how many records are sent per query during a cleanup run; this class adds no
 * range check of its own.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class NumeroRegistrosSaneamentoIMendes : Inteiro
    {
        public NumeroRegistrosSaneamentoIMendes(int valor)
            : base(valor, "Número de registros para enviar por consulta ao executar Saneamento")
        {
        }

        public NumeroRegistrosSaneamentoIMendes()
        {
        }
    }
}
