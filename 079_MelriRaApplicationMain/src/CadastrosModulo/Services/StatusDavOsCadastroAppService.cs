/*
 * Application service for the status records of auxiliary documents and service orders (the
 * StatusDavOsCadastro entities). It trims and normalizes description and color, checks them
 * against the stored records, and saves changes through the write repository. All lookups go
 * through the read repository, usually by loading the full list in memory. After adding, editing,
 * activating, deactivating or seeding, it calls HidratarStatusDavOs, which pushes the custom
 * statuses and the inactive codes into StatusDocumentosAuxiliaresOrdensServicos.
 * AdicionarCadastroInicial makes sure the default statuses listed there exist and match their
 * built-in description and color.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.StatusDavOsCadastros;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class StatusDavOsCadastroAppService : IStatusDavOsCadastroAppService, IAdicionarAppService<StatusDavOsCadastroDto>, IPesquisaAtivosAppService, IPesquisaInativosAppService
    {
        /// <summary>
        /// Every validation and lookup by code reloads all records through this repository, so
        /// results reflect the stored state at call time.
        /// </summary>
        private readonly IRepositoryRead<StatusDavOsCadastro> _statusDavOsCadastroRepositoryRead;
        private readonly IStatusDavOsCadastroRepositoryWrite _statusDavOsCadastroRepositoryWrite;

        public StatusDavOsCadastroAppService(IRepositoryRead<StatusDavOsCadastro> statusDavOsCadastroRepositoryRead, IStatusDavOsCadastroRepositoryWrite statusDavOsCadastroRepositoryWrite)
        {
            _statusDavOsCadastroRepositoryRead = statusDavOsCadastroRepositoryRead;
            _statusDavOsCadastroRepositoryWrite = statusDavOsCadastroRepositoryWrite;
        }

        /// <summary>
        /// Codigo is reset to 0 and Padrao to false, so a caller can neither pick the code nor
        /// create a default status.
        /// </summary>
        public async Task<StatusDavOsCadastroDto> Adicionar(StatusDavOsCadastroDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "StatusDavOsCadastroDto");

            dto.Codigo = 0;
            dto.Padrao = false;
            dto.Descricao = HelperString.ToStringEmptyWhenNull(dto.Descricao).Trim();
            // Normalizing happens before validation, so "#80FF0000" becomes "#ff0000" and passes
            // ValidarCor.
            dto.Cor = NormalizarCor(dto.Cor);

            // An empty ObjectId as the current id means the duplicate check compares the
            // description against the existing records.
            ValidarDescricao(dto.Descricao, ObjectId.Empty);
            ValidarCor(dto.Cor);

            var statusDavOsCadastro = StatusDavOsCadastroProjection.Morfar(dto);
            _statusDavOsCadastroRepositoryWrite.Add(statusDavOsCadastro);
            // Rehydrating right after the write lets the in-memory catalog see the new status.
            HidratarStatusDavOs();

            // The write already happened synchronously; only the projection to the DTO runs inside
            // the started task.
            return await Task.Factory.StartNew(() => statusDavOsCadastro.ProjectedAsDto());
        }

        public async Task<StatusDavOsCadastroDto> Atualizar(StatusDavOsCadastroDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "StatusDavOsCadastroDto");

            // Identity, version, code, default flag and WhatsApp settings come from the stored
            // record, so this path cannot change them; Ativo is the one flag taken from the DTO,
            // which is how AlterarSituacao works.
            var cadastroExistente = ObterAtual(dto);
            AssertionConcern.AssertArgumentNotNull(cadastroExistente, "Status não encontrado para atualização.");

            dto.Id = cadastroExistente.Id.ToString();
            dto.Versao = cadastroExistente.Versao;
            dto.Codigo = cadastroExistente.Codigo;
            dto.Padrao = cadastroExistente.Padrao;
            dto.ModeloMensagemWhatsAppReferencia = HelperString.ToStringEmptyWhenNull(cadastroExistente.ModeloMensagemWhatsAppReferencia);
            dto.DescricaoModeloMensagemWhatsApp = HelperString.ToStringEmptyWhenNull(cadastroExistente.DescricaoModeloMensagemWhatsApp);
            dto.EnviarImpressoWhatsApp = cadastroExistente.EnviarImpressoWhatsApp;

            // A default status keeps its stored description and color whatever the DTO sends. Only
            // non-default records are normalized and validated, with their own id excluded from
            // the duplicate check.
            if (cadastroExistente.Padrao)
            {
                dto.Descricao = cadastroExistente.Descricao;
                dto.Cor = cadastroExistente.Cor;
            }
            else
            {
                dto.Descricao = HelperString.ToStringEmptyWhenNull(dto.Descricao).Trim();
                dto.Cor = NormalizarCor(dto.Cor);
                ValidarDescricao(dto.Descricao, cadastroExistente.Id);
                ValidarCor(dto.Cor);
            }

            var statusDavOsCadastro = StatusDavOsCadastroProjection.Morfar(dto);
            _statusDavOsCadastroRepositoryWrite.Update(statusDavOsCadastro);
            HidratarStatusDavOs();

            return await Task.Factory.StartNew(() => statusDavOsCadastro.ProjectedAsDto());
        }

        /// <summary>
        /// Rebuilds the entity from the stored record and takes only the WhatsApp fields from the
        /// DTO. It does not rehydrate, because the hydrated data is code, description, color and
        /// active state.
        /// </summary>
        public async Task<StatusDavOsCadastroDto> AtualizarAutomacaoWhatsApp(StatusDavOsCadastroDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "StatusDavOsCadastroDto");

            var cadastroExistente = ObterAtual(dto);
            AssertionConcern.AssertArgumentNotNull(cadastroExistente, "Status não encontrado para atualização.");

            // A blank reference clears the message description and forces EnviarImpressoWhatsApp
            // to false. For example, "  " trims to "", so the flag is false even if the DTO sends
            // true.
            var modeloMensagemWhatsAppReferencia = HelperString.ToStringEmptyWhenNull(dto.ModeloMensagemWhatsAppReferencia).Trim();
            var statusDavOsCadastro = StatusDavOsCadastroFactory
                .Init()
                .SetarCodigo(cadastroExistente.Codigo)
                .SetarDescricao(cadastroExistente.Descricao)
                .SetarCor(cadastroExistente.Cor)
                .SetarPadrao(cadastroExistente.Padrao)
                .SetarModeloMensagemWhatsAppReferencia(modeloMensagemWhatsAppReferencia)
                .SetarDescricaoModeloMensagemWhatsApp(HelperString.IsNullOrEmpty(modeloMensagemWhatsAppReferencia)
                    ? string.Empty
                    : HelperString.ToStringEmptyWhenNull(dto.DescricaoModeloMensagemWhatsApp).Trim())
                .SetarEnviarImpressoWhatsApp(!HelperString.IsNullOrEmpty(modeloMensagemWhatsAppReferencia) && dto.EnviarImpressoWhatsApp)
                .SetarAtivo(cadastroExistente.Ativo)
                .SetarVersao(cadastroExistente.Versao)
                .SetarId(cadastroExistente.Id.ToString())
                .Criar();

            _statusDavOsCadastroRepositoryWrite.Update(statusDavOsCadastro);

            return await Task.Factory.StartNew(() => statusDavOsCadastro.ProjectedAsDto());
        }

        public async Task<StatusDavOsCadastroDto> Ativar(StatusDavOsCadastroDto dto)
        {
            return await AlterarSituacao(dto, true);
        }

        public async Task<StatusDavOsCadastroDto> Desativar(StatusDavOsCadastroDto dto)
        {
            return await AlterarSituacao(dto, false);
        }

        /// <summary>
        /// Goes through the full Atualizar, so for a non-default record the DTO must also carry a
        /// valid description and color, which are revalidated.
        /// </summary>
        private async Task<StatusDavOsCadastroDto> AlterarSituacao(StatusDavOsCadastroDto dto, bool ativo)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "StatusDavOsCadastroDto");
            dto.Ativo = ativo;
            return await Atualizar(dto);
        }

        /// <summary>
        /// Filters to active records and orders by code in memory, after loading all of them.
        /// </summary>
        public IEnumerable<StatusDavOsCadastroDto> Obter()
        {
            return ObterCadastros()
                .Where(x => x.Ativo)
                .OrderBy(x => x.Codigo)
                .ProjectedAsCollectionDto();
        }

        /// <summary>
        /// Returns active and inactive records alike, ordered by code.
        /// </summary>
        public IEnumerable<StatusDavOsCadastroDto> ObterCadastrados()
        {
            return ObterCadastros()
                .OrderBy(x => x.Codigo)
                .ProjectedAsCollectionDto();
        }

        public async Task<PaginaEntityDto> PesquisarAtivos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<StatusDavOsCadastro>.Ativo(), informacao, pagina, tamanho);
        }

        public async Task<PaginaEntityDto> PesquisarInativos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<StatusDavOsCadastro>.Inativo(), informacao, pagina, tamanho);
        }

        /// <summary>
        /// The repository applies the specification, the search text and paging, sorting ascending
        /// by Codigo. The page and its list are then projected separately.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<StatusDavOsCadastro> specification, string informacao, short pagina, short tamanho)
        {
            var paginaConsulta = await _statusDavOsCadastroRepositoryRead.Find(
                specification,
                informacao,
                pagina,
                tamanho,
                SortType.Asc,
                x => x.Codigo);

            return paginaConsulta.ProjectedAsDto(paginaConsulta.Lista.ProjectedAsCollectionDto());
        }

        /// <summary>
        /// Loads the existing records once, then handles each built-in default. A missing code is
        /// added. An existing one is rewritten when it is not flagged as default or its description
        /// or color differ from the built-in values.
        /// </summary>
        public void AdicionarCadastroInicial()
        {
            var cadastros = ObterCadastros();

            foreach (var padrao in StatusDocumentosAuxiliaresOrdensServicos.Padroes)
            {
                var existente = cadastros.FirstOrDefault(x => x.Codigo.Equals(padrao.Codigo));
                if (existente == null)
                {
                    _statusDavOsCadastroRepositoryWrite.Add(CriarPadrao(padrao, null));
                    continue;
                }

                if (!existente.Padrao || existente.Descricao != padrao.Descricao || existente.Cor != padrao.Cor)
                {
                    _statusDavOsCadastroRepositoryWrite.Update(CriarPadrao(padrao, existente));
                }
            }

            // Runs after all defaults are written and before hydration, so the hydrated list
            // already includes the seeded records.
            _statusDavOsCadastroRepositoryWrite.GarantirSequenciaMinima(1000);
            HidratarStatusDavOs();
        }

        /// <summary>
        /// Only non-default records are sent as custom statuses (code, description, color). The
        /// inactive codes include default records as well.
        /// </summary>
        public void HidratarStatusDavOs()
        {
            var cadastros = ObterCadastros();

            StatusDocumentosAuxiliaresOrdensServicos.Hidratar(
                cadastros
                    .Where(x => !x.Padrao)
                    .Select(x => new StatusDavOsPersonalizado(x.Codigo, x.Descricao, x.Cor)),
                cadastros.Where(x => !x.Ativo).Select(x => x.Codigo));
        }

        private List<StatusDavOsCadastro> ObterCadastros()
        {
            // An absent result becomes an empty list, so callers can use LINQ on it without
            // checking for null.
            return _statusDavOsCadastroRepositoryRead.Find(EntitySpecification<StatusDavOsCadastro>.All()).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Prefers the Id when it parses and exists. Otherwise it falls back to a positive Codigo;
        /// for example, Id "" and Codigo 5 looks up code 5 in the full list. Otherwise it returns
        /// null, which the callers turn into an assertion failure.
        /// </summary>
        private StatusDavOsCadastro ObterAtual(StatusDavOsCadastroDto dto)
        {
            if (ObjectId.TryParse(dto.Id, out var id))
            {
                var cadastroPorId = _statusDavOsCadastroRepositoryRead.GetById(id);
                if (cadastroPorId.IsNotNull())
                    return cadastroPorId;
            }

            if (dto.Codigo <= 0)
                return null;

            return ObterCadastros().FirstOrDefault(x => x.Codigo.Equals(dto.Codigo));
        }

        /// <summary>
        /// Without an existing record, only code, description, color and the default flag are set.
        /// With one, its id, version, active state and WhatsApp settings are kept, so reseeding
        /// neither reactivates a deactivated default nor drops its automation.
        /// </summary>
        private StatusDavOsCadastro CriarPadrao(TipoStatusDocumentoAuxiliarOrdemServico padrao, StatusDavOsCadastro existente)
        {
            var factory = StatusDavOsCadastroFactory
                .Init()
                .SetarCodigo(padrao.Codigo)
                .SetarDescricao(padrao.Descricao)
                .SetarCor(padrao.Cor)
                .SetarPadrao(true);

            if (existente.IsNotNull())
            {
                factory
                    .SetarId(existente.Id)
                    .SetarVersao(existente.Versao)
                    .SetarAtivo(existente.Ativo)
                    .SetarModeloMensagemWhatsAppReferencia(existente.ModeloMensagemWhatsAppReferencia)
                    .SetarDescricaoModeloMensagemWhatsApp(existente.DescricaoModeloMensagemWhatsApp)
                    .SetarEnviarImpressoWhatsApp(existente.EnviarImpressoWhatsApp);
            }

            return factory.Criar();
        }

        /// <summary>
        /// Blank text fails first. The reserved-word and duplicate checks ignore accents and case,
        /// so "TÓDOS" is rejected and "Orçamento" clashes with an existing "orcamento".
        /// </summary>
        private void ValidarDescricao(string descricao, ObjectId idAtual)
        {
            AssertionConcern.AssertArgumentFalse(string.IsNullOrWhiteSpace(descricao), "Informe a descrição do status.");

            var descricaoPesquisa = HelperString.RemoveDiacritics(descricao).ToLower();
            AssertionConcern.AssertArgumentFalse(descricaoPesquisa.Equals("todos"), "A descrição 'Todos' é reservada pelo sistema.");

            // The record whose id equals idAtual is skipped, so saving a record with its own
            // unchanged description passes.
            AssertionConcern.AssertArgumentFalse(
                ObterCadastros().Any(x => !x.Id.Equals(idAtual) && HelperString.RemoveDiacritics(x.Descricao).ToLower().Equals(descricaoPesquisa)),
                string.Format("Já existe um status com a descrição '{0}'.", descricao));
        }

        private void ValidarCor(string cor)
        {
            // Accepts exactly "#" plus six hex digits; null or empty becomes "" and fails.
            AssertionConcern.AssertArgumentTrue(
                Regex.IsMatch(HelperString.ToStringEmptyWhenNull(cor), "^#[0-9a-fA-F]{6}$"),
                "Informe uma cor válida para o status.");
        }

        /// <summary>
        /// Trims the input. For the eight-digit form it drops the two digits right after "#", so
        /// "#80FF0000" becomes "#ff0000". Any other input is only lowercased and left for
        /// ValidarCor to reject.
        /// </summary>
        private static string NormalizarCor(string cor)
        {
            var corNormalizada = HelperString.ToStringEmptyWhenNull(cor).Trim();

            if (Regex.IsMatch(corNormalizada, "^#[0-9a-fA-F]{8}$"))
                corNormalizada = "#" + corNormalizada.Substring(3);

            return corNormalizada.ToLower();
        }
    }
}
