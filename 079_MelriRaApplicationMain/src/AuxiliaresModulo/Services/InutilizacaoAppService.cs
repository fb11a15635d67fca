/*
 * Manages inutilizacao records for the caller's company: it maps DTOs to entities, persists them
 * through separate read and write repositories, and passes the XML signing and the handling of
 * returned XML to IInutilizacaoService. The per-user server configuration is fetched from
 * IConfiguracaoServidorRepositoryRead on each call that talks to that service. There are two
 * flows. One works on a stored inutilizacao by its id. The other starts from a movimentacao:
 * GerarXmlInutilizacaoAssinado stores a new inutilizacao and returns its signed XML.
 * AtualizarSituacaoInutilizacaoMovimentacao later finds the inutilizacao whose
 * MovimentacaoReferencia is that movimentacao's Id, applies the returned XML and, on success, adds
 * a Cancelado history entry to the movimentacao.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.PaginaProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// PesquisarAtivos and PesquisarInativos are the members behind the two search interfaces; both
    /// share the private Pesquisar.
    /// </summary>
    public class InutilizacaoAppService : IInutilizacaoAppService, IPesquisaAtivosEmpresaAppService, IPesquisaInativosEmpresaAppService
    {
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryRead<Inutilizacao> _inutilizacaoRepositoryRead;
        private readonly IRepositoryWrite<Inutilizacao> _inutilizacaoRepositoryWrite;
        private readonly IInutilizacaoService _inutilizacaoService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;

        public InutilizacaoAppService(IRepositoryRead<Inutilizacao> inutilizacaoRepositoryRead,
                                       IInutilizacaoService inutilizacaoService,
                                       IRepositoryWrite<Inutilizacao> inutilizacaoRepositoryWrite,
                                       IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
                                       IPessoaRepositoryRead pessoaRepositoryRead,
                                       IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                       IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite)
        {
            _inutilizacaoRepositoryRead = inutilizacaoRepositoryRead;
            _inutilizacaoRepositoryWrite = inutilizacaoRepositoryWrite;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _inutilizacaoService = inutilizacaoService;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
        }

        /// <summary>
        /// Creates a record: the DTO must be non-null and still transient. The company is taken
        /// from the identity, not from the DTO.
        /// </summary>
        public async Task<InutilizacaoDto> Adicionar(InutilizacaoDto inutilizacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(inutilizacaoDto, nameof(inutilizacaoDto));
            AssertionConcern.AssertArgumentTrue(inutilizacaoDto.IsTransient(), string.Format(Resources.Messages.exception_Invalido, nameof(inutilizacaoDto)));

            // Because of the `as` cast, a stored Pessoa that is not an Emitente reaches Morfar as
            // null.
            var emitente = _pessoaRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa)) as Emitente;
            var inutilizacao = InutilizacaoProjection.Morfar(inutilizacaoDto, emitente, usuarioIdentity.NomeUsuario);

            _inutilizacaoRepositoryWrite.Add(inutilizacao);

            // The projection runs on a Task.Factory.StartNew task; awaiting it hands the caller
            // the DTO of the entity that was just added.
            return await Task.Factory.StartNew(() => InutilizacaoProjection.ProjectedAsDto(inutilizacao));
        }

        public async Task<InutilizacaoDto> Atualizar(InutilizacaoDto inutilizacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(inutilizacaoDto, nameof(inutilizacaoDto));
            // Updating needs an existing record, so a transient DTO is rejected here, the reverse
            // of the check in Adicionar.
            AssertionConcern.AssertArgumentFalse(inutilizacaoDto.IsTransient(), nameof(inutilizacaoDto));

            var inutilizacao = _inutilizacaoRepositoryRead.GetById(ObjectId.Parse(inutilizacaoDto.Id));

            // The company id comes from usuarioIdentity.IdEmpresa, so the DTO cannot move the
            // record to another company.
            inutilizacao.Atualizar(ObjectId.Parse(usuarioIdentity.IdEmpresa), inutilizacaoDto.Cnpj, inutilizacaoDto.Ano, inutilizacaoDto.Modelo,
                                       inutilizacaoDto.Serie, inutilizacaoDto.NumeroInicial, inutilizacaoDto.NumeroFinal, inutilizacaoDto.Justificativa, inutilizacaoDto.Ativo, usuarioIdentity.NomeUsuario);

            _inutilizacaoRepositoryWrite.Update(inutilizacao);

            return await Task.Factory.StartNew(() => InutilizacaoProjection.ProjectedAsDto(inutilizacao));
        }

        public InutilizacaoDto Inutilizar(string id, IUsuarioIdentity usuarioIdentity)
        {
            var inutilizacao = _inutilizacaoRepositoryRead.GetById(ObjectId.Parse(id));

            // An already inutilizada record returns its current DTO without loading configuration,
            // calling the service or writing.
            if (inutilizacao.Situacao == SituacaoInutilizacao.Inutilizada)
                return InutilizacaoProjection.ProjectedAsDto(inutilizacao);

            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);

            // The service's returned entity replaces the loaded one, and that returned object is
            // what gets persisted and projected.
            inutilizacao = _inutilizacaoService.Inutilizar(inutilizacao, configuracaoServidor, usuarioIdentity);

            _inutilizacaoRepositoryWrite.Update(inutilizacao);

            return InutilizacaoProjection.ProjectedAsDto(inutilizacao);
        }

        /// <summary>
        /// Defaults are page 1 and 30 items; only the company specification (active or inactive)
        /// differs from PesquisarInativos.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntityEmpresaSpecification<Inutilizacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), informacao, pagina, tamanho);
        }

        public async Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntityEmpresaSpecification<Inutilizacao>.InativoPorEmpresa(usuarioIdentity.IdEmpresa), informacao, pagina, tamanho);
        }

        private async Task<PaginaEntityDto> Pesquisar(ISpecification<Inutilizacao> specification, string informacao, short pagina, short tamanho)
        {
            // Results are sorted ascending; the text in informacao is passed straight to the
            // repository's Find.
            var resultado = await _inutilizacaoRepositoryRead.Find(specification, informacao, pagina, tamanho, SortType.Ascending, null);

            // The page metadata comes from resultado, and only its Lista is projected into entity
            // DTOs.
            return PaginaProjection.ProjectedAsDto(resultado, InutilizacaoProjection.ProjectedAsCollectionDto(resultado.Lista));
        }

        /// <summary>
        /// Only builds and returns signed XML; nothing is saved. The id goes through
        /// TryParseReferencia instead of ObjectId.Parse as used in Atualizar and Inutilizar.
        /// </summary>
        public string ObterXmlInutilizacaoAssinado(string inutilizacaoId, IUsuarioIdentity usuarioIdentity)
        {
            var inutilizacao = _inutilizacaoRepositoryRead.GetById(inutilizacaoId.TryParseReferencia());
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);

            return _inutilizacaoService.GerarXmlInutilizacaoAssinado(inutilizacao, configuracaoServidor, usuarioIdentity);
        }

        public async Task<InutilizacaoDto> AtualizarSituacaoInutilizacao(string inutilizacaoId, string xmlInutilizacao, IUsuarioIdentity usuarioIdentity)
        {
            var inutilizacao = _inutilizacaoRepositoryRead.GetById(inutilizacaoId.TryParseReferencia());
            var inutilizacaoAtualizada = await ProcessarAtualizacaoInutilizacao(inutilizacao, xmlInutilizacao, usuarioIdentity);

            return InutilizacaoProjection.ProjectedAsDto(inutilizacaoAtualizada);
        }

        /// <summary>
        /// Shared by both situation-update methods: it loads configuration, lets the service apply
        /// the returned XML and awaits UpdateAsync before handing back the updated entity.
        /// </summary>
        private async Task<Inutilizacao> ProcessarAtualizacaoInutilizacao(Inutilizacao inutilizacaoBase, string xmlInutilizacao, IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            var inutilizacaoAtualizada = _inutilizacaoService.ProcessarRetornoInutilizacao(inutilizacaoBase, configuracaoServidor, xmlInutilizacao, usuarioIdentity);

            await _inutilizacaoRepositoryWrite.UpdateAsync(inutilizacaoAtualizada);

            return inutilizacaoAtualizada;
        }

        /// <summary>
        /// The movimentacao is cast with `as DocumentoFiscal`, so another movimentacao type reaches
        /// ObterObjetoInutilizacao as null. The historico's Observacao is passed along with it.
        /// </summary>
        public string GerarXmlInutilizacaoAssinado(HistoricoDto historicoMovimentacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, historicoMovimentacaoDto.MovimentacaoReferencia.TryParseReferencia()) as DocumentoFiscal;
            var inutilizacao = _inutilizacaoService.ObterObjetoInutilizacao(historicoMovimentacaoDto.Observacao, movimentacao, usuarioIdentity.NomeUsuario);

            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);

            // The XML is generated before the Add below, so an exception here leaves no new
            // inutilizacao stored.
            var xmlInutilizacaoAssinado = _inutilizacaoService.GerarXmlInutilizacaoAssinado(inutilizacao, configuracaoServidor, usuarioIdentity);

            _inutilizacaoRepositoryWrite.Add(inutilizacao);

            return xmlInutilizacaoAssinado;
        }

        public async Task<MovimentacaoBaseDto> AtualizarSituacaoInutilizacaoMovimentacao(string movimentacaoReferencia,
                                                                                          string xmlInutilizacao,
                                                                                          IUsuarioIdentity usuarioIdentity)
        {
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, movimentacaoReferencia.TryParseReferencia());
            // Looks up the inutilizacao by its MovimentacaoReferencia, matching the movimentacao's
            // Id.
            var inutilizacaoBase = _inutilizacaoRepositoryRead.GetOneBy(x => x.MovimentacaoReferencia, movimentacao.Id);

            // ProcessarAtualizacaoInutilizacao has already saved the inutilizacao when the
            // situation check below runs. A failed return therefore stays stored on the
            // inutilizacao, while the movimentacao is left unchanged.
            var inutilizacaoAtualizada = await ProcessarAtualizacaoInutilizacao(inutilizacaoBase, xmlInutilizacao, usuarioIdentity);

            if (inutilizacaoAtualizada.Situacao != SituacaoInutilizacao.Inutilizada)
                throw new Exception(inutilizacaoAtualizada.Historico.Motivo);

            // The new history entry records the inutilizacao's Justificativa and the acting user's
            // name, and sets the movimentacao to Cancelado.
            var historico = FluentFactory<HistoricoFactory>
                .Init()
                .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                .SetarObservacao(inutilizacaoAtualizada.Justificativa)
                .SetarSituacaoMovimentacao(SituacaoMovimentacao.Cancelado)
                .Criar();

            movimentacao.AdicionarHistorico(historico);

            // The movimentacao is written only after the history entry has been appended, and its
            // DTO is built from that same object.
            _movimentacaoRepositoryWrite.Update(movimentacao);

            return MovimentacaoProjection.ProjectedAsDto(movimentacao);
        }
    }
}
