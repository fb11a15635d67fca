/*
 * Holds an establishment code and a file type for a Siescon export, plus a Null subclass that
 * returns the same values a fresh instance starts with.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade
{
	[KnownType(typeof(SiesconDtoNull))]
    public class SiesconDto
	{
		private string _codigoEstabelecimento = string.Empty;

        public virtual string CodigoEstabelecimento
        {
            get { return _codigoEstabelecimento; }
            set { _codigoEstabelecimento = value; }
        }

        public virtual TipoArquivoSiescon TipoArquivo { get; set; } = TipoArquivoSiescon.Movimentacoes;
	}

    /// <summary>
    /// Only getters are overridden, so values assigned to a Null instance are stored by the base
    /// setters but never returned.
    /// </summary>
    public class SiesconDtoNull : SiesconDto
    {
        public override string CodigoEstabelecimento { get { return string.Empty; } }

        public override TipoArquivoSiescon TipoArquivo { get { return TipoArquivoSiescon.Movimentacoes; } }
    }
}
