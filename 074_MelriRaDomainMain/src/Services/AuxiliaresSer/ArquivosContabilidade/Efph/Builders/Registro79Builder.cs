/*
 * Builds a participant record (Registro79) for an accounting export from a person's registration
 * data. A caller starts with Criar, supplies the person through ComPessoa, then calls
 * CriarRegistro79, which copies name, tax ids, address, phone, trade name and country code into
 * the record through chained calls on RegistroParticipante. ComPessoa sets the person on the
 * current builder and returns a new builder that holds the same person.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro79Builder
    {
        /// <summary>
        /// Stays null until ComPessoa is called, and CriarRegistro79 then returns null.
        /// </summary>
        public virtual MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa Pessoa { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro79Builder()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro79Builder(MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa pessoa)
      : this()
        {
            this.Pessoa = pessoa;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro79Builder Build()
        {
            // Only Pessoa is carried into the new builder.
            return new Registro79Builder(this.Pessoa);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro79Builder Criar()
        {
            return new Registro79Builder();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro79Builder ComPessoa(MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa pessoa)
        {
            this.Pessoa = pessoa;
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro79 CriarRegistro79()
        {
            if (this.Pessoa.IsNull())
                return (Registro79)null;
            // The CpfCnpj value goes through RemoveCaracteresAlfanumerico before it is stored as
            // the inscription.
            Registro79 registro79 = ((RegistroParticipante<Registro79>)((RegistroParticipante<Registro79>)RegistroParticipante<Registro79>.Criar()).ComNome(this.Pessoa.Nome)).ComInscricao(this.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico());
            // With no Carteira or no Ie, the state registration is passed as null.
            IE ie = this.Pessoa.Carteira?.Ie;
            string inscricaoEstadual = ie?.Numero;
            Registro79 registro79_1 = ((RegistroParticipante<Registro79>)((RegistroParticipante<Registro79>)((RegistroParticipante<Registro79>)registro79).ComInscricaoEstadual(inscricaoEstadual)).ComEndereco(this.Pessoa.Carteira.EnderecoPrincipal.Logradouro)).ComBairro(this.Pessoa.Carteira.EnderecoPrincipal.Bairro);
            // If EnderecoPrincipalNacional is null, both CEP and municipality stay null; otherwise
            // the CEP is reduced with ApenasNumeros.
            string cep = this.Pessoa.Carteira.EnderecoPrincipalNacional?.Cep?.ApenasNumeros();
            Registro79 registro79_2 = ((RegistroParticipante<Registro79>)registro79_1).ComCep(cep);
            string municipio = this.Pessoa.Carteira.EnderecoPrincipalNacional?.Municipio?.Nome;
            // The accounting code is always 0 and CEI/NIT is always null here.
            Registro79 registro79_3 = ((RegistroParticipante<Registro79>)((RegistroParticipante<Registro79>)((RegistroParticipante<Registro79>)registro79_2).ComMunicipio(municipio)).ComCodigoContabil(0)).ComCeiNit((string)null);
            // The legal-entity registration takes priority, and the natural-person one is the
            // fallback. For example, a Fisica with a null RegistroMunicipal yields an empty string
            // rather than null.
            Juridica juridica = this.Pessoa.To<Juridica>();
            string inscricaoMunicipal = juridica?.RegistroMunicipal;
            if (inscricaoMunicipal == null)
            {
                Fisica fisica = this.Pessoa.To<Fisica>();
                inscricaoMunicipal = fisica?.RegistroMunicipal ?? string.Empty;
            }
            Registro79 registro79_4 = ((RegistroParticipante<Registro79>)registro79_3).ComInscricaoMunicipal(inscricaoMunicipal);
            string telefone = this.Pessoa.Carteira.TelefonePrincipal?.Numero;
            Registro79 registro79_5 = ((RegistroParticipante<Registro79>)registro79_4).ComTelefone(telefone);
            // Only a Juridica supplies a trade name; any other person gets null.
            Juridica juridica1 = this.Pessoa.To<Juridica>();
            string nomeFantasia = juridica1?.NomeFantasia;
            // The country code is the CodigoBacen of the country returned by Carteira.ObterPais.
            return ((RegistroParticipante<Registro79>)((RegistroParticipante<Registro79>)registro79_5).ComNomeFantasia(nomeFantasia)).ComCodigoPais(this.Pessoa.Carteira.ObterPais().CodigoBacen);
        }
    }
}
