/*
 * Describes a tax rule with a description, per-UF tax entries, the issuer's UF and tax regime, and
 * a key. Each field starts as an empty string or a null-object instance, so a newly built instance
 * has no null members until a caller assigns null. Members are virtual so that TributacaoIsDtoNull
 * can pin them to blank values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;

namespace MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias
{
    /// <summary>
    /// KnownType lets a data-contract serializer accept a TributacaoIsDtoNull wherever this type is
    /// declared.
    /// </summary>
    [KnownType(typeof(TributacaoIsDtoNull))]
    public class TributacaoIsDto : EntityDto
    {
        private string descricao = string.Empty;
        private IEnumerable<UFTributacaoReformaTributariaDto> ufTributacoes = new HashSet<UFTributacaoReformaTributariaDtoNull>();
        private UFDto ufEmitente = new UFDtoNull();
        private RegimeTributarioDto regimeTributarioEmitente = new RegimeTributarioDtoNull();
        private string chaveTributacaoIs = string.Empty;

        public virtual string Descricao { get => descricao; set => descricao = value; }
        public virtual IEnumerable<UFTributacaoReformaTributariaDto> UfTributacoes { get => ufTributacoes; set => ufTributacoes = value; }
        public virtual UFDto UFEmitente { get => ufEmitente; set => ufEmitente = value; }
        public virtual RegimeTributarioDto RegimeTributarioEmitente { get => regimeTributarioEmitente; set => regimeTributarioEmitente = value; }
        /// <summary>
        /// Reads the virtual Descricao, so in TributacaoIsDtoNull this text is empty as well.
        /// </summary>
        public override string ToText => Descricao;
        public virtual string ChaveTributacaoIs { get => chaveTributacaoIs; set => chaveTributacaoIs = value; }
    }
}
