/*
 * Password setting, extending the password base type rather than plain text, valid only when the
 * stored value is non-empty.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class SenhaScanntech : Senha
    {
        public SenhaScanntech(string valor)
            : base(valor, "Senha")
        {
        }

        public virtual bool Valido => !string.IsNullOrEmpty(Valor);

        public SenhaScanntech()
        {
        }
    }
}
