/*
 * Base for transport options, where each subclass supplies a fixed numeric code and a display
 * label.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.MeiosTransporte
{
    public abstract class MeioTransporte
    {
        public abstract int Codigo { get; }

        public abstract string Descricao { get; }
    }
}
