/*
 * Menu entry contract: a title from ITitulo plus key gesture and tooltip.
 */
using MelriRa.Infrastructure.Crosscutting.KeyGesture;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IItemMenuRibbon : ITitulo
    {
        KeyGestureCustom Key { get; }

        string ToolTip { get; }

    }
}
