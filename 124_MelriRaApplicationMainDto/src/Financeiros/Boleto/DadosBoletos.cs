/*
 * Describes a party on a bank slip (company or payer) by tax id, name, trade name, billing
 * address, billing e-mail and a no-protest flag, plus a null-object subclass. The base class
 * starts every text field as an empty string and every nested object as its own null-object type.
 * The subclass overrides only the getters, so it always reads as an empty party.
 */
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Financeiros.Boleto
{
    /// <summary>
    /// Lets a data contract serializer accept a PessoaBoletoDtoNull instance wherever a
    /// PessoaBoletoDto is declared.
    /// </summary>
    [KnownType(typeof(PessoaBoletoDtoNull))]
    public class PessoaBoletoDto
    {
        public virtual string CpfCnpj
        {
            get => cpfCnpj;
            set => cpfCnpj = value;
        }

        public virtual string CpfCnpjFormatado
        {
            get => cpfCnpjFormatado;
            set => cpfCnpjFormatado = value;
        }

        public virtual string Nome
        {
            get => nome;
            set => nome = value;
        }

        public virtual string Fantasia
        {
            get => fantasia;
            set => fantasia = value;
        }

        public virtual EnderecoDto EnderecoCobranca
        {
            get => enderecoCobranca;
            set => enderecoCobranca = value;
        }

        public virtual EnderecoEletronicoDto EmailCobranca
        {
            get => emailCobranca;
            set => emailCobranca = value;
        }

        public virtual bool NaoProtestar { get; set; }

        private string cpfCnpj = string.Empty;
        private string cpfCnpjFormatado = string.Empty;
        private string nome = string.Empty;
        private string fantasia = string.Empty;
        /// <summary>
        /// The address and e-mail start as their null-object types, so a caller can read e.g.
        /// EnderecoCobranca without a null check even when nothing was assigned.
        /// </summary>
        private EnderecoDto enderecoCobranca = new EnderecoDtoNull();
        private EnderecoEletronicoDto emailCobranca = new EnderecoEletronicoDtoNull();
    }

    /// <summary>
    /// Each override replaces only the getter; the inherited setters still store into the base
    /// fields, but reads keep returning empty or false, so values written to this object are never
    /// seen.
    /// </summary>
    public class PessoaBoletoDtoNull : PessoaBoletoDto
    {
        public override string CpfCnpj
        {
            get => string.Empty;
        }

        public override string CpfCnpjFormatado
        {
            get => string.Empty;
        }

        public override string Nome
        {
            get => string.Empty;
        }

        public override string Fantasia
        {
            get => string.Empty;
        }

        public override EnderecoDto EnderecoCobranca
        {
            // A new EnderecoDtoNull is built on every read, so two reads are not the same
            // reference, and changes made to the returned object are dropped.
            get => new EnderecoDtoNull();
        }

        public override EnderecoEletronicoDto EmailCobranca
        {
            get => new EnderecoEletronicoDtoNull();
        }

        public override bool NaoProtestar { get => false; }
    }
}
