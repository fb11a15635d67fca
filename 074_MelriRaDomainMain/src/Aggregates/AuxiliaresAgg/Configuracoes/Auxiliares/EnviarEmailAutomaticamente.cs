/*
 * Boolean configuration setting that hands its value and a fixed display label to Boleano; the
 * empty constructor passes neither.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    public class EnviarEmailAutomaticamente : Boleano
    {
        public EnviarEmailAutomaticamente(bool valor)
            : base(valor, "Enviar e-mail automaticamente")
        {
        }

        public EnviarEmailAutomaticamente()
        {
        }
    }
}
