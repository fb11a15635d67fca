/*
 * Base for travel reasons, where each subclass fixes a code, a display label and a DescricaoFNRH
 * token.
 */
namespace Otus.Modulo.Hospedagens.ViewModels.Motivos
{
    public abstract class Motivo
    {
        public abstract int Codigo { get; }

        public abstract string Descricao { get; }

        public abstract string DescricaoFNRH { get; }
    }
}
