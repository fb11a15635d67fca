/*
 * Password setting for a subscriber on a pharmacy guide portal, labeled by the value constructor.
 * The parameterless constructor starts it as an empty string.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class SenhaAssinanteGuiaDaFarmacia : Senha
    {
        public SenhaAssinanteGuiaDaFarmacia(string valor) : base(valor, "Senha do assinante no Portal do Guia Farma Digital") { }

        public SenhaAssinanteGuiaDaFarmacia() : base()
        {
            this.Valor = string.Empty;
        }
    }
}
