/*
 * Text setting for a subscriber e-mail, labeled by the value constructor and defaulting to an
 * empty string. This class does no e-mail format check and no validity override.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class EmailAssinanteGuiaDaFarmacia : Texto
    {
        public EmailAssinanteGuiaDaFarmacia(string valor) : base(valor, "E-mail do assinante no Portal do Guia Farma Digital") { }

        public EmailAssinanteGuiaDaFarmacia() : base()
        {
            this.Valor = string.Empty;
        }
    }
}
