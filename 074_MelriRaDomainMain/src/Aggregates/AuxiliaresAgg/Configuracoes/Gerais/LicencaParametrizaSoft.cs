/*
 * Text setting labelled as an API integration licence; it adds no validity check of its own, only
 * value and label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class LicencaParametrizaSoft : Texto
    {
        public LicencaParametrizaSoft(string valor)
            : base(valor, "Licença para integração com API (ADV Integra/Parametriza Soft)")
        {
        }

        public LicencaParametrizaSoft()
        {
        }
    }
}
