/*
 * Manages user accounts: seeds the fixed system users, adds and updates users from DTOs, checks
 * login credentials, and returns roles, profiles, pinned modules and paged searches. It also
 * pushes a company and a user to an external dashboard service and stores the token it returns.
 * Reads go through specifications on the read repositories and writes go through the write
 * repositories. Every user projection receives the system resolved by
 * _habilitacao.ObterSistemaPorCnpjEmpresa. Lookups by login name go through the private
 * ObterUsuario, which matches the name against each active user's Acessos list.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.Usuarios;
using MelriRa.Application.Core.Projections.DashboardProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas;
using MelriRa.Domain.Main.Events.DashboardEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using System.Text;
using System.Threading.Tasks;
using System.Linq.Expressions;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    /// <summary>
    /// Stateless apart from its injected repositories, so one instance can serve any of its methods
    /// in any order.
    /// </summary>
    public class UsuarioAppService : IUsuarioAppService
    {
        /// <summary>
        /// Supplies the system value that every call to UsuarioProjection and ProjectedAsDto on
        /// users receives. ObterPorId resolves it from a given company's CPF/CNPJ instead of the
        /// default.
        /// </summary>
        private readonly Habilitacao _habilitacao;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly IUsuarioRepositoryWrite _usuarioRepositoryWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryRead<ObjetoDigiWeb> _digiWebRepositoryRead;
        private readonly IRepositoryWrite<ObjetoDigiWeb> _digiWebRepositoryWrite;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoRepositoryRead;
        private readonly IEventPublisher _eventPublisher;

        public UsuarioAppService(IUsuarioRepositoryRead usuarioRepositoryRead, IUsuarioRepositoryWrite usuarioRepositoryWrite, Habilitacao habilitacao, IPessoaRepositoryRead pessoaRepositoryRead, IRepositoryRead<ObjetoDigiWeb> digiWebRepositoryRead, IRepositoryWrite<ObjetoDigiWeb> digiWebRepositoryWrite, IConfiguracaoServidorRepositoryRead configuracaoRepositoryRead, IEventPublisher eventPublisher)
        {
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _usuarioRepositoryWrite = usuarioRepositoryWrite;
            _habilitacao = habilitacao;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _digiWebRepositoryRead = digiWebRepositoryRead;
            _digiWebRepositoryWrite = digiWebRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _eventPublisher = eventPublisher;
        }

        /// <summary>
        /// Seeds the four fixed users and can run again without duplicating them, because each user
        /// is first looked up by its own specification. The administrator is only created when it
        /// is missing. Each of the other three is created when missing, or rebuilt as its proper
        /// subtype when the matched record has another type.
        /// </summary>
        public void AdicionarCadastroInicial()
        {
            var usuarioAdministrador = _usuarioRepositoryRead.FindOne(UsuarioSpecifications.PorUsuarioAdministrador());

            if (HelperObject.IsNull(usuarioAdministrador))
            {
                // To<UsuarioAdministrador>() narrows the factory result so the variable matches
                // the event raised at the end.
                usuarioAdministrador = FluentFactory<UsuarioFactory>.Init().SetarAdministrador().SetarCadastroInicialAdministrador().Criar().To<UsuarioAdministrador>();

                _usuarioRepositoryWrite.Add(usuarioAdministrador);
            }

            var usuarioSuporte = _usuarioRepositoryRead.FindOne(UsuarioSpecifications.PorUsuarioSuporte());

            if (HelperObject.IsNull(usuarioSuporte))
            {
                usuarioSuporte = FluentFactory<UsuarioFactory>.Init()
                    .SetarUsuarioSuporte().Criar().To<UsuarioSuporte>();

                _usuarioRepositoryWrite.Add(usuarioSuporte);
            }
            else if (HelperObject.IsNot<UsuarioSuporte>(usuarioSuporte))
            {
                // Rebuilding with the stored Id, Versao and Ativo makes the following Update
                // replace that same record, keeping its active flag instead of resetting it.
                usuarioSuporte = FluentFactory<UsuarioFactory>.Init()
                   .SetarUsuarioSuporte()
                   .SetarId(usuarioSuporte.Id)
                   .SetarVersao(usuarioSuporte.Versao)
                   .SetarAtivo(usuarioSuporte.Ativo)
                   .Criar().To<UsuarioSuporte>();

                _usuarioRepositoryWrite.Update(usuarioSuporte);
            }

            var usuarioRevenda = _usuarioRepositoryRead.FindOne(UsuarioSpecifications.PorUsuarioRevenda());

            if (HelperObject.IsNull(usuarioRevenda))
            {
                usuarioRevenda = FluentFactory<UsuarioFactory>.Init()
                    .SetarUsuarioRevenda().Criar().To<UsuarioRevenda>();
                 
                _usuarioRepositoryWrite.Add(usuarioRevenda);
            }
            else if (HelperObject.IsNot<UsuarioRevenda>(usuarioRevenda))
            {
                usuarioRevenda = FluentFactory<UsuarioFactory>.Init()
                    .SetarUsuarioRevenda()
                    .SetarId(usuarioRevenda.Id)
                    .SetarVersao(usuarioRevenda.Versao)
                    .SetarAtivo(usuarioRevenda.Ativo)
                    .Criar().To<UsuarioRevenda>();

                _usuarioRepositoryWrite.Update(usuarioRevenda);
            }

            var usuarioPedirMenu = _usuarioRepositoryRead.FindOne(UsuarioSpecifications.PorUsuarioPedirMenu());

            if (HelperObject.IsNull(usuarioPedirMenu))
            {
                //Está sendo excluido o usuario antigo porque foi alterado o ID do usuario
                var usuarioAntigo = _usuarioRepositoryRead.GetById(HelperObjectId.TryParseReferencia("59257eeac1546a18c0360ef3"));

                // The delete runs before the Add below, so the record under the fixed id and the
                // new one are never both stored.
                if (HelperObject.IsNotNull(usuarioAntigo))
                {
                    _usuarioRepositoryWrite.Delete(usuarioAntigo);
                }

                usuarioPedirMenu = FluentFactory<UsuarioFactory>.Init()
                    .SetarUsuarioPedirMenu().Criar().To<UsuarioPedirMenu>();
                 
                _usuarioRepositoryWrite.Add(usuarioPedirMenu);
            }
            else if (HelperObject.IsNot<UsuarioPedirMenu>(usuarioPedirMenu))
            {
                usuarioPedirMenu = FluentFactory<UsuarioFactory>.Init()
                    .SetarUsuarioPedirMenu()
                    .SetarId(usuarioPedirMenu.Id)
                    .SetarVersao(usuarioPedirMenu.Versao)
                    .SetarAtivo(usuarioPedirMenu.Ativo)
                    .Criar().To<UsuarioPedirMenu>();

                _usuarioRepositoryWrite.Update(usuarioPedirMenu);
            }

            // Raised on every call, whether or not the administrator was just created. The as cast
            // yields null if the stored record is not a UsuarioAdministrador.
            DomainEvent.Raise<DepoisAdicionarEntityEvent<UsuarioAdministrador>>(new DepoisAdicionarEntityEvent<UsuarioAdministrador>(usuarioAdministrador as UsuarioAdministrador));
        }

        /// <summary>
        /// Accepts only a transient DTO (one with no identity yet). The entity is written first and
        /// then Adicionar runs on it. The DTO is projected again on a task so the caller gets the
        /// stored state.
        /// </summary>
        public async Task<UsuarioDto> Adicionar(UsuarioDto usuarioDto)
        {
            AssertionConcern.AssertArgumentNotNull(usuarioDto, "Usuario");
            AssertionConcern.AssertArgumentTrue(usuarioDto.IsTransient(), string.Format(Messages.exception_Invalido, "Usuario"));

            var usuario = UsuarioProjection.Morfar(usuarioDto);
             _usuarioRepositoryWrite.Add(usuario);

            usuario.Adicionar();

            return await Task.Factory.StartNew(() => UsuarioProjection.ProjectedAsDto(usuario, _habilitacao.ObterSistemaPorCnpjEmpresa()));
        }

        /// <summary>
        /// Requires an existing DTO, loads the stored user and asserts it is valid. Morfar merges
        /// the DTO onto the stored entity before saving, and Atualizar runs on the entity after
        /// Update.
        /// </summary>
        public Task<UsuarioDto> Atualizar(UsuarioDto usuarioDto)
        {
            AssertionConcern.AssertArgumentNotNull(usuarioDto, "Usuario");
            AssertionConcern.AssertArgumentFalse(usuarioDto.IsTransient(), string.Format(Messages.exception_Invalido, "Usuario"));

            var usuarioOld = _usuarioRepositoryRead.FindOne(UsuarioSpecifications.PorId(usuarioDto.Id));

            AssertionConcern.AssertArgumentTrue(usuarioOld.IsValid, string.Format(Messages.exception_Invalido, "Usuario"));

            var usuario = UsuarioProjection.Morfar(usuarioDto, usuarioOld);
            // The token is copied from the stored user, so editing through a DTO never replaces or
            // clears it.
            usuario.SetarToken(usuarioOld.Token);

            _usuarioRepositoryWrite.Update(usuario);

            usuario.Atualizar();

            return Task.Factory.StartNew(() => UsuarioProjection.ProjectedAsDto(usuario, _habilitacao.ObterSistemaPorCnpjEmpresa()));
        }

        /// <summary>
        /// Support users have their password checked asynchronously through TestarSenhaOnline, and
        /// all other users are checked locally with TestarSenha. An unknown name and a wrong
        /// password throw AuthenticationException with different messages. On success it returns
        /// the user's role map.
        /// </summary>
        public async Task<IReadOnlyDictionary<string, string[]>> ObterRoles(string nome, string senha)
        {
            var usuario = await ObterUsuario(nome);

            if (HelperObject.IsNull(usuario))
            {
                throw new AuthenticationException(Messages.exception_UsuarioNaoLocalizado);
            }

            if (HelperObject.Is<UsuarioSuporte>(usuario))
            {
                if (!await HelperObject.To<UsuarioSuporte>(usuario).TestarSenhaOnline(senha))
                {
                    throw new AuthenticationException(Messages.exception_CredenciaisInvalidas);
                }
            }
            else if (!usuario.TestarSenha(senha))
            {
                throw new AuthenticationException(Messages.exception_CredenciaisInvalidas);
            }

            return usuario.Roles();
        }

        public async Task<IEnumerable<PerfilEmpresaDto>> ObterPerfis(string nome)
        {
            var usuario = await ObterUsuario(nome);

            // The null-conditional returns null instead of an empty list when no active user has
            // this login name.
            return usuario?.PerfisAtivos.ProjectedAsCollectionDto(_habilitacao.ObterSistemaPorCnpjEmpresa());
        }

        public async Task<Tuple<bool, IEnumerable<ModuloPinadoDto>>> ObterModulosPinados(string nome)
        {
            var usuario = await ObterUsuario(nome);

            // The first item tells whether the user's pinned modules have ever been set. The
            // second item is the current list.
            return new Tuple<bool, IEnumerable<ModuloPinadoDto>>(usuario.PinAtualizado, usuario.ModulosPinados.ProjectedAsCollectionDto());
        }

        /// <summary>
        /// Round-trips through the DTO: it projects the user, replaces the pinned modules and
        /// merges the DTO back onto the entity. PinAtualizado is sticky: false with two modules
        /// becomes true, false with an empty list stays false, and true stays true even for an
        /// empty list.
        /// </summary>
        public async Task AtualizarModulosPinados(string nome, IEnumerable<ModuloPinadoDto> modulos)
        {
            var usuario = await ObterUsuario(nome);

            var usuarioDto = usuario.ProjectedAsDto(_habilitacao.ObterSistemaPorCnpjEmpresa());

            usuarioDto.ModulosPinados = modulos;

            if (!usuarioDto.PinAtualizado)
            {
                usuarioDto.PinAtualizado = modulos.Any();
            }

            _usuarioRepositoryWrite.Update(UsuarioProjection.Morfar(usuarioDto, usuario));
        }

        /// <summary>
        /// Looks the user up through PorNome, not through the Acessos match used by login. Pessoa
        /// is attached only when the user exists and holds a non-default person reference.
        /// </summary>
        public UsuarioDto Obter(string nome)
        {
            var usuario = _usuarioRepositoryRead.PorNome(nome);

            var usuarioDto = usuario.ProjectedAsDto(_habilitacao.ObterSistemaPorCnpjEmpresa());

            if (usuario.IsNotNull() && !HelperObjectId.IsDefaultOrEmpty(usuario.PessoaReferencia))
            {
                usuarioDto.Pessoa = _pessoaRepositoryRead.GetById(usuario.PessoaReferencia).ProjectedAsDto();
            }

            return usuarioDto;
        }

        /// <summary>
        /// Filters by the free text informacao and pages from page 1 with 30 rows by default,
        /// sorted ascending by Nome. The specification leaves out the support, reseller and
        /// PedirMenu users.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(string informacao, short pagina = 1, short tamanho = 30)
        {
            var page = await _usuarioRepositoryRead.Find(UsuarioSpecifications.AtivoExcetoUsuarioSuporteERevendaEPedirMenu(), informacao, pagina, tamanho, SortType.ASC, u => u.Nome);

            return page.ProjectedAsDto(page.Lista.ProjectedAsCollectionDto(_habilitacao.ObterSistemaPorCnpjEmpresa()));
        }

        /// <summary>
        /// Same paging, text filter and ordering as PesquisarAtivos, but with the inactive
        /// specification.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarInativos(string informacao, short pagina = 1, short tamanho = 30)
        {
            var page = await _usuarioRepositoryRead.Find(UsuarioSpecifications.InativoExcetoUsuarioSuporteERevenda(), informacao, pagina, tamanho, SortType.ASC, u => u.Nome);

            return page.ProjectedAsDto(page.Lista.ProjectedAsCollectionDto(_habilitacao.ObterSistemaPorCnpjEmpresa()));
        }

        /// <summary>
        /// Loads every active user and returns the first one with an Acessos entry equal to nome
        /// after lowercasing both sides invariantly. For example, "Maria" matches "MARIA". It
        /// returns null when nothing matches.
        /// </summary>
        private async Task<UsuarioBase> ObterUsuario(string nome)
        {
            var lista = _usuarioRepositoryRead.Find(UsuarioSpecifications.Ativo()).ToList();

            return await Task.Factory.StartNew(() => lista.FirstOrDefault(x => x.Acessos.Any(y => y.ToLowerInvariant().Equals(nome.ToLowerInvariant(), StringComparison.Ordinal))));
        }

        /// <summary>
        /// Reloads the user by the DTO's id, copies the stored Versao and the linked person into
        /// the given DTO, and returns that same DTO instance.
        /// </summary>
        public async Task<UsuarioDto> PreencherDto(UsuarioDto dto)
        {
            var usuario = _usuarioRepositoryRead.GetById(ObjectId.Parse(dto.Id));

            dto.Versao = usuario.Versao;

            dto.Pessoa = _pessoaRepositoryRead.GetById(usuario.PessoaReferencia).ProjectedAsDto();

            return await Task.Factory.StartNew(() => dto);
        }

        public long ObterSequenciaImpressaoDigital()
        {
            // The sequence comes from the write repository, which owns its increment.
            return _usuarioRepositoryWrite.ObterSequenciaImpressaoDigital();
        }

        /// <summary>
        /// The page and size arrive as strings and are converted here. Any exception is caught and
        /// only its message is stored in result.Exception, with Data left unset. For example,
        /// "40000" as the page overflows a short and becomes an error message instead of a thrown
        /// exception.
        /// </summary>
        public async Task<ApiData<IEnumerable<UsuarioMobileDto>>> Obter(string paginaStr, string tamanhoStr)
        {
            var result = new ApiData<IEnumerable<UsuarioMobileDto>>();

            try
            {
                var pagina = Convert.ToInt16(paginaStr);
                var tamanho = Convert.ToInt32(tamanhoStr);

                // An empty search text, so the page covers every active user the specification
                // allows.
                var usuarios = await _usuarioRepositoryRead.Find(UsuarioSpecifications.AtivoExcetoUsuarioSuporteERevendaEPedirMenu(), "", pagina, tamanho, SortType.ASC);

                result.Data = UsuarioMobileProjection.ProjectAsCollectionMobileDto(usuarios.Lista, _habilitacao.ObterSistemaPorCnpjEmpresa());
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        public string ObterNomePorId(string idUsuario)
        {
            // An unparsable or unknown id yields a null name through the null-conditional. A user
            // whose Nome is empty also ends in the exception below.
            var usuario = _usuarioRepositoryRead.GetById(HelperObjectId.TryParseReferencia(idUsuario))?.Nome;

            if (string.IsNullOrEmpty(usuario))
            {
                throw new Exception($"Nenhum usuário encontrado para o ID {idUsuario}.");
            }

            return usuario;
        }

        /// <summary>
        /// Sequence: find the stored sync record for the user, build the user and company payloads,
        /// load the dashboard settings, post the company, and request a token for the user. Only
        /// then does it flag the company's objects, save the token data and publish
        /// AtualizouTokenDashboardEvent. An exception at any earlier step leaves the stored records
        /// unchanged.
        /// </summary>
        public async Task AutenticarUsuarioDigiWebAsync(string usuarioId, string empresaId)
        {
            // The as cast gives null when the matched object is not a UsuarioSincronizacao, which
            // the assertion then rejects like a missing record.
            var usuario = _digiWebRepositoryRead.FindOne(ObjetoDigiWebSpecifications.PorUsuario(HelperObjectId.TryParseReferencia(usuarioId))) as UsuarioSincronizacao;

            AssertionConcern.AssertArgumentTrue(usuario != null, "Não foi possível autenticar o usuário.");

            var usuarioDigiWeb = ObterUsuario(usuario, empresaId);
            var empresa = ObterEmpresa(empresaId);

            // A null result means no dashboard configuration is present. IsDashboardHabilitado
            // uses the same test.
            var dashboardEnderecoServidor = DashboardEnderecoServidor.Carregar();

            if (dashboardEnderecoServidor.IsNull())
            {
                throw new Exception("Arquivo de configuração do Dashboard não localizado.");
            }

            // The client is created from the configured dashboard address and the proxy stored for
            // the matrix.
            var proxy = _configuracaoRepositoryRead.GetProxyMatriz();
            var digiWeb = new DigiWebApi(dashboardEnderecoServidor.Endereco, proxy: proxy);

            await digiWeb.PostAsync(empresa.Endpoint, empresa);
            var data = await digiWeb.ObterToken<UsuarioDigiWeb>(usuarioDigiWeb);
        
            // Sets Sincronizado on the stored objects whose Referencia equals the company id,
            // after the remote calls have succeeded.
            _digiWebRepositoryWrite.AtualizarCampo(x => x.Referencia, HelperObjectId.TryParseReferencia(empresaId), true, x => x.Sincronizado);
            _digiWebRepositoryWrite.Update(usuario.Atualizar(data));
            _eventPublisher.Publish(new AtualizouTokenDashboardEvent());
        }

        /// <summary>
        /// The company is loaded again by id to read its DigiWebExternalCode. The password is
        /// Base64-encoded from UTF-8 bytes, so "abc" is sent as "YWJj". IdDigiWeb is passed through
        /// IsEmptyUseNull.
        /// </summary>
        private UsuarioDigiWeb ObterUsuario(UsuarioSincronizacao usuario, string empresaId)
        {
            var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(empresaId));

            return UsuarioDigiWeb.Criar()
                .ComEmail(usuario.Email)
                .ComUsername(usuario.Username)
                .ComSenha(Convert.ToBase64String(Encoding.UTF8.GetBytes(usuario.Senha)))
                .ComEmpresaId(empresa.DigiWebExternalCode)
                .Comid(usuario.IdDigiWeb.IsEmptyUseNull())
                .Comis_active(usuario.Ativo);
        }

        /// <summary>
        /// When the chosen company is not a Matriz, the active matrix is loaded as well and passed
        /// to MorfarEmpresa. For a Matriz, matrizFiscal stays null.
        /// </summary>
        private EmpresaDigiWeb ObterEmpresa(string idEmpresa)
        {
            Pessoa matrizFiscal = null;

            var variasEmpresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(idEmpresa));

            if (variasEmpresa.IsNot<Matriz>())
            {
                matrizFiscal = _pessoaRepositoryRead.FindOne(PessoaSpecifications.AtivoPorMatriz());
            }

            return EmpresaProjection.MorfarEmpresa(variasEmpresa, matrizFiscal);
        }

        public bool IsDashboardHabilitado()
        {
            return DashboardEnderecoServidor.Carregar() != null;
        }

        /// <summary>
        /// A null address becomes an empty string. One fixed address is swapped for another fixed
        /// address, and any other value is returned unchanged.
        /// </summary>
        public string ObterEnderecoDashboard()
        {
            var enderecoDashboard = DashboardEnderecoServidor.Carregar().Endereco.ToStringEmptyWhenNull();

            if (enderecoDashboard.Equals("https://dashboard.example"))
            {
                return "https://painel.example";
            }

            return enderecoDashboard;
        }

        /// <summary>
        /// The company must exist and be active. The system passed to the projection is resolved
        /// from the company's CPF/CNPJ after RemoveCaracteresAlfanumerico, not from the default.
        /// </summary>
        public UsuarioDto ObterPorId(string idUsuario, string idEmpresa)
        {
            var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(idEmpresa));

            if (empresa.IsNull() || !empresa.Ativo)
            {
                throw new Exception($"Empresa não encontrada. ID: {idEmpresa}");
            }

            return _usuarioRepositoryRead.FindOne(UsuarioSpecifications.PorId(idUsuario)).ProjectedAsDto(_habilitacao.ObterSistemaPorCnpjEmpresa(empresa.CpfCnpj.RemoveCaracteresAlfanumerico()));
        }

        public IEnumerable<UsuarioDto> ObterUsuarios()
        {
            // Here the support and reseller users are excluded by their literal Nome values, not
            // by specifications. A renamed seed user would therefore appear in this list.
            return _usuarioRepositoryRead.GetByFields(x => x.Ativo && x.Nome != "Suporte Técnico" && x.Nome != "Revendedor Autorizado").ProjectedAsCollectionDto(_habilitacao.ObterSistemaPorCnpjEmpresa());
        }

        /// <summary>
        /// Regenerates and saves the token, then runs the projection through PreencherDto. That
        /// step reloads the user by id, so the returned Versao and Pessoa match the stored state.
        /// </summary>
        public Task<UsuarioDto> GerarToken(UsuarioDto usuarioDto)
        {
            var usuario = _usuarioRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioDto.Id));
            usuario.GerarToken();
            
            _usuarioRepositoryWrite.Update(usuario);

            return PreencherDto(usuario.ProjectedAsDto(_habilitacao.ObterSistemaPorCnpjEmpresa()));
        }

        /// <summary>
        /// Loads every user, active or not, and keeps those whose PessoaReferencia text appears in
        /// the given list. Each match is then completed through PreencherDto one at a time, which
        /// costs two lookups per user.
        /// </summary>
        public async Task<IEnumerable<UsuarioDto>> ObterUsuariosPorPessoaReferencia(IEnumerable<string> colaboradoresReferencia)
        {
            var usuarios = _usuarioRepositoryRead.Find(EntityBaseSpecification<UsuarioBase>.All());
            var resultado = new List<UsuarioDto>();

            foreach (var usuario in usuarios.Where(x => x.PessoaReferencia.ToString().In(colaboradoresReferencia.ToArray())))
            {
                resultado.Add(await PreencherDto(usuario.ProjectedAsDto(_habilitacao.ObterSistemaPorCnpjEmpresa())));
            }

            return resultado;
        }
    }
}
