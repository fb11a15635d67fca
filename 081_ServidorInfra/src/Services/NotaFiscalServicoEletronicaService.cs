/*
 * Keeps NFS-e (electronic service invoice) settings current for active issuer people (emitentes),
 * saving results into each one's server configuration. Each public method either takes one
 * PessoaDto or, when given null, loads every active emitente and projects them to DTOs. Emitentes
 * whose integration settings do not enable service-invoice transmission are skipped. The
 * national-environment check parses an XML fragment out of an app-service response; the
 * municipal-parameters lookup calls the ApiZenrizo API by IBGE code. Failures are mostly swallowed
 * and turned into a "NÃO" text or null instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo.Classes;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Servidor.Infra.Interfaces;
using ParametrosNfse = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.ParametrosNfse;
using ParametrosNfseConsulta = MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo.Classes.ParametrosNfse;

namespace Servidor.Infra.Services
{
    public class NotaFiscalServicoEletronicaService : INotaFiscalServicoEletronicaService
    {
        #region Atributos

        /// <summary>
        /// Dependencies are resolved once in the constructor through IInstanciaService rather than
        /// injected directly; the read repository for ConfiguracaoServidor and the generic write
        /// repository are used as a get-modify-update pair on the same entity.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryBaseWrite<ConfiguracaoServidor> _configuracaoServidorRepositoryWrite;
        private readonly INotaFiscalServicoEletronicaAppService _notaFiscalServicoEletronicaAppService;
        private readonly INotaFiscalServicoEletronicaNacionalAppService _notaFiscalServicoEletronicaNacionalAppService;

        #endregion

        #region Construtor

        public NotaFiscalServicoEletronicaService(IInstanciaService instanciaService)
        {
            _configuracaoServidorRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>();
            _configuracaoServidorRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<ConfiguracaoServidor>>();
            _pessoaRepositoryRead = instanciaService.RetornarInstancia<IPessoaRepositoryRead>();
            _configuracaoRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoRepositoryRead>();
            _notaFiscalServicoEletronicaAppService = instanciaService.RetornarInstancia<INotaFiscalServicoEletronicaAppService>();
            _notaFiscalServicoEletronicaNacionalAppService = instanciaService.RetornarInstancia<INotaFiscalServicoEletronicaNacionalAppService>();
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Asks the NFS-e app service to refresh component files for each active emitente, one Id
        /// at a time. The empty catch means an exception for one emitente silently ends the loop,
        /// so later emitentes are not processed and the caller gets no signal.
        /// </summary>
        public void AtualizarArquivosDoComponente()
        {
            try
            {
                #region Variáveis

                var pessoasCollecionDto = new List<PessoaDto>();

                #endregion

                #region Obter pessoas

                var listaEmitente = _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmitente(EntitySpecification<Pessoa>.Ativo())).OfType<Emitente>().ToListEmptyWhenNull(); //Todas as pessoas com papel emitente ativos
                pessoasCollecionDto.AddRange(PessoaProjection.ProjectedAsCollectionDto(listaEmitente));

                #endregion

                if (pessoasCollecionDto.Any())
                    foreach (var pessoaDto in pessoasCollecionDto)
                        _notaFiscalServicoEletronicaAppService.AtualizarArquivosDoComponente(pessoaDto.Id);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns a two-line "Homologado / Ambiente nacional" text and stores the same two flags
        /// as ParametrosNfseNacional. With a null argument it works in batch mode, but any path
        /// through the inner try returns, so only the first emitente that passes both skip checks
        /// is queried.
        /// </summary>
        public string AtualizarMunicipiosAmbienteNacional(PessoaDto pessoaDto = null)
        {
            try
            {
                #region Atualiza

                var pessoasCollecionDto = new List<PessoaDto>();

                // Batch mode when no DTO is given; with no active emitentes it answers the default
                // "NÃO / NÃO" text without touching configuration.
                if (pessoaDto.IsNull())
                {
                    var listaEmitente = _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmitente(EntitySpecification<Pessoa>.Ativo())).OfType<Emitente>().ToListEmptyWhenNull(); //Todas as pessoas com papel emitente ativos
                    pessoasCollecionDto.AddRange(PessoaProjection.ProjectedAsCollectionDto(listaEmitente));
                    if (!pessoasCollecionDto.Any())
                        return "Homologado: " + "NÃO" + "\n" + "Ambiente nacional: " + "NÃO";
                }
                else
                {
                    pessoasCollecionDto.Add(pessoaDto);
                }

                foreach (var pessoa in pessoasCollecionDto)
                {
                    var integracaoParametro = _configuracaoRepositoryRead.Get(pessoa.Id);
                    var transmitirNota = integracaoParametro.Saida.TransmitirNotaFiscalServico;

                    if (!transmitirNota.Valor)
                        continue;

                    var parametroConfiguracaoServidor = _configuracaoServidorRepositoryRead.Get(pessoa.Id);

                    // In batch mode an emitente that already has national parameters is left
                    // alone; an explicit DTO always forces a fresh query even when values exist.
                    if (parametroConfiguracaoServidor.NFe.ParametrosNfseNacional.IsNotNull() && pessoaDto.IsNull())
                        continue;

                    #endregion

                    #region Obtem dados do município e atualiza as informações com relação a tipo de ambiente

                    try
                    {
                        // The response is treated as raw XML text and searched by string
                        // operations, not parsed as a whole.
                        var xmlMunicipio = _notaFiscalServicoEletronicaNacionalAppService.ConsultarMunicipioConveniadoAmbienteNacional(pessoa.Id);

                        // Builds the element name that identifies the municipality: name stripped
                        // of diacritics and accents, spaces removed, upper-cased, then the state
                        // abbreviation appended. Example: "São José" in "SC" becomes "SAOJOSESC",
                        // so the code looks for "<SAOJOSESC>…</SAOJOSESC>".
                        var xmlMunicipioComNome = string.Format("{0}", HelperString.RemoverAcentos(HelperString.RemoveDiacritics(pessoa.EnderecoPrincipal.Municipio.Nome), false).Replace(" ", "").ToUpper()) +
                                                  string.Format("{0}", pessoa.EnderecoPrincipal.Municipio.UF.Sigla.ToUpper());

                        if (xmlMunicipio.Contains(xmlMunicipioComNome))
                        {
                            // Content starts after the opening tag: its index plus the key length
                            // plus 2 for "<" and ">". With key "SAOJOSESC" (9 chars) found at
                            // index 100, content starts at 111.
                            var indiceInicial = xmlMunicipio.IndexOf(string.Format("<{0}>", xmlMunicipioComNome), StringComparison.Ordinal) + xmlMunicipioComNome.Length + 2;
                            var indiceFinal = xmlMunicipio.IndexOf(string.Format("</{0}>", xmlMunicipioComNome), StringComparison.Ordinal);

                            // Substring length is closing-tag index minus content start;
                            // surrounding whitespace is trimmed before the fragment is rewrapped.
                            var xmlMunicipioFiltrado = xmlMunicipio.Substring(indiceInicial, indiceFinal - indiceInicial)
                                .TrimStart()
                                .TrimEnd();

                            // Wrapping the inner elements in <Municipio> gives XmlSerializer a
                            // root element matching the nested Municipio class name, so
                            // CodigoCidade, Homologado and Convenios bind by element name.
                            var xmlAuxiliar = string.Format("<Municipio>{0}", Environment.NewLine) + xmlMunicipioFiltrado + string.Format("{0}</Municipio>", Environment.NewLine);

                            var serializerMunicipio = new System.Xml.Serialization.XmlSerializer(typeof(Municipio));

                            using (var reader = new System.IO.StringReader(xmlAuxiliar))
                            {
                                var municipio = (Municipio)serializerMunicipio.Deserialize(reader);

                                // bool.Parse accepts only "True"/"False" (any case, surrounding
                                // whitespace allowed); any other text throws and lands in the
                                // catch below, which stores false/false instead.
                                parametroConfiguracaoServidor.NFe.SetarParametrosNfseNacional(new ParametrosNfseNacional(bool.Parse(municipio.Homologado), bool.Parse(municipio.Convenios.AmbienteNacional)));
                                _configuracaoServidorRepositoryWrite.Update(parametroConfiguracaoServidor);

                                // Only reached after the entity is updated, so the text shown
                                // always matches what was saved.
                                return string.Format("Homologado: {0}\n", bool.Parse(municipio.Homologado) ? "SIM" : "NÃO") + string.Format("Ambiente nacional: {0}", bool.Parse(municipio.Convenios.AmbienteNacional) ? "SIM" : "NÃO");
                            }
                        }

                        // The municipality key was not found in the response; nothing is saved and
                        // the default text is returned.
                        return "Homologado: " + "NÃO" + "\n" + "Ambiente nacional: " + "NÃO";
                    }
                    catch (Exception e)
                    {
                        // On any failure during lookup or parsing the emitente is explicitly
                        // marked as neither homologated nor national before the error is shown and
                        // rethrown.
                        parametroConfiguracaoServidor.NFe.SetarParametrosNfseNacional(new ParametrosNfseNacional(false, false));
                        _configuracaoServidorRepositoryWrite.Update(parametroConfiguracaoServidor);
                        
                        DialogoFactory.MostrarDialogoConfirma(e.Message);
                        // The rethrow is caught by the outer handler, which turns it into the
                        // default "NÃO / NÃO" text, so callers never see the exception.
                        throw;
                    }

                    #endregion
                }
            }
            catch (Exception)
            {
                return "Homologado: " + "NÃO" + "\n" + "Ambiente nacional: " + "NÃO";
            }

            // Reached when no emitente passed the skip checks, or when the loop ends without
            // querying anything.
            return "Homologado: " + "NÃO" + "\n" + "Ambiente nacional: " + "NÃO";
        }

        /// <summary>
        /// Loads municipal NFS-e parameters from the ApiZenrizo API and saves them as
        /// ParametrosNfse. With a DTO it returns a five-line summary; in batch mode it processes
        /// every eligible emitente and returns null. Any exception also yields null, and updates
        /// already saved for earlier emitentes remain.
        /// </summary>
        public async Task<string> ObterParametrosNotaFiscalServicoEletronicaAsync(PessoaDto pessoaDto = null)
        {
            try
            {
                #region Atualiza

                var pessoasCollecionDto = new List<PessoaDto>();

                if (pessoaDto.IsNull())
                {
                    var listaEmitente = _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmitente(EntitySpecification<Pessoa>.Ativo())).OfType<Emitente>().ToListEmptyWhenNull(); //Todas as pessoas com papel emitente ativos
                    pessoasCollecionDto.AddRange(PessoaProjection.ProjectedAsCollectionDto(listaEmitente));
                    if (!pessoasCollecionDto.Any())
                        return null;
                }
                else
                {
                    pessoasCollecionDto.Add(pessoaDto);
                }

                foreach (var pessoa in pessoasCollecionDto)
                {
                    var integracaoParametro = _configuracaoRepositoryRead.Get(pessoa.Id);
                    var transmitirNota = integracaoParametro.Saida.TransmitirNotaFiscalServico;

                    if (!transmitirNota.Valor)
                        continue;

                    var parametroConfiguracaoServidor = _configuracaoServidorRepositoryRead.Get(pessoa.Id);

                    // Batch mode skips emitentes that already hold ParametrosNfse; an explicit DTO
                    // always refreshes them.
                    if (parametroConfiguracaoServidor.NFe.ParametrosNfse.IsNotNull() && pessoaDto.IsNull())
                        continue;

                    #endregion

                    #region Obtem dados do município e atualiza a entidade ConfiguraçãoServidor

                    // A new API client is created per emitente, configured with the proxy stored
                    // for the head office (matriz).
                    var apiZenrizoService = new ApiZenrizoService(_configuracaoServidorRepositoryRead.GetProxyMatriz());

                    var parametrosNfse = await ObterDadosMunicipioAsync(apiZenrizoService, pessoa.EnderecoPrincipal.Municipio.CodigoIbge);

                    // A null result means the lookup failed; configuration is then left unchanged
                    // and, for a single DTO, the method falls through to return null.
                    if (parametrosNfse.IsNotNull())
                    {
                        parametroConfiguracaoServidor.NFe.SetarParametrosNfse(parametrosNfse);
                        _configuracaoServidorRepositoryWrite.Update(parametroConfiguracaoServidor);
                        
                        if (pessoaDto.IsNotNull())
                        {
                            // The summary covers only the standard and the boolean flags;
                            // certificate, login and password values are saved but not displayed.
                            return string.Format("Padrão: {0}\n", parametrosNfse.PadraoNfse.RetornarDescricao().ToUpper()) +
                                   string.Format("Permite múltiplos serviços: {0}\n", parametrosNfse.PermiteMultiplosServicos ? "SIM" : "NÃO") +
                                   string.Format("Código da tributação do município sem formatação: {0}\n", parametrosNfse.CodigoItemListaServicoSemFormatacao ? "SIM" : "NÃO") +
                                   string.Format("Enviar observação em outras informações: {0}\n", parametrosNfse.EnviarObservacaoOutrasInformacoes ? "SIM" : "NÃO") +
                                   string.Format("Enviar observação em informações complementares: {0}", parametrosNfse.EnviarObservacaoInformacoesComplementares ? "SIM" : "NÃO");
                        }
                    }

                    #endregion
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Queries the API endpoint built from the IBGE code and maps the JSON fields to a domain
        /// ParametrosNfse. Any failure (network, missing fields, null padrao) returns null instead
        /// of throwing, which callers treat as "no update".
        /// </summary>
        public async Task<ParametrosNfse> ObterDadosMunicipioAsync(ApiZenrizoService api, int codigoIbge)
        {
            try
            {
                var resposta = await api.GetAsync<RespostaParametrosNfse>(ParametrosNfseConsulta.Criar().ComCodigoIbge(codigoIbge.ToString()).EndPoint);

                // The upper-cased padrao string is matched against the Description attributes of
                // PadraoNfse.
                var padrao = HelperEnum.RetornarValorPelaDescription<PadraoNfse>(resposta.padrao.ToUpper());

                // An unrecognised standard falls back to Paulistana, so a stored ParametrosNfse
                // always carries a concrete standard.
                if (padrao == PadraoNfse.NaoDefinido)
                    padrao = PadraoNfse.Paulistana;

                return new ParametrosNfse
                (
                    padrao,
                    resposta.multiplos_servicos,
                    resposta.certificado,
                    resposta.login,
                    resposta.senha,
                    resposta.codigo_item_lista_servico_sem_formatacao,
                    resposta.enviar_observacao_outras_informacoes,
                    resposta.enviar_observacao_informacoes_complementares
                );

            }
            catch (Exception)
            {
                return null;
            }
           
        }

        #endregion

        #region Classes internas para leitura

        /// <summary>
        /// Shape for XmlSerializer deserialization of the municipality fragment; property names
        /// must match element names exactly. Flags are kept as strings and converted with
        /// bool.Parse by the caller.
        /// </summary>
        public class Municipio
        {
            public int CodigoCidade { get; set; }
            public string Homologado { get; set; }
            public Convenios Convenios{ get; set; }
        }

        /// <summary>
        /// Nested element of Municipio; only AmbienteNacional is read by this class, the other
        /// values are deserialized but unused here.
        /// </summary>
        public class Convenios
        {
            public string EmissorNacional { get; set; }
            public string AmbienteNacional { get; set; }
            public string MAN { get; set; }
            public string AproveitametoDeCreditos { get; set; }
        }

        #endregion
    }
}
