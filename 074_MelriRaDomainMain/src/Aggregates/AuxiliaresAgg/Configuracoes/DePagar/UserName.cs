/*
 * Text setting that carries the user name with a fixed display label; the empty constructor passes
 * no value.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.DePagar
{
    public class UserName : Texto
    {
        public UserName(string valor)
            : base(valor, "Nome do usuário")
        {
        }

        public UserName()
        {
        }
    }
}
