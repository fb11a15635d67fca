/*
 * Describes an additional observation by a description and content, and its text form is the
 * description alone.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(ObservacaoDadoAdicionalDtoNull))]
    public class ObservacaoDadoAdicionalDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual string Conteudo { get; set; } = string.Empty;
        public override string ToText => Descricao;
    }

    /// <summary>
    /// Null object whose getters return empty, false, MinValue or zero, including inherited
    /// EntityDto members, so values set through the inherited setters never show up when read.
    /// </summary>
    public class ObservacaoDadoAdicionalDtoNull : ObservacaoDadoAdicionalDto
    {
        public override string Descricao => string.Empty;
        public override string Conteudo => string.Empty;
        public override string Id => string.Empty;
        public override bool Ativo => false;
        public override System.DateTime DataInclusao => System.DateTime.MinValue;
        public override System.TimeSpan Versao => System.TimeSpan.Zero;
        public override string ToText => string.Empty;
    }
}
