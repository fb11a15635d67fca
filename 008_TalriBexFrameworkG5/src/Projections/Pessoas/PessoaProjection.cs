/*
 * Converts Pessoa registration models into PessoaConversao objects, one per person.
 * ProjectListModelAsConversao projects each Pessoa and returns the results as a list ordered by
 * Id. ProjectModelAsConversao first normalizes the Pessoa and classifies it, then creates a new
 * PessoaConversao in the static _pessoaConversao field. The private helpers then fill that same
 * instance with identity, vehicle, person-type, document, address, electronic-address, phone and
 * custom-field data. Every helper writes only into that field, so a helper may run only after
 * ProjectModelAsConversao has created the instance for the current person. The finished object is
 * validated before it is returned.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.FrameworkG5.Projections.Pessoas.Validations;
using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using TalriBex.ServiceG5.Objects.Pessoas;
using System;
using System.Collections.Generic;
using System.Linq;
using ConversorErrors = TalriBex.Framework.Errors.ErrorInfo;

namespace TalriBex.FrameworkG5.Projections.Pessoas
{
    public static class PessoaProjection
    {
        /// <summary>
        /// Working instance shared by every helper in the class. ProjectModelAsConversao replaces
        /// it with a new object per person, and the helpers mutate whatever it holds at the moment
        /// they run.
        /// </summary>
        static PessoaConversao _pessoaConversao;

        /// <summary>
        /// Select is lazy, so no projection runs until OrderBy and ToList enumerate the query. Each
        /// projected element is the instance held in _pessoaConversao at that moment, and a new one
        /// is created for the next person, so the list holds one distinct object per input. If any
        /// person fails, the exception from ProjectModelAsConversao propagates and no list is
        /// returned.
        /// </summary>
        public static IEnumerable<PessoaConversao> ProjectListModelAsConversao(this IEnumerable<Pessoa> pessoas)
        {
            return pessoas.Select(ProjectModelAsConversao)
                          .OrderBy(p => p.Id)
                          .ToList();
        }

        #region PRIVATE
        /// <summary>
        /// Mutates the input model before classification. It applies only when bit value 8192 is
        /// set in TipoCadastro and JuridicaId is zero or negative. Example: TipoCadastro 8193 gives
        /// 8193 &amp; 8192 = 8192 &gt; 0, so with JuridicaId 0 the branch runs. Any other bits in
        /// TipoCadastro are ignored by this check.
        /// </summary>
        static void ValidarPessoa(Pessoa pessoa)
        {
            if ((pessoa.TipoCadastro & 8192) > 0
                && pessoa.JuridicaId <= 0)
            {
                // Clears the individual-person data so that only the legal-entity branch has data
                // to project for this person.
                pessoa.Fisica = null;
                // Builds a minimal Juridica from the person's Nome. ValidaTipoCadastro later
                // receives pessoa.Juridica, so it sees this new object rather than a missing one.
                pessoa.Juridica = new Juridica() { NomeFantasia = pessoa.Nome };
            }
        }
        /// <summary>
        /// Method to project Model As Conversion Model
        /// </summary>
        /// <param name="pessoa">Model Info to transform</param>
        /// <returns>Returns Model Info transformed in Conversion Model</returns>
        static PessoaConversao ProjectModelAsConversao(this Pessoa pessoa)
        {
            // Any failure in normalization, classification, a setter or the final validation is
            // caught below and rethrown with the person's Id.
            try
            {
                // Must run first, because the TipoCadastro classification below reads
                // pessoa.Juridica, which this call may replace.
                ValidarPessoa(pessoa);

                var ClassificacaoPessoa = ValidarClassificacaoPessoa.ValidaClassificacaoPessoa(pessoa.TipoCalculo);

                // The registration-type result decides two things. It controls whether vehicles
                // are projected, and it is the only input used to derive the person type.
                var tipoCadastro = ValidarTipoCadastro.ValidaTipoCadastro(pessoa.TipoCadastro,
                                                                                                      pessoa.Juridica,
                                                                                                      pessoa.Colaborador,
                                                                                                      pessoa.Documentos);

                var tipoPessoa = ValidarTipoPessoa.ValidaTipoPessoa(tipoCadastro);

                // The classification, person type and registration type are fixed at construction.
                // All the setters below then fill this one instance.
                _pessoaConversao = new PessoaConversao(ClassificacaoPessoa, tipoPessoa, tipoCadastro);

                #region FOR INTEGRATION
                // Copies the basic fields onto the new instance. These setters run for every
                // person, whatever its type.
                _pessoaConversao.SetarId(pessoa.Id);
                _pessoaConversao.SetarAtivo(pessoa.Ativo);
                _pessoaConversao.SetarImagem(pessoa.Imagem);
                _pessoaConversao.SetarNome(pessoa.Nome);
                _pessoaConversao.SetarDiaAcerto(pessoa.DiaAcerto);
                _pessoaConversao.SetarObservacao(pessoa.Observacao);
                // Each Cliente value becomes null when the person has no Cliente. The fourth
                // argument is always 0.
                _pessoaConversao.SetarPessoaCliente(pessoa.Cliente?.DataUltimaVenda,
                                                                    pessoa.Cliente?.LimiteCredito,
                                                                    pessoa.Cliente?.TabelaPrecoId,
                                                                    0);
                _pessoaConversao.SetarPessoaFornecedor(pessoa.Fornecedor?.DataUltimaCompra);
                _pessoaConversao.SetarPessoaTransportadora();
                #endregion

                #region TRANSPORTADORAS
                // Vehicles are added only for registration types flagged as Transportadora. For
                // other types, pessoa.Veiculos is never read.
                if (tipoCadastro.Transportadora)
                    ProjectPessoaVeiculosModelAsConversao(pessoa.Veiculos);
                #endregion

                #region TIPOS PESSOA
                // The Fisica and Juridica checks are independent ifs. If the person type reports
                // both, both projections run on the same instance.
                if (tipoPessoa.Fisica)
                    ProjectPessoaFisicaModelAsConversao(pessoa, pessoa.Documentos);

                if (tipoPessoa.Juridica)
                    ProjectPessoaJuridicaModelAsConversao(pessoa.Juridica, pessoa.Convenio, pessoa.RedesAdministradoraCartao);
                #endregion

                #region INFORMACOES COMPLEMENTARES
                // Each complementary collection is only enumerated here, so it must be non-null.
                // When a collection is empty, its helper is skipped and none of its setters are
                // called.
                if (pessoa.Documentos.Any())
                    ProjectPessoaDocumentosModelAsConversao(pessoa.Documentos);

                if (pessoa.Enderecos.Any())
                    ProjectPessoaEnderecosModelAsConversao(pessoa.Enderecos);

                if (pessoa.EnderecosEletronicos.Any())
                    ProjectPessoaEnderecosEletronicosModelAsConversao(pessoa.EnderecosEletronicos);

                if (pessoa.Telefones.Any())
                    ProjectPessoaTelefonesModelAsConversao(pessoa.Telefones);

                if (pessoa.InformacoesCamposPersonalizados.Any())
                    ProjectPessoaInformacoesCamposPersonalizadosModelAsConversao(pessoa.InformacoesCamposPersonalizados);
                #endregion

                // Runs after every setter, so the validation sees the fully populated object.
                _pessoaConversao.ValidarPessoaConversao();

                return _pessoaConversao;
            }
            catch (Exception ex)
            {
                // Logs the source model before the exception is rethrown.
                ConversorErrors.GerarLog(pessoa);

                // The message gets the person's Id appended. For example, "X" becomes "X - Id
                // Pessoa - 42". The inner exception passed on is ex.InnerException, which may be
                // null, not ex itself.
                throw new Exception($"{ex.Message} - Id Pessoa - {pessoa.Id}", ex.InnerException);
            }
        }
        #endregion

        #region PRIVATE TIPOS PESSOAS
        /// <summary>
        /// Fills the individual-person sections from Fisica, Colaborador and the document list.
        /// Both Fisica and Colaborador may be null; every value then passes as null, and the IBGE
        /// code becomes 0.
        /// </summary>
        static void ProjectPessoaFisicaModelAsConversao(Pessoa pessoa,
                                                                                        IEnumerable<Documento> documentos)
        {
            var fisica = pessoa.Fisica;
            var colaborador = pessoa.Colaborador;

            // The null-conditional on fisica also stops the Sexo.GetNameEnum() call, so a null
            // Fisica yields a null sex name rather than an exception.
            _pessoaConversao.SetarPessoaFisica(fisica?.Apelido,
                                                                   fisica?.Conjuge,
                                                                   fisica?.DataNascimento,
                                                                   fisica?.Sexo.GetNameEnum(),
                                                                   fisica?.NomePai,
                                                                   fisica?.NomeMae,
                                                                   fisica?.Municipio?.CodigoIbge ?? 0);

            // Sets the Frentista code from Colaborador, or null when there is none.
            _pessoaConversao.SetarPessoaFrentista(colaborador?.CodigoFrentista);

            _pessoaConversao.SetarPessoaPaciente();

            _pessoaConversao.SetarPessoaEntregador();

            // The vendor section is the only one here that also receives the person's Id. Its
            // commission fields are the same Colaborador values passed to the technician section.
            _pessoaConversao.SetarPessoaVendedor(pessoa.Id,
                                                                      colaborador?.TipoDeComissao.GetNameEnum(),
                                                                      colaborador?.PercentualComissao,
                                                                      colaborador?.RegiaoAtuacao,
                                                                      colaborador?.BaseCalculoComissao);

            _pessoaConversao.SetarPessoaTecnico(colaborador?.TipoDeComissao.GetNameEnum(),
                                                                     colaborador?.PercentualComissao,
                                                                     colaborador?.RegiaoAtuacao,
                                                                     colaborador?.BaseCalculoComissao);

            #region TIPOS PESSOA POR DOCUMENTO
            // Each professional section takes the first document of its type in collection order.
            // Later documents of the same type are ignored.
            var documentoContabilista = documentos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Documento.CrcContabilista);
            _pessoaConversao.SetarPessoaContabilista(documentoContabilista?.Numero, documentoContabilista?.Uf?.Sigla);

            var documentoFarmaceutico = documentos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Documento.CrfFarmaceutico);
            _pessoaConversao.SetarPessoaFarmaceutico(documentoFarmaceutico?.Numero, documentoFarmaceutico?.Uf?.Sigla);

            // The prescriber takes the first document matching any of the four registration types,
            // in collection order. For example, with a CRO document listed before a CRM document,
            // the CRO one is chosen and its type name is passed along.
            var documentoPrescritor = documentos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Documento.CrmMedico ||
                                                                                                     x.Tipo == ServiceG5.Types.Documento.CroDentista ||
                                                                                                     x.Tipo == ServiceG5.Types.Documento.CrmvMedicoVeterinario ||
                                                                                                     x.Tipo == ServiceG5.Types.Documento.CrbFisioterapeuta);
            _pessoaConversao.SetarPessoaPrescritor(documentoPrescritor?.Tipo.GetNameEnum(), documentoPrescritor?.Numero, documentoPrescritor?.Uf?.Sigla);
            #endregion
        }

        /// <summary>
        /// Fills the legal-entity, agreement and card-network sections. Each argument may be null,
        /// which turns the corresponding values into null.
        /// </summary>
        static void ProjectPessoaJuridicaModelAsConversao(Juridica pessoaJuridica,
                                                                                          Convenio pessoaConvenio,
                                                                                          IEnumerable<RedeAdministradoraCartao> pessoaRedesAdministradoraCartao)
        {
            _pessoaConversao.SetarPessoaJuridica(pessoaJuridica?.NomeFantasia,
                                                                     pessoaJuridica?.NomeDoResponsavel);

            _pessoaConversao.SetarPessoaConvenio(pessoaConvenio?.PercentualDesconto);

            // Produces a lazy sequence of network descriptions, or null when the list itself is
            // null. The sequence is evaluated only when the setter enumerates it.
            var redes = pessoaRedesAdministradoraCartao?.Select(redes => redes.Descricao);
            _pessoaConversao.SetarPessoaAdministradoraDeCartao(redes);
        }
        #endregion

        #region PRIVATE INFORMACOES COMPLEMENTARES
        /// <summary>
        /// Looks up one document per type, always the first match in collection order. A type with
        /// no document passes null values to its setter.
        /// </summary>
        static void ProjectPessoaDocumentosModelAsConversao(IEnumerable<Documento> documentos)
        {
            var documentoCnpj = documentos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Documento.Cnpj);
            var documentoInscricaoEstadual = documentos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Documento.Ie);
            var documentoCpf = documentos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Documento.Cpf);
            var documentoRg = documentos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Documento.Rg);
            var documentoEstrangeiro = documentos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Documento.Estrangeiro);

            _pessoaConversao.SetarPessoaDocumentoCnpj(documentoCnpj?.Numero);

            _pessoaConversao.SetarPessoaDocumentoIe(documentoInscricaoEstadual?.Numero, documentoInscricaoEstadual?.Uf?.Sigla);

            _pessoaConversao.SetarPessoaDocumentoCpf(documentoCpf?.Numero);

            // The RG setter receives the number, issue date, state abbreviation and issuing body
            // of the first RG document.
            _pessoaConversao.SetarPessoaDocumentoRg(documentoRg?.Numero, documentoRg?.DataExpedicao, documentoRg?.Uf?.Sigla, documentoRg?.OrgaoEmissor);

            _pessoaConversao.SetarPessoaDocumentoEstrangeiro(documentoEstrangeiro?.Numero);

            var documentoCnh = documentos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Documento.Cnh);
            var documentoSuframa = documentos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Documento.CodigoSuframa);
            var documentoCadastroEspecificoInss = documentos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Documento.CadastroEspecificoInss);
            var documentoCarteiraTrabalhoPrevidenciaSocial = documentos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Documento.Ctps);

            // The CNH setter receives all seven license fields from the first CNH document, or
            // nulls when there is none.
            _pessoaConversao.SetarPessoaDocumentoCnh(documentoCnh?.Numero,
                                                                         documentoCnh?.Categoria,
                                                                         documentoCnh?.DataExpedicao,
                                                                         documentoCnh?.DataValidade,
                                                                         documentoCnh?.OrgaoEmissor,
                                                                         documentoCnh?.Serie,
                                                                         documentoCnh?.Uf?.Sigla);

            _pessoaConversao.SetarPessoaDocumentoSuframa(documentoSuframa?.Numero);

            _pessoaConversao.SetarPessoaDocumentoCadastroEspecificoInss(documentoCadastroEspecificoInss?.Numero);

            _pessoaConversao.SetarPessoaDocumentoCarteiraTrabalhoPrevidenciaSocial(documentoCarteiraTrabalhoPrevidenciaSocial?.Numero);
        }

        /// <summary>
        /// Picks the first address of each of the four kinds. An address is treated as foreign when
        /// its municipality's state abbreviation is "EX".
        /// </summary>
        static void ProjectPessoaEnderecosModelAsConversao(IEnumerable<Endereco> enderecos)
        {
            var enderecoPrincipal = enderecos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Endereco.Principal);
            // When the address or any link in the chain is null, the comparison is null == "EX",
            // which gives false, so a missing address counts as domestic.
            var enderecoPrincipalExterior = enderecoPrincipal?.Municipio?.Uf?.Sigla == "EX" ? true : false;

            var enderecoCobranca = enderecos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Endereco.Cobranca);
            var enderecoCobrancaExterior = enderecoCobranca?.Municipio?.Uf?.Sigla == "EX" ? true : false;

            var enderecoEntrega = enderecos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Endereco.Entrega);
            var enderecoEntregaExterior = enderecoEntrega?.Municipio?.Uf?.Sigla == "EX" ? true : false;

            var enderecoOrcamento = enderecos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Endereco.Orcamento);
            var enderecoOrcamentoExterior = enderecoOrcamento?.Municipio?.Uf?.Sigla == "EX" ? true : false;

            #region ENDERECO PRINCIPAL
            // Pais is always passed as an empty string. The country code comes from
            // Pais.CodigoBacen, and both numeric codes default to 0 when absent.
            _pessoaConversao.SetarPessoaEnderecoPrincipal(eExterior: enderecoPrincipalExterior,
                                                          Pais:         string.Empty,
                                                          Cep:          enderecoPrincipal?.Cep,
                                                          Logradouro:   enderecoPrincipal?.Logradouro,
                                                          Numero:       enderecoPrincipal?.Numero,
                                                          Complemento:  enderecoPrincipal?.Complemento,
                                                          Bairro:       enderecoPrincipal?.Bairro,
                                                          CodigoIbge:   enderecoPrincipal?.Municipio?.CodigoIbge ?? 0,
                                                          PaisCodIbge:  enderecoPrincipal?.Pais?.CodigoBacen ?? 0);
            #endregion

            #region ENDERECO COBRANCA
            // The billing address follows the same rules as the main one: empty country name,
            // codes defaulting to 0.
            _pessoaConversao.SetarPessoaEnderecoCobranca(eExterior: enderecoCobrancaExterior,
                                                         Pais:         string.Empty,
                                                         Cep:          enderecoCobranca?.Cep,
                                                         Logradouro:   enderecoCobranca?.Logradouro,
                                                         Numero:       enderecoCobranca?.Numero,
                                                         Complemento:  enderecoCobranca?.Complemento,
                                                         Bairro:       enderecoCobranca?.Bairro,
                                                         CodigoIbge:   enderecoCobranca?.Municipio?.CodigoIbge ?? 0,
                                                         PaisCodIbge:  enderecoCobranca?.Pais?.CodigoBacen ?? 0);
            #endregion

            #region ENDERECO ENTREGANFE
            // The delivery address follows the same rules, with values taken from the first
            // Entrega-type address.
            _pessoaConversao.SetarPessoaEnderecoEntrega(eExterior: enderecoEntregaExterior,
                                                        Pais:         string.Empty,
                                                        Cep:          enderecoEntrega?.Cep,
                                                        Logradouro:   enderecoEntrega?.Logradouro,
                                                        Numero:       enderecoEntrega?.Numero,
                                                        Complemento:  enderecoEntrega?.Complemento,
                                                        Bairro:       enderecoEntrega?.Bairro,
                                                        CodigoIbge:   enderecoEntrega?.Municipio?.CodigoIbge ?? 0,
                                                        PaisCodIbge:  enderecoEntrega?.Pais?.CodigoBacen ?? 0);
            #endregion

            #region ENDERECO ORCAMENTO
            // The quote address follows the same rules, with values taken from the first
            // Orcamento-type address.
            _pessoaConversao.SetarPessoaEnderecoOrcamento(eExterior: enderecoOrcamentoExterior,
                                                          Pais:         string.Empty,
                                                          Cep:          enderecoOrcamento?.Cep,
                                                          Logradouro:   enderecoOrcamento?.Logradouro,
                                                          Numero:       enderecoOrcamento?.Numero,
                                                          Complemento:  enderecoOrcamento?.Complemento,
                                                          Bairro:       enderecoOrcamento?.Bairro,
                                                          CodigoIbge:   enderecoOrcamento?.Municipio?.CodigoIbge ?? 0,
                                                          PaisCodIbge:  enderecoOrcamento?.Pais?.CodigoBacen ?? 0);
            #endregion
        }

        /// <summary>
        /// E-mails are matched on both Tipo and Funcao, while social links and the site are matched
        /// on Tipo alone.
        /// </summary>
        static void ProjectPessoaEnderecosEletronicosModelAsConversao(IEnumerable<EnderecoEletronico> enderecosEletronicos)
        {
            #region PESSOA E-MAIL
            // Principal, billing, commercial and quote e-mails each keep only the first match.
            var principal = enderecosEletronicos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.EnderecoEletronico.Email && x.Funcao == ServiceG5.Types.FuncaoEnderecoEletronico.Principal);
            var principalCobranca = enderecosEletronicos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.EnderecoEletronico.Email && x.Funcao == ServiceG5.Types.FuncaoEnderecoEletronico.Cobranca);
            var principalComercial = enderecosEletronicos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.EnderecoEletronico.Email && x.Funcao == ServiceG5.Types.FuncaoEnderecoEletronico.Comercial);
            var principalOrcamento = enderecosEletronicos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.EnderecoEletronico.Email && x.Funcao == ServiceG5.Types.FuncaoEnderecoEletronico.Orcamento);
            // Every NFe e-mail is kept, not just the first. The Where and the Select passed below
            // stay deferred until the setter enumerates them.
            var principalNfe = enderecosEletronicos.Where(x => x.Tipo == ServiceG5.Types.EnderecoEletronico.Email && x.Funcao == ServiceG5.Types.FuncaoEnderecoEletronico.Nfe);

            _pessoaConversao.SetarPessoaEmailPrincipal(principal?.Endereco);
            _pessoaConversao.SetarPessoaEmailCobranca(principalCobranca?.Endereco);
            _pessoaConversao.SetarPessoaEmailComercial(principalComercial?.Endereco);
            _pessoaConversao.SetarPessoaEmailOrcamento(principalOrcamento?.Endereco);
            _pessoaConversao.SetarPessoaEmailsNfe(principalNfe.Select(x => x.Endereco));
            #endregion

            #region PESSOA SITE E REDES SOCIAIS
            // For each network, the first entry of that type is used, whatever its Funcao.
            var facebook = enderecosEletronicos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.EnderecoEletronico.Facebook);
            var google = enderecosEletronicos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.EnderecoEletronico.Google);
            var twitter = enderecosEletronicos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.EnderecoEletronico.Twitter);
            var likedIn = enderecosEletronicos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.EnderecoEletronico.LinkedIn);
            var site = enderecosEletronicos.FirstOrDefault(x => x.Tipo == ServiceG5.Types.EnderecoEletronico.Site);

            _pessoaConversao.SetarPessoaFacebook(facebook?.Endereco);
            _pessoaConversao.SetarPessoaGooglePlus(google?.Endereco);
            _pessoaConversao.SetarPessoaTwitter(twitter?.Endereco);
            _pessoaConversao.SetarPessoaLinkedIn(likedIn?.Endereco);
            _pessoaConversao.SetarPessoaSite(site?.Endereco);
            #endregion
        }

        /// <summary>
        /// Takes the first phone of each type and passes its trimmed number, contact, an empty
        /// string and its extension.
        /// </summary>
        static void ProjectPessoaTelefonesModelAsConversao(IEnumerable<Telefone> telefones)
        {
            var principal = telefones.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Telefone.Principal);
            var celular = telefones.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Telefone.Celular);
            // The variable named trabalho actually holds the first Residencial phone, and it feeds
            // the residential setter.
            var trabalho = telefones.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Telefone.Residencial);
            var comercial = telefones.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Telefone.Comercial);
            var fax = telefones.FirstOrDefault(x => x.Tipo == ServiceG5.Types.Telefone.Fax);

            // When the phone is missing, the ?. chain yields null without calling Trim. When the
            // phone exists, Numero must be non-null for Trim to succeed.
            _pessoaConversao.SetarPessoaTelefonePrincipal(principal?.Numero.Trim(),
                                                                                principal?.Contato,
                                                                                string.Empty,
                                                                                principal?.Ramal);

            // The mobile phone uses the same argument pattern: trimmed number, contact, empty
            // string and extension.
            _pessoaConversao.SetarPessoaTelefoneCelular(celular?.Numero.Trim(),
                                                                              celular?.Contato,
                                                                              string.Empty,
                                                                              celular?.Ramal);

            // Residential values come from the variable trabalho.
            _pessoaConversao.SetarPessoaTelefoneResidencial(trabalho?.Numero.Trim(),
                                                                                      trabalho?.Contato,
                                                                                      string.Empty,
                                                                                      trabalho?.Ramal);

            // Uses the first Comercial phone, with the same argument pattern.
            _pessoaConversao.SetarPessoaTelefoneComercial(comercial?.Numero.Trim(),
                                                                                    comercial?.Contato,
                                                                                    string.Empty,
                                                                                    comercial?.Ramal);

            // Uses the first Fax phone, with the same argument pattern.
            _pessoaConversao.SetarPessoaTelefoneFax(fax?.Numero.Trim(),
                                                                          fax?.Contato,
                                                                          string.Empty,
                                                                          fax?.Ramal);
        }

        /// <summary>
        /// Adds one vehicle entry per item, in collection order, with no de-duplication.
        /// </summary>
        static void ProjectPessoaVeiculosModelAsConversao(IEnumerable<Veiculo> veiculos)
        {
            foreach (var veiculo in veiculos)
            {
                // Uf is dereferenced without a null check. A vehicle with a null Uf therefore
                // throws, and the error reaches the catch in ProjectModelAsConversao.
                _pessoaConversao.AdicionarVeiculo(veiculo.Placa,
                                                                      veiculo.Antt,
                                                                      veiculo.Uf.Sigla);
            }
        }

        /// <summary>
        /// Custom-field values whose CampoPersonalizado is null are skipped. Every other entry is
        /// added in collection order, using the field's Id and its Impresso flag.
        /// </summary>
        static void ProjectPessoaInformacoesCamposPersonalizadosModelAsConversao(IEnumerable<InformacaoCampoPersonalizado> informacoesCamposPersonalizados)
        {
            var informacoes = informacoesCamposPersonalizados.Where(i => i.CampoPersonalizado != null);

            foreach (var informacao in informacoes)
            {
                _pessoaConversao.AdicionarCampoPersonalizado(informacao.Informacao,
                                                                                     informacao.CampoPersonalizado.Id,
                                                                                     informacao.CampoPersonalizado.Impresso);
            }
        }
        #endregion
    }
}
