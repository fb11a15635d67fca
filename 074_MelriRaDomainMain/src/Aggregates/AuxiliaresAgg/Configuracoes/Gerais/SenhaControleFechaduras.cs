/*
 * Password setting for lock control whose parameterless constructor marks the value as encrypted.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class SenhaControleFechaduras : Senha
    {
        public SenhaControleFechaduras(string valor) : base(valor, "Senha para controle de fechaduras") { }

        public SenhaControleFechaduras()
            : base()
        {
            // Unlike the other password settings here, Valor is not reset to empty; only the
            // Criptografada flag is set.
            this.Criptografada = true;
        }
    }
}
