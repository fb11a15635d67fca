/*
 * Wraps the federal fiscal rule group. The Null subclass builds a new Null group on every read, so
 * it never yields null, but two reads return different instances.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class TributacaoFederalIMendesDtoNull : TributacaoFederalIMendesDto
    {
        public override TributacaoFederalIMendesGrupoRegraFiscalDto GrupoRegraFiscal { get { return new TributacaoFederalIMendesGrupoRegraFiscalDtoNull(); } }
    }

    [KnownType(typeof(TributacaoFederalIMendesDtoNull))]
    public class TributacaoFederalIMendesDto
    {
        public virtual TributacaoFederalIMendesGrupoRegraFiscalDto GrupoRegraFiscal { get; set; }
    }
}
