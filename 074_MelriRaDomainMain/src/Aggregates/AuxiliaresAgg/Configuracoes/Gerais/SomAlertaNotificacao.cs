/*
 * Offers the members of the SomNotificacao enum as combo box choices for the notification alert
 * sound.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class SomAlertaNotificacao : Tipos.ComboBox
    {
        public SomAlertaNotificacao()
        {
            // Each enum entry becomes a CodigoDescricao that pairs its integer value with the
            // description HelperEnum returns for it, in the dictionary's order.
            ConteudoComboBox = HelperEnum.RetornarEnumParaDictionary<SomNotificacao>().Select(x=> new CodigoDescricao((int)x.Value, HelperEnum.RetornarDescricao(x.Value))).ToList();
        }
    }
}
