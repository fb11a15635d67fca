/*
 * Fills a combo-box list with one ModuloItem per ModuloTipoPersonalizado value, made from the enum
 * value cast to int and the pair's key as text, then positions on the value given to the
 * constructor.
 */
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;


namespace Otus.Modulo.TiposPersonalizado.ViewModels
{
    public class ModuloComboBoxViewModel : Lista<ModuloItem>
    {
        public ModuloComboBoxViewModel(ModuloTipoPersonalizado moduloTipoPersonalizado)
        {
            var modulos = HelperEnum.ObterParDeValores<ModuloTipoPersonalizado>().Select(keyValuePair => new ModuloItem((int) keyValuePair.Value, keyValuePair.Key));
            Adicionar(modulos);
            // Both sides are ints, so the match is on the enum's numeric value.
            Posicionar(x => x.Codigo.Equals((int) moduloTipoPersonalizado));
        }
    }
}
