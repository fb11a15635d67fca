/*
 * Maps people fetched by reference into Par records for the Fortes Fiscal export. A caller takes
 * the shared instance from GetInstance, sets the lookup function, adds references and then
 * enumerates Build. Build hands the collected reference list to the lookup function and turns each
 * returned Pessoa into one Par. The reference list and lookup function live on the single static
 * instance, so they persist between callers.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;


namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes
{
    public class ParticipanteBuilder
    {
        /// <summary>
        /// Created on the first GetInstance call; every caller then shares its reference list and
        /// lookup function.
        /// </summary>
        private static ParticipanteBuilder _participanteBuilder;
        private readonly IList<string> _participanteReferencia;
        public virtual Func<IEnumerable<string>, IEnumerable<Pessoa>> ActionObterPessoas { get; protected set; }

        private ParticipanteBuilder()
        {
            _participanteReferencia = new List<string>();
        }

        public static ParticipanteBuilder GetInstance()
        {
            return _participanteBuilder ?? (_participanteBuilder = new ParticipanteBuilder());            
        }

        public virtual ParticipanteBuilder ComActionObterPessoas(Func<IEnumerable<string>, IEnumerable<Pessoa>> actionObterPessoas)
        {
            ActionObterPessoas = actionObterPessoas;
            return this;
        }

        public virtual ParticipanteBuilder AdicionarParticipanteReferencia(string participanteReferencia)
        {
            // Duplicates are ignored, so adding "A", "B", "A" leaves two entries; the builder is
            // returned either way so calls can chain.
            if (_participanteReferencia.Contains(participanteReferencia))
                return this;

            _participanteReferencia.Add(participanteReferencia);
            return this;
        }

        public virtual IEnumerable<Par> Build()
        {
            // ActionObterPessoas must be set before enumerating; a null delegate throws here.
            // Because Build is an iterator, the lookup runs only when enumeration starts, and
            // again on every new enumeration.
            var pessoas = ActionObterPessoas(_participanteReferencia);
            foreach (var pessoa in pessoas)
            {
                // Digits only, or null when the Carteira, main phone or number is missing.
                var telefone = pessoa.Carteira?.TelefonePrincipal?.Numero?.ApenasNumeros();
                // The ISS, DIEF, DIC, DEMMS and similar flags are fixed to false and the account
                // fields to empty. CEP falls back to 0 when there is no Carteira. A phone with
                // more than nine digits is split into DDD and number; a shorter one goes whole
                // into the telephone with a null DDD.
                var par = Par.Criar()
                    .ComCodigo(pessoa.Id.Increment)
                    .ComNome(pessoa.Nome.ToStringEmptyWhenNull())
                    .ComCnpjCpf(pessoa.CpfCnpj.ToStringEmptyWhenNull())
                    .ComInscricaoEstadual(pessoa.ObterIe().ToStringEmptyWhenNull())
                    .ComInformaIssDigital(false)
                    .ComInformaDief(false)
                    .ComInformaDic(false)
                    .ComInformaDemms(false)
                    .ComOrgaoPublico(pessoa.Classificacao.Is<Publico>())
                    .ComInformaLivroEletronico(false)
                    .ComFornecedorProdutoPrimario(false)
                    .ComSociedadeSimples(false)
                    .ComCep(pessoa.Carteira?.ObterCepCodigoPostalEnderecoPrincipal().ApenasNumeros().TryParseInteiro() ?? 0)
                    .ComDDD(telefone?.Length > 9 ? telefone.CopiarTexto(3) : null)
                    .ComTelefone(telefone?.Length > 9 ? telefone.CopiarTexto(3, 9, true) : telefone)
                    .ComSubstitutoIss(false)
                    .ComContaRemetentePrestador(string.Empty)
                    .ComContaDestinatarioTomador(string.Empty)
                    .ComIndicadorIcms(pessoa.ObterIndicardoIcmsArquivoFortesFiscal())
                    .ComEmail(pessoa.Carteira?.EmailPrincipal?.Endereco.ToStringEmptyWhenNull())
                    .ComHospitais(false)
                    .ComCprb(false);

                // Street, number, complement and district are set only when a main address exists;
                // an unparsable street number falls back to 0.
                if (pessoa.Carteira?.EnderecoPrincipal != null)
                {
                    par.ComLogradouro(pessoa.Carteira?.EnderecoPrincipal?.Logradouro?.ToStringEmptyWhenNull());
                    par.ComNumero(pessoa.Carteira?.EnderecoPrincipal?.Numero.TryParseInteiro() ?? 0);
                    par.ComComplemento(pessoa.Carteira?.EnderecoPrincipal?.Complemento?.ToStringEmptyWhenNull());
                    par.ComBairro(pessoa.Carteira?.EnderecoPrincipal?.Bairro);
                }

                // The national address supplies the UF, the IBGE municipality code and the BACEN
                // country code, with 0 for any missing link.
                if (pessoa.Carteira?.EnderecoPrincipalNacional != null)
                {
                    par.ComUf(pessoa.Carteira?.EnderecoPrincipalNacional.Municipio.Uf.Sigla);
                    par.ComMunicipio(pessoa.Carteira?.EnderecoPrincipalNacional?.Municipio?.CodigoIbge ?? 0);
                    par.ComPais(pessoa.Carteira?.EnderecoPrincipalNacional?.Municipio?.Uf?.Pais?.CodigoBacen ?? 0);
                }

                // A foreign main address sets the country from its own BACEN code, and since it
                // runs last it overrides any value set above.
                pessoa.Carteira?.EnderecoPrincipal?.ToDo<EnderecoExterior>(exterior =>
                {
                    par.ComPais(exterior.Pais.CodigoBacen);
                });

                // Legal-entity fields; Administradora is true whenever a card administrator is
                // linked.
                pessoa.ToDo<Juridica>(juridica =>
                {
                    par.ComInscricaoMunicipal(juridica.RegistroMunicipal);
                    par.ComSuframa(juridica.Suframa);
                    par.ComAdministradora(juridica.AdministradoraCartao != null);
                });

                pessoa.ToDo<Emitente>(emitente =>
                {
                    par.ComCnae21(emitente.CNAE);
                });

                // One Par per Pessoa, yielded lazily.
                yield return par;
            }
        }
    }
}
