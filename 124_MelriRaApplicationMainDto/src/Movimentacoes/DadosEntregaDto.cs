/*
 * Holds the delivery contact data for a movement: CnpjCpfIdEstrangeiro, Ie, email, phone, name,
 * address and person type. Every field starts as an empty string or a null-object address, so a
 * fresh instance never returns null. DadosEntregaDtoNull overrides each getter with a fixed empty
 * value. The KnownType attribute lets a data-contract serializer accept that subtype wherever
 * DadosEntregaDto is declared.
 */
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof (DadosEntregaDtoNull))]
    public class DadosEntregaDto
    {
        string cnpjCpfIdEstrangeiro = string.Empty;

        public virtual string CnpjCpfIdEstrangeiro
        {
            get { return cnpjCpfIdEstrangeiro; }
            set { cnpjCpfIdEstrangeiro = value; }
        }

        string ie = string.Empty;

        public virtual string Ie
        {
            get { return ie; }
            set { ie = value; }
        }

        string email = string.Empty;

        public virtual string Email
        {
            get { return email; }
            set { email = value; }
        }

        string telefone = string.Empty;

        public virtual string Telefone
        {
            get { return telefone; }
            set { telefone = value; }
        }

        string nome = string.Empty;

        public virtual string Nome
        {
            get { return nome; }
            set { nome = value; }
        }

        /// <summary>
        /// Starts as EnderecoDtoNull so callers can read address members without a null check. The
        /// setter stores whatever it is given, null included.
        /// </summary>
        EnderecoDto _endereco = new EnderecoDtoNull();

        public virtual EnderecoDto Endereco
        {
            get { return _endereco; }
            set { _endereco = value; }
        }
        
        /// <summary>
        /// New instances are treated as an individual unless the caller sets another type.
        /// </summary>
        public virtual TipoPessoa TipoPessoa { get; set; } = TipoPessoa.PessoaFisica;
    }

    /// <summary>
    /// Only the getters are overridden, so the inherited setters still write the base fields. For
    /// example, setting Nome to "Ana" stores it, but Nome still reads back as an empty string.
    /// </summary>
    public class DadosEntregaDtoNull : DadosEntregaDto
    {
        public override TipoPessoa TipoPessoa
        {
            get { return TipoPessoa.PessoaFisica; }
        }

        public override string CnpjCpfIdEstrangeiro
        {
            get { return string.Empty; }
        }

        public override string Ie
        {
            get { return string.Empty; }
        }

        public override string Email
        {
            get { return string.Empty; }
        }

        public override string Telefone
        {
            get { return string.Empty; }
        }

        public override string Nome
        {
            get { return string.Empty; }
        }

        public override EnderecoDto Endereco
        {
            // Builds a new EnderecoDtoNull on every read, so two reads never return the same
            // reference.
            get { return new EnderecoDtoNull(); }
        }
    }
}
