/*
 * Gathers the parameters for generating accounting files: a date range, one nested settings object
 * per output kind, the selected file code and the reply e-mail details. Nested objects start as
 * their Null subclasses rather than null, so callers can read them without null checks. The Null
 * subclass returns fixed empty values for every property it overrides.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade
{
    /// <summary>
    /// KnownType lets a DataContractSerializer accept the Null subclass wherever this type is
    /// declared.
    /// </summary>
    [KnownType(typeof(ParametrosArquivoContabilidadeDtoNull))]
    public class ParametrosArquivoContabilidadeDto : EntityBaseDto
    {
        public override string Id { get; set; } = string.Empty;

        public override DateTime DataInclusao { get; set; } = DateTime.MinValue;

        public virtual DateTime DataInicial { get; set; } = DateTime.MinValue;
        public virtual DateTime DataFinal { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Each nested default is a Null instance, so an unset section reads as empty instead of
        /// throwing.
        /// </summary>
        public virtual FortesFiscalDto Fortes { get; set; } = new FortesFiscalDtoNull();
        public virtual QuestorContabilDto Questor { get; set; } = new QuestorContabilDtoNull();
        public virtual ArquivoCsvDto ArquivoCsv { get; set; } = new ArquivoCsvDtoNull();
        public virtual EfphDto Efph { get; set; } = new EfphDtoNull();
        public virtual DominioDto Dominio { get; set; } = new DominioDtoNull();
        public virtual AlterdataContabilDto AlterdataContabil { get; set; } = new AlterdataContabilDtoNull();

        public virtual int CodigoArquivoContabilidadePosicionado { get; set; }

        public virtual SiesconDto Siescon { get; set; } = new SiesconDtoNull();

        public virtual string EmailResposta { get; set; } = string.Empty;
        public virtual string CorpoEmail { get; set; } = string.Empty;
    }

    /// <summary>
    /// The overrides are getter-only: the inherited setters still store values, but these getters
    /// ignore them; nested getters build a fresh Null object on each read, so edits to it are lost.
    /// </summary>
    public class ParametrosArquivoContabilidadeDtoNull : ParametrosArquivoContabilidadeDto
    {
        public override string Id => string.Empty;

        public override DateTime DataInicial => DateTime.MinValue;
        public override DateTime DataFinal => DateTime.MinValue;
        public override DateTime DataInclusao => DateTime.MinValue;

        public override QuestorContabilDto Questor => new QuestorContabilDtoNull();
        public override FortesFiscalDto Fortes => new FortesFiscalDtoNull();
        public override ArquivoCsvDto ArquivoCsv => new ArquivoCsvDtoNull();
        public override EfphDto Efph => new EfphDtoNull();
        public override DominioDto Dominio => new DominioDtoNull();
        public override AlterdataContabilDto AlterdataContabil => new AlterdataContabilDtoNull();

        public override int CodigoArquivoContabilidadePosicionado => 0;
        public override SiesconDto Siescon => new SiesconDtoNull();

        public override string EmailResposta => string.Empty;
        public override string CorpoEmail => string.Empty;
    }
}
