/*
 * Keeps one authenticated ApiParametrizaSoftService per company id in a concurrent dictionary. On
 * the first request for an id, it builds that company's api from its configuration and its
 * emitente record, authenticates it, and caches it; later requests get the cached instance.
 * PreencherRepositorios must run before the first uncached request, because building an api uses
 * all four repositories. A token returned by authentication is saved only when the configuration
 * held no token.
 */
namespace MelriRa.Domain.Main.Services.CadastrosSer
{
    #region Usings

    using System.Collections.Concurrent;
    using System.Threading.Tasks;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Service.ParametrizaSoft;
    using MelriRa.Infrastructure.Crosscutting.Service.ParametrizaSoft.Classes;
    using MelriRa.Infrastructure.Data.Core.Interfaces;

    #endregion

    [DoNotVirtualize]
    public class ParametrizaSoftService : IParametrizaSoftService
    {
        /// <summary>
        /// These repository fields are set only by PreencherRepositorios, not by the constructor,
        /// so they stay null until it is called.
        /// </summary>
        private IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private IPessoaRepositoryRead _pessoaRepositoryRead;
        private IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private IRepositoryBaseWrite<Configuracao> _configuracaoRepositoryWrite;

        /// <summary>
        /// Keyed by company id; an entry is added only after authentication succeeds.
        /// </summary>
        private readonly ConcurrentDictionary<string, ApiParametrizaSoftServiceEmpresa> _parametrizaSoftEmpresas;
        public ParametrizaSoftService()
        {
            _parametrizaSoftEmpresas = new ConcurrentDictionary<string, ApiParametrizaSoftServiceEmpresa>();
        }

        public void PreencherRepositorios(IConfiguracaoRepositoryRead configuracaoRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead, IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, IRepositoryBaseWrite<Configuracao> configuracaoRepositoryWrite)
        {

            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _configuracaoRepositoryWrite = configuracaoRepositoryWrite;
        }

        /// <summary>
        /// A cached entry returns its Api at once; otherwise TryCreateEmpresa builds one and the
        /// call awaits its authentication.
        /// </summary>
        public async Task<ApiParametrizaSoftService> GetApi(string idEmpresa)
        {
            var apiEmpresa = GetApiEmpresa(idEmpresa);
            return apiEmpresa == null ? await TryCreateEmpresa(idEmpresa) : apiEmpresa.Api;
        }

        private ApiParametrizaSoftServiceEmpresa GetApiEmpresa(string idEmpresa)
        {
            // On a miss, TryGetValue sets the out variable to null, which GetApi treats as not
            // cached.
            _parametrizaSoftEmpresas.TryGetValue(idEmpresa, out var apiParametrizaSoftServiceEmpresa);
            return apiParametrizaSoftServiceEmpresa;
        }

        /// <summary>
        /// If two callers miss for the same id at once, both build and authenticate an api; TryAdd
        /// stores only the first, but each caller still gets the instance it built.
        /// </summary>
        private async Task<ApiParametrizaSoftService> TryCreateEmpresa(string idEmpresa)
        {
            var configuracao = GetConfiguracao(idEmpresa);
            var licenca = configuracao.Geral.LicencaParametrizaSoft.Valor;
            // The id is parsed as a reference for the lookup; the `as` cast yields null when the
            // person found is not an Emitente.
            var emitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(idEmpresa)) as Emitente;
            var parametrizaSoftAutenticacao = ParametrizaSoftAutenticacao.Criar()
                .ComLicenca(licenca)
                .ComNomeFantasia(emitente.NomeFantasia)
                .ComRazaoSocial(emitente.Nome)
                .ComCnpj(emitente.CpfCnpj)
                .ComTelefone(emitente.Carteira.TelefonePrincipal.Numero)
                .ComEmail(emitente.Carteira.EmailPrincipal.Endereco)
                .ComEndereco(emitente.Carteira.EnderecoPrincipal.Logradouro)
                .ComNumero(emitente.Carteira.EnderecoPrincipal.Numero)
                .ComComplemento(emitente.Carteira.EnderecoPrincipal.Complemento)
                .ComBairro(emitente.Carteira.EnderecoPrincipal.Bairro)
                .ComCidade(HelperObject.To<EnderecoNacional>(emitente.Carteira.EnderecoPrincipal).Municipio.Nome)
                .ComCep(HelperObject.To<EnderecoNacional>(emitente.Carteira.EnderecoPrincipal).Cep)
                .ComUf(HelperObject.To<EnderecoNacional>(emitente.Carteira.EnderecoPrincipal).Municipio.Uf.Sigla);

            var codigoRegime = emitente.RegimeTributario.Codigo;
            // The regime code is sent as its string form, and the segment is always "Comercio".
            var autenticacao = parametrizaSoftAutenticacao.ComRegime(codigoRegime.ToString())
                .ComSegmento("Comercio");

            var token = configuracao.Geral.TokenParametrizaSoft.Valor;
            var proxy = _configuracaoServidorRepositoryRead.GetProxyMatriz();
            var api = new ApiParametrizaSoftService(autenticacao, token, proxy);
            // Authentication runs before caching, so if it throws, nothing is stored and the next
            // call for this id tries again.
            var novoToken = await api.AutenticarAsync();
            // An already stored token is kept even if authentication returns a different one.
            if (string.IsNullOrEmpty(token))
                SalvarToken(idEmpresa, novoToken);
            var apiEmpresa = new ApiParametrizaSoftServiceEmpresa(api);
            _parametrizaSoftEmpresas.TryAdd(idEmpresa, apiEmpresa);

            return api;
        }

        public void SalvarToken(string idEmpresa, string token)
        {
            // Updates only the token field of the configuration selected for this company.
            _configuracaoRepositoryWrite.AtualizarCampo(EntityBaseEmpresaSpecification<Configuracao>.PorEmpresa(idEmpresa), x => x.Geral.TokenParametrizaSoft.Valor, token);

        }

        private Configuracao GetConfiguracao(string idEmpresa)
        {
            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);
            // Validation runs before any configuration value is read, so TryCreateEmpresa reads
            // only validated settings.
            configuracao.ValidarConfiguracaoParametriza();
            return configuracao;
        }
    }
}
