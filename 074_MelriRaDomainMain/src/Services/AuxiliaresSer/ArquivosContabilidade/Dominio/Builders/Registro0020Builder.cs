/*
 * Builds a supplier record of type Registro0020 from a historical person snapshot and adds it to
 * the file held by the ArquivoDominioBuilder singleton. Callers set the supplier and movement date
 * through the fluent Com methods, then call AdicionarRegistro0020. When the file already holds a
 * record for the same CPF/CNPJ, that record is replaced, and the old and new values of a fixed set
 * of properties are compared through reflection so that each difference is attached as a
 * Registro0021 entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders {

    public class Registro0020Builder {

        /// <summary>
        /// Historical snapshot the record is built from; while it is null, AdicionarRegistro0020
        /// adds nothing.
        /// </summary>
        public virtual PessoaHistorico Fornecedor { get; protected set; }
        /// <summary>
        /// Used as the change date on each Registro0021 produced when an existing record is
        /// replaced.
        /// </summary>
        public virtual DateTime DataMovimentacao { get; protected set; }

        private Registro0020Builder() {}
        private Registro0020Builder(PessoaHistorico fornecedor, DateTime datamovimentacao) {
            Fornecedor = fornecedor;
            DataMovimentacao = datamovimentacao;
        }

        /// <summary>
        /// Returns one Registro0021 per tracked property whose string form differs between the two
        /// objects, or null when their runtime types differ. For example, an old Bairro of "Centro"
        /// and a new one of "Jardim" yield one entry with ValorAnterior "Centro" and ValorPosterior
        /// "Jardim".
        /// </summary>
        private static IEnumerable<Registro0021> ObterRegistros0021(object novoObjeto, object antigoObjeto, DateTime dataMovimenacao) {
            // Maps each tracked property name to its change code; properties not listed here, such
            // as phone or e-mail, never produce a change entry.
            var campos = new Dictionary<string, CampoAlteracao> {

                {"RazaoSocial", CampoAlteracao.RazaoSocial},
                {"Endereco", CampoAlteracao.Endereco},
                {"Complemento", CampoAlteracao.Complemento},
                {"Numero", CampoAlteracao.Numero},
                {"Bairro", CampoAlteracao.Bairro},
                {"CodigoMunicipio", CampoAlteracao.CodigoMunicipio},
                {"CodigoPais", CampoAlteracao.CodigoPais},
                {"InscricaoEstadual", CampoAlteracao.InscricaoEstadual},
                {"InscricaoSuframa", CampoAlteracao.InscricaoSuframa},
                {"Inscricao", CampoAlteracao.Inscricao}

            };
            var tipo = novoObjeto.GetType();

            var velhoType = antigoObjeto.GetType();
            if (tipo != velhoType) return null;

            // Filtering by name first guarantees that campos[...] below finds its key; values are
            // compared after HelperObject.ToStringOrEmpty, so only differing text counts as a
            // change.
            return tipo.GetProperties()
                .Where(prop => HelperBool.In(prop.Name, campos.Keys.ToArray()))
                .Select(propriedade => new {
                    propriedade,
                    novoValor = HelperObject.ToStringOrEmpty(propriedade.GetValue(novoObjeto, null))
                })
                .Select(a => new {
                    a,
                    velhoValor = HelperObject.ToStringOrEmpty(velhoType.GetProperty(a.propriedade.Name).GetValue(antigoObjeto, null))
                })
                .Where(a => !a.velhoValor.Equals(a.a.novoValor))
                .Select(a => Registro0021.Criar()
                    .ComCampoAlterado(campos[a.a.propriedade.Name])
                    .ComDataAlteracao(dataMovimenacao)
                    .ComValorAnterior(a.velhoValor)
                    .ComValorPosterior(a.a.novoValor))
                .ToList();
        }

        /// <summary>
        /// Copies the current supplier and date into a fresh instance, so each Com method sets the
        /// value on this instance and then returns a copy carrying it.
        /// </summary>
        protected virtual Registro0020Builder Build() {
            return new Registro0020Builder(Fornecedor, DataMovimentacao);
        }

        public static Registro0020Builder Criar() {
            return new Registro0020Builder();
        }

        public virtual Registro0020Builder ComFornecedor(PessoaHistorico fornecedor) {
            Fornecedor = fornecedor;
            return Build();
        }

        public virtual Registro0020Builder ComDataMovimentacao(DateTime datamovimentacao) {
            DataMovimentacao = datamovimentacao;
            return Build();
        }

        /// <summary>
        /// Fornecedor must be set first; DataMovimentacao only matters when the file already has a
        /// record for the same document.
        /// </summary>
        public virtual void AdicionarRegistro0020()
        {
            if (HelperObject.IsNull(Fornecedor)) return;

            // The registration fetched here supplies the nickname, phones, fax, registration date
            // and ICMS classification used below.
            var pessoaArquivo = ArquivoDominioBuilder.GetInstance().ActionObterPessoaPorId(Fornecedor.PessoaReferencia);
            // The nickname falls back from the individual's Apelido to the company's NomeFantasia
            // to the plain name, and the municipality code becomes 0 when no municipality is set.
            var r0020 = Registro0020.Criar()
                .ComInscricao(Fornecedor.CpfCnpj.RemoveCaracteresAlfanumerico())
                .ComRazaoSocial(Fornecedor.Nome)
                .ComApelido(HelperObject.To<Fisica>(pessoaArquivo)?.Apelido ?? HelperObject.To<JuridicaHistorico>(Fornecedor)?.NomeFantasia ?? Fornecedor.Nome)
                .ComEndereco(Fornecedor.EnderecoPrincipal.Logradouro)
                .ComNumero(Fornecedor.EnderecoPrincipal.Numero)
                .ComComplemento(Fornecedor.EnderecoPrincipal.Complemento)
                .ComBairro(Fornecedor.EnderecoPrincipal.Bairro)
                .ComCodigoMunicipio(Fornecedor.EnderecoPrincipal.Municipio?.CodigoIbge ?? 0)
                .ComUF(Fornecedor.EnderecoPrincipal.ObterSiglaUf())
                .ComCodigoPais(Fornecedor.EnderecoPrincipal.ObterPais().CodigoBacen)
                .ComCEP(Fornecedor.EnderecoPrincipal.Cep)
                .ComInscricaoEstadual(HelperObject.To<JuridicaHistorico>(Fornecedor)?.Ie)
                .ComInscricaoMunicipal(HelperObject.To<JuridicaHistorico>(Fornecedor)?.RegistroMunicipal ?? HelperObject.To<FisicaHistorico>(Fornecedor)?.RegistroMunicipal ?? string.Empty)
                .ComInscricaoSuframa(HelperObject.To<JuridicaHistorico>(Fornecedor)?.Suframa)
                .ComDDD(pessoaArquivo.Carteira.ObterDDDTelefonePrincipal())
                .ComTelefone(pessoaArquivo.Carteira.ObterTelefonePrincipalSemDDD())
                .ComFax(pessoaArquivo.Carteira.TelefoneFax?.Numero)
                .ComDataCadastro(pessoaArquivo.DataInclusao)
                .ComContaContabil(null)
                .ComContaContabilFornecedor(null)
                .ComAgropecuario(false)
                .ComNaturezaJuridica("7")
                .ComRegimeApuracao("O")
                .ComContribuinteIcms(HelperObject.IsNot<NaoContribuinte>(pessoaArquivo.Classificacao))
                .ComAliquotaIcms(0m)
                .ComCategoriaEstabelecimento(null)
                .ComInscricaoEstadualST(null)
                .ComEmail(Fornecedor.EmailPrincipal)
                .ComInterdependenciaComPessoa(null)
                .ComContribuinteCPRB("Não")
                .ComProcessoAdministrativoJudicial(null);

            // The previous record is looked up by the registration's CPF/CNPJ as processed by
            // RemoveCaracteresAlfanumerico.
            var r0020Existente = ArquivoDominioBuilder.GetInstance().GetArquivo().ObterRegistro0020(pessoaArquivo.CpfCnpj.RemoveCaracteresAlfanumerico());
            // Removing the previous record before adding the new one leaves one record per
            // document, with the new one carrying its changes against the old.
            if (HelperObject.IsNotNull(r0020Existente)) {
                ArquivoDominioBuilder.GetInstance().GetArquivo().RemoverRegistro0020(r0020Existente);
                r0020.ComRegistro0021(ObterRegistros0021(r0020, r0020Existente, DataMovimentacao));
            }

            ArquivoDominioBuilder.GetInstance().GetArquivo().AdicionarRegistro0020(r0020);
        }

    }
}
