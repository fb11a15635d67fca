/*
 * Defines DadosAgropecuariosDto (a flag, a TipoAgropecuario, and Defensivo and GuiaTransito
 * details) and DadosRetiradaDto (a flag, identity, contact and Endereco). Each has a null-object
 * subtype whose getters return fixed defaults. KnownType attributes let a DataContract serializer
 * accept those subtypes where the base types are declared.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(DadosAgropecuariosDtoNull))]
    public class DadosAgropecuariosDto
    {
        public virtual Boolean GerarGrupoAgropecuario { get; set; }
        public virtual TipoAgropecuario TipoAgropecuario { get; set; } = TipoAgropecuario.Defensivo;
        public virtual DefensivoDto Defensivo { get; set; } = new DefensivoDtoNull();
        public virtual GuiaTransitoDto GuiaTransito { get; set; } = new GuiaTransitoDtoNull();
    }

    [KnownType(typeof(DadosRetiradaDtoNull))]
    public class DadosRetiradaDto
    {
        public virtual Boolean GerarGrupoF { get; set; }
        public virtual String Nome { get; set; } = string.Empty;
        public virtual String CnpjCpf { get; set; } = string.Empty;
        public virtual String Ie { get; set; } = string.Empty;
        public virtual String Telefone { get; set; } = string.Empty;
        public virtual String Email { get; set; } = string.Empty;
        public virtual TipoPessoa TipoPessoa { get; set; } = TipoPessoa.PessoaJuridica;
        public virtual Cadastros.Pessoas.EnderecoDto Endereco { get; set; } = new Cadastros.Pessoas.EnderecoDtoNull();
    }
    /// <summary>
    /// Only the getters are overridden, so values assigned through the inherited setters land in
    /// base backing fields that these getters never read. Reads keep the defaults whatever is
    /// written.
    /// </summary>
    public class DadosAgropecuariosDtoNull : DadosAgropecuariosDto
    {
        public override Boolean GerarGrupoAgropecuario => false;
        public override TipoAgropecuario TipoAgropecuario => TipoAgropecuario.Defensivo;
        /// <summary>
        /// Each read builds a new DefensivoDtoNull, so two reads return different instances, and
        /// changes made to one are lost.
        /// </summary>
        public override DefensivoDto Defensivo => new DefensivoDtoNull();
        public override GuiaTransitoDto GuiaTransito => new GuiaTransitoDtoNull();
    }

    /// <summary>
    /// Like the other null subtype, this one only overrides getters, and Endereco returns a fresh
    /// EnderecoDtoNull on every read.
    /// </summary>
    public class DadosRetiradaDtoNull : DadosRetiradaDto
    {
        public override Boolean GerarGrupoF => false;
        public override String Nome => string.Empty;
        public override String CnpjCpf => string.Empty;
        public override String Ie => string.Empty;
        public override String Telefone => string.Empty;
        public override String Email => string.Empty;
        public override TipoPessoa TipoPessoa => TipoPessoa.PessoaJuridica;
        public override Cadastros.Pessoas.EnderecoDto Endereco => new Cadastros.Pessoas.EnderecoDtoNull(); 
    }
}
