/*
 * Wraps the e-commerce address as a Texto setting labelled "URL". Valido checks only for null or
 * empty text, not URL format, so "abc" passes.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public class Url : Texto
    {
        public Url(string valor) : base(valor, "URL")
        {
        }

        public virtual bool Valido
        {
            get { return !string.IsNullOrEmpty(Valor); }
        }

        public Url()
        {

        }

    }
}
