/*
 * Builds ITef instances tied to an owning Tef; the second overload also takes a TefTipo.Impressao
 * value to choose the kind built.
 */
namespace MelriRa.Infrastructure.Crosscutting.Tef.Interfaces
{
    using MelriRa.Infrastructure.Crosscutting.Tef.Classes;
    using MelriRa.Infrastructure.Crosscutting.Tef.Types;

    public interface IImpressaoFactory
    {
        #region Métodos públicos

        ITef CriarImpressao(Tef owner);

        ITef CriarImpressao(Tef owner, TefTipo.Impressao impressao);

        #endregion
    }
}
