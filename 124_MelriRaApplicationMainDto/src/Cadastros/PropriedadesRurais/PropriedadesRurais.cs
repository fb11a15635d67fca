/*
 * Data transfer objects for a rural property and the third parties tied to it, each paired with a
 * null-object subclass. The regular classes start every string or reference field at an empty
 * string or a null-object instance, and their setters throw ArgumentNullException on null, so
 * readers never get null back. The null subclasses override only the getters with constants. A
 * value assigned to one of them still reaches the base field but is never read back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;

namespace MelriRa.Application.Main.Dto.Cadastros.PropriedadesRurais
{
    /// <summary>
    /// KnownType lets a data contract serializer accept a PropriedadeRuralDtoNull wherever this
    /// type is declared.
    /// </summary>
    [KnownType(typeof(PropriedadeRuralDtoNull))]
    public class PropriedadeRuralDto : EntityDto
    {
        private string _codigo = string.Empty;
        private string _cafir = string.Empty;
        private string _caepf = string.Empty;
        private string _inscricaoEstadual = string.Empty;
        private string _nome = string.Empty;
        private EnderecoDto _endereco = new EnderecoDtoNull();
        /// <summary>
        /// Starts as an empty list typed for TerceiroDtoNull, which fits
        /// IEnumerable&lt;TerceiroDto&gt; through covariance, so callers see zero third parties
        /// rather than null.
        /// </summary>
        private IEnumerable<TerceiroDto> _terceiros = new List<TerceiroDtoNull>();

        /// <summary>
        /// Código do imóvel no software gerador do LCDPR
        /// </summary>
        public virtual string Codigo { get => _codigo; set => _codigo = value ?? throw new ArgumentNullException(nameof(value)); }
        /// <summary>
        /// Número do Cafir - Cadastro de Imóveis Rurais - concedido pela Receita Federal
        /// </summary>
        public virtual string Cafir { get => _cafir; set => _cafir = value ?? throw new ArgumentNullException(nameof(value)); }
        /// <summary>
        /// Número do Caepf - Cadastro de Atividades Econômicas de Pessoas Físicas - concedido pela Receita Federal
        /// </summary>
        public virtual string Caepf { get => _caepf; set => _caepf = value ?? throw new ArgumentNullException(nameof(value)); }
        /// <summary>
        /// Número de Inscrição Estadual  - Empregador - IE
        /// </summary>
        public virtual string InscricaoEstadual { get => _inscricaoEstadual; set => _inscricaoEstadual = value ?? throw new ArgumentNullException(nameof(value)); }
        /// <summary>
        /// Nome da propriedade rural explorada pelo contribuinte
        /// </summary>
        public virtual string Nome { get => _nome; set => _nome = value ?? throw new ArgumentNullException(nameof(value)); }
        /// <summary>
        /// Endereço da propriedade rural
        /// </summary>
        public virtual EnderecoDto Endereco { get => _endereco; set => _endereco = value ?? throw new ArgumentNullException(nameof(value)); }
        /// <summary>
        /// Unlike the string and reference properties, TipoExploracao and Participacao take any
        /// value with no null or range check; Participacao starts at zero.
        /// </summary>
        public virtual TipoExploracao TipoExploracao { get; set; } = TipoExploracao.NaoPreenchido;
        /// <summary>
        /// Participação percentual do contribuinte como sócio do empreendimento
        /// </summary>
        public virtual decimal Participacao { get; set; }
        /// <summary>
        /// Lista Terceiros relacionados a proridade rural explorada pelo contribuinte
        /// </summary>
        public virtual IEnumerable<TerceiroDto> Terceiros { get => _terceiros; set => _terceiros = value ?? throw new ArgumentNullException(nameof(value)); }

        /// <summary>
        /// Replaces the whole collection rather than appending to it. The reference passed in is
        /// stored as is, so later changes to that collection show through Terceiros. On a
        /// PropriedadeRuralDtoNull the store still happens, but the overridden getter keeps
        /// returning an empty list.
        /// </summary>
        public void AdicionarTerceiros(IEnumerable<TerceiroDto> terceiros)
        {
            if (terceiros == null)
            {
                throw new ArgumentNullException(nameof(terceiros));
            }

            Terceiros = terceiros ?? new List<TerceiroDtoNull>();
        }
    }

    /// <summary>
    /// Null object for an absent property: each getter returns an empty string, zero, NaoPreenchido
    /// or a fresh empty null object.
    /// </summary>
    public class PropriedadeRuralDtoNull : PropriedadeRuralDto
    {
        public override string Codigo => string.Empty;
        public override string Cafir => string.Empty;
        public override string Caepf => string.Empty;
        public override string InscricaoEstadual => string.Empty;
        public override string Nome => string.Empty;
        /// <summary>
        /// A new EnderecoDtoNull is built on every read, so two reads never return the same
        /// instance.
        /// </summary>
        public override EnderecoDto Endereco => new EnderecoDtoNull();
        public override TipoExploracao TipoExploracao => TipoExploracao.NaoPreenchido;
        public override decimal Participacao => decimal.Zero;
        public override IEnumerable<TerceiroDto> Terceiros => new List<TerceiroDtoNull>();
    }

    /// <summary>
    /// TerceiroDto derives from no base class, so it has no Id; KnownType registers its null
    /// subtype for serialization.
    /// </summary>
    [KnownType(typeof(TerceiroDtoNull))]
    public class TerceiroDto
    {
        private string _documento = string.Empty;
        private string _nome = string.Empty;

        /// <summary>
        /// Documento and Nome follow the same empty-default, reject-null rule as the property's
        /// fields; TipoContraparte starts at Nenhum and Participacao at zero.
        /// </summary>
        public virtual string Documento { get => _documento; set => _documento = value ?? throw new ArgumentNullException(nameof(value)); }
        public virtual string Nome { get => _nome; set => _nome = value ?? throw new ArgumentNullException(nameof(value)); }
        public virtual TipoContraparte TipoContraparte { get; set; } = TipoContraparte.Nenhum;
        public virtual decimal Participacao { get; set; }
    }

    /// <summary>
    /// As with PropriedadeRuralDtoNull, only the getters are overridden, so assignments are
    /// accepted but ignored on read.
    /// </summary>
    public class TerceiroDtoNull : TerceiroDto
    {
        public override TipoContraparte TipoContraparte => TipoContraparte.Nenhum;
        public override string Documento => string.Empty;
        public override string Nome => string.Empty;
        public override decimal Participacao => decimal.Zero;
    }
}
