/*
 * Text setting that carries the password with a fixed display label; the empty constructor passes
 * no value.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.DePagar
{
    public class Password : Texto
    {
        public Password(string valor)
            : base(valor, "Senha")
        {
        }

        public Password()
        {
        }
    }
}
