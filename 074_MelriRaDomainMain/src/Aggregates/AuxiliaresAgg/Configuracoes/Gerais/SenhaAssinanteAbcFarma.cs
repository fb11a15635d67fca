/*
 * Password setting for a subscriber on an external portal. The value constructor sets its label,
 * and the parameterless one starts it empty.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class SenhaAssinanteAbcFarma : Senha
    {
        public SenhaAssinanteAbcFarma(string valor) : base(valor, "Senha do assinante no Portal da ABC Farma") { }

        public SenhaAssinanteAbcFarma() : base()
        {
            this.Valor = string.Empty;
        }
    }

}
