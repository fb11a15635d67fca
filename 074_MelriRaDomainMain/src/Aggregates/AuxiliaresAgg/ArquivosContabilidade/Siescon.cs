/*
 * An ArquivoContabilidade variant holding an establishment code and a TipoArquivoSiescon value.
 * Each is behind a virtual property whose setter is protected, so only this class or a subclass
 * can change it, and Codigo returns 7.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade
{
    public class Siescon : ArquivoContabilidade
    {
        private string codigoEstabelecimento;

        public virtual string CodigoEstabelecimento
        {
            get => codigoEstabelecimento;
            protected set => codigoEstabelecimento = value;
        }

        private TipoArquivoSiescon tipoArquivo;

        public virtual TipoArquivoSiescon TipoArquivo
        {
            get => tipoArquivo;
            protected set => tipoArquivo = value;
        }

        public override int Codigo => 7;
    }
}
