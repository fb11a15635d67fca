/*
 * Application service for transport-document romaneios of CT-e. It maps DTOs to domain objects
 * through RomaneioConhecimentoTransporteEletronicoProjection, gives new romaneios a per-company
 * sequential number, saves through the write repository and projects results back to DTOs.
 * Searches, the duplicate check and both reports build specifications that start from the caller's
 * company and then add filters for situation and emission date. History entries are appended to a
 * stored romaneio, which is saved and then filled with its carrier's person data before it is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.RomaneiosConhecimentoTransporteEletronico;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;               
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;

using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RomaneiosConhecimentoTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico;

using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// Implements the module contract plus the generic add and update contracts, so the same
    /// Adicionar and Atualizar methods serve callers that go through either interface.
    /// </summary>
    public class RomaneioConhecimentoTransporteEletronicoAppService : IRomaneioConhecimentoTransporteEletronicoAppService,
                                                                      IAdicionarEmpresaAppService<RomaneioConhecimentoTransporteEletronicoDto>,
                                                                      IAtualizarEmpresaAppService<RomaneioConhecimentoTransporteEletronicoDto>
    {
        /// <summary>
        /// Issues the next Numero for a company's romaneio sequence and is used in Adicionar.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        /// <summary>
        /// Read side for lookups by Id, text searches, the duplicate check and the report queries.
        /// </summary>
        private readonly IRomaneioConhecimentoTransporteEletronicoRepositoryRead _repositoryRead;
        /// <summary>
        /// Write side that receives Add for new romaneios and Update after edits or history
        /// entries.
        /// </summary>
        private readonly IRepositoryWrite<RomaneioConhecimentoTransporteEletronico> _repositoryWrite;        
        /// <summary>
        /// Used only by AdicionarHistorico to load the carrier referenced by the romaneio.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="sequenciaMovimentacaoRepositoryWrite"></param>
        /// <param name="repositoryRead"></param>
        /// <param name="repositoryWrite"></param>
        /// <param name="pessoaRepositoryRead"></param>
        public RomaneioConhecimentoTransporteEletronicoAppService(ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite, 
                                                                  IRomaneioConhecimentoTransporteEletronicoRepositoryRead repositoryRead, 
                                                                  IRepositoryWrite<RomaneioConhecimentoTransporteEletronico> repositoryWrite,
                                                                  IPessoaRepositoryRead pessoaRepositoryRead)
        {
            // Dependencies are kept as given; every method below works through these four
            // repositories.
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;            
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        /// <summary>
        /// Adicionar
        /// </summary>
        /// <param name="dto"></param>
        /// <param name="usuarioIdentity"></param>
        /// <returns></returns>
        public async Task<RomaneioConhecimentoTransporteEletronicoDto> Adicionar(RomaneioConhecimentoTransporteEletronicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The DTO must be non-null and transient, with no Id yet; otherwise the assertion
            // rejects it with exception_Invalido formatted with the DTO type name.
            AssertionConcern.AssertArgumentNotNull(dto, typeof(RomaneioConhecimentoTransporteEletronicoDto).Name);
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Resources.Messages.exception_Invalido, typeof(RomaneioConhecimentoTransporteEletronicoDto).Name));

            // Mapping stamps the company and user name from the identity onto the new object.
            var objeto = Morfar(dto, usuarioIdentity);
            // The number is assigned here, after mapping and before Add, so the saved document
            // carries it; each call draws the next value of the company's sequence, whose company
            // Id is parsed from IdEmpresa.
            objeto.SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaRomaneioConhecimentoTransporteEletronico>(HelperObjectId.TryParseReferencia((usuarioIdentity.IdEmpresa))));

            _repositoryWrite.Add(objeto);

            // The DTO is projected on a task started through Task.Factory.StartNew and is built
            // from the in-memory object just added.
            return await Task.Factory.StartNew(() => { return this.Projetar(objeto); });
        }

        /// <summary>
        /// Atualizar
        /// </summary>
        /// <param name="dto"></param>
        /// <param name="usuarioIdentity"></param>
        /// <returns></returns>
        public async Task<RomaneioConhecimentoTransporteEletronicoDto> Atualizar(RomaneioConhecimentoTransporteEletronicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(RomaneioConhecimentoTransporteEletronicoDto).Name);
            // This is the reverse of Adicionar: an update needs a DTO that already has an Id.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Resources.Messages.exception_Invalido, typeof(RomaneioConhecimentoTransporteEletronicoDto).Name));

            // The stored romaneio is loaded by the Id parsed from the DTO.
            var objetoExistente = _repositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));
            var objeto = Morfar(dto, usuarioIdentity);

            // The loaded instance's Atualizar receives the freshly mapped object and the user
            // name; Update and the returned projection then use the mapped object.
            objetoExistente.Atualizar(objeto, usuarioIdentity.NomeUsuario);
            _repositoryWrite.Update(objeto);

            return await Task.Factory.StartNew(() => { return this.Projetar(objeto); });
        }

        /// <summary>
        /// Returns true when a romaneio of the caller's company, in any situation except Cancelado,
        /// is found by FindOne for the given CT-e text; for example, a CT-e that appears only on a
        /// cancelled romaneio gives false.
        /// </summary>
        public bool IsConhecimentoTransporteEletronicoReferenciadoAnteriormente(string conhecimentoTransporteEletronicoReferenciado, IUsuarioIdentity usuarioIdentity)
        {
            ISpecification<RomaneioConhecimentoTransporteEletronico> specification =
                     RomaneioConhecimentoTransporteEletronicoSpecification
                    .PorSituacaoDiferente<Cancelado>(EntityBaseEmpresaSpecification<RomaneioConhecimentoTransporteEletronico>.PorEmpresa(usuarioIdentity.IdEmpresa));

            return _repositoryRead.FindOne(specification, conhecimentoTransporteEletronicoReferenciado, SortType.Ascending, null) != null;
        }

        /// <summary>
        /// Adicionar Histórico do CT-e
        /// </summary>
        /// <param name="dto"></param>
        /// <param name="usuarioIdentity"></param>        
        /// <returns></returns>
        public RomaneioConhecimentoTransporteEletronicoDto AdicionarHistorico(HistoricoRomaneioConhecimentoTransporteEletronicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(ControleEntregaHistoricoDto).Name);
            // The reference must be exactly 24 characters, the length of an ObjectId hex string,
            // before it is parsed.
            AssertionConcern.AssertArgumentLength(dto.RomaneioConhecimentoTransporteEletronicoReferencia, 24, 24, string.Format(Resources.Messages.exception_Invalido, nameof(HistoricoRomaneioConhecimentoTransporteEletronicoDto.RomaneioConhecimentoTransporteEletronicoReferencia)));

            var romaneio = _repositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.RomaneioConhecimentoTransporteEletronicoReferencia));

            #region Valida se o romaneio foi encontrado

                // A reference that parses but matches no romaneio ends here with a plain
                // Exception.
                if (HelperObject.IsNull(romaneio))
                {
                    throw new Exception("Romaneio de CT-e não localizado!");
                }

            #endregion

            // The history entry is built from the DTO plus the current user's name and appended to
            // the aggregate.
            romaneio.AdicionarHistorico(HistoricoRomaneioConhecimentoTransporteEletronicoProjection.Morfar(dto, usuarioIdentity.NomeUsuario));

            // Saving happens before the person lookup, so the carrier data loaded next only
            // enriches the response.
            _repositoryWrite.Update(romaneio);

            // Loads the people whose Id equals the romaneio's TransportadoraReferencia.
            var listaPessoa = _pessoaRepositoryRead.GetByFields(pessoa => pessoa.Id.Equals(romaneio.TransportadoraReferencia));

            // Attaches those people to the romaneio so the projection can include carrier details.
            romaneio.PreencherPessoa(listaPessoa);                        

            return RomaneioConhecimentoTransporteEletronicoProjection.ProjectedAsDto(romaneio);
        }

        /// <summary>
        /// Método para pesquisar
        /// </summary>
        /// <param name="objetoPesquisa"></param>
        /// <param name="usuarioIdentity"></param>
        /// <returns></returns>
        public Task<PaginaEntityDto> Pesquisar(PesquisaDto objetoPesquisa, IUsuarioIdentity usuarioIdentity)
        {
            // Informacao is expected to be a PesquisaRomaneioConhecimentoTransporteEletronicoDto,
            // because its SituacaoCodigo and Informacao are read right after this cast.
            var pesquisaRomaneioConhecimentoTransporteEletronicoDto = objetoPesquisa.Informacao as PesquisaRomaneioConhecimentoTransporteEletronicoDto;

            // The search is limited to the caller's company and to the requested situation code.
            ISpecification<RomaneioConhecimentoTransporteEletronico> specification =
                                   RomaneioConhecimentoTransporteEletronicoSpecification
                                  .PorSituacao(EntityBaseEmpresaSpecification<RomaneioConhecimentoTransporteEletronico>.PorEmpresa(usuarioIdentity.IdEmpresa), pesquisaRomaneioConhecimentoTransporteEletronicoDto.SituacaoCodigo);

            // Hands the free text and paging values to the protected overload, which runs the
            // query.
            return Pesquisar(specification, pesquisaRomaneioConhecimentoTransporteEletronicoDto.Informacao, objetoPesquisa.Pagina, objetoPesquisa.Tamanho);
        }


        /// <summary>
        /// Método para pesquisar
        /// </summary>
        /// <param name="specification"></param>
        /// <param name="informacao"></param>
        /// <param name="pagina"></param>
        /// <param name="tamanho"></param>
        /// <returns></returns>
        protected async Task<PaginaEntityDto> Pesquisar(ISpecification<RomaneioConhecimentoTransporteEletronico> specification, string informacao, short pagina, short tamanho)
        {
            // Results are paged and sorted by Id descending; ObjectIds start with a timestamp, so
            // newer romaneios come first.
            var lista = await _repositoryRead.Find(specification, informacao, pagina, tamanho, SortType.Descending, s => s.Id);

            // Page metadata comes from the repository result and the items are the projected DTOs
            // of that page.
            return PaginaProjection.ProjectedAsDto(lista, Projetar(lista.Lista));
        }

        /// <summary>
        /// Mopfar DTO -> Objeto
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        protected RomaneioConhecimentoTransporteEletronico Morfar(RomaneioConhecimentoTransporteEletronicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // Both Adicionar and Atualizar map through here, so company and user name are always
            // taken from the identity rather than from the DTO.
            return RomaneioConhecimentoTransporteEletronicoProjection.Morfar(dto
                                                                           , usuarioIdentity.IdEmpresa,
                                                                           usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// Projetar Objeto -> DTO
        /// </summary>
        /// <param name="objeto"></param>
        /// <returns></returns>
        protected RomaneioConhecimentoTransporteEletronicoDto Projetar(RomaneioConhecimentoTransporteEletronico objeto)
        {
            // Single-object projection shared by Adicionar and Atualizar.
            return RomaneioConhecimentoTransporteEletronicoProjection.ProjectedAsDto(objeto);
        }

        /// <summary>
        /// Projetar coleção Objetos -> DTO
        /// </summary>
        /// <param name="lista"></param>
        /// <returns></returns>
        protected IEnumerable<RomaneioConhecimentoTransporteEletronicoDto> Projetar(IEnumerable<RomaneioConhecimentoTransporteEletronico> lista)
        {
            // Collection projection used for search pages.
            return RomaneioConhecimentoTransporteEletronicoProjection.ProjectedAsCollectionDto(lista);
        }

        /// <summary>
        /// Obter Romaneios de CT-e Por Periodo Situacao
        /// </summary>
        /// <param name="dataInicial"></param>
        /// <param name="dataFinal"></param>
        /// <param name="situacao"></param>
        /// <param name="usuarioIdentity"></param>
        /// <returns></returns>
        public RomaneioConhecimentoTransporteEletronicoResumoRelatorioDto ObterRomaneiosConhecimentoTransporteEletronicoPorPeriodoSituacao(DateTime dataInicial, DateTime dataFinal, int situacao, IUsuarioIdentity usuarioIdentity)
        {            
            // The filters are nested from the inside out: company first, then situation, then
            // emission date between dataInicial and dataFinal.
            var specification = RomaneioConhecimentoTransporteEletronicoSpecification
                                .PorDataEmissao(RomaneioConhecimentoTransporteEletronicoSpecification
                                .PorSituacao(EntityBaseEmpresaSpecification<RomaneioConhecimentoTransporteEletronico>
                                .PorEmpresa(usuarioIdentity.IdEmpresa), situacao), dataInicial, dataFinal);
            
            // Find is called without paging, so every match in the period is loaded.
            var lista = _repositoryRead.Find(specification);

            // The summary projection receives an empty ObjectId sequence alongside the romaneios.
            return RomaneioConhecimentoTransporteEletronicoProjection.ProjectedAsRomaneioConhecimentoTransporteEletronicoResumoRelatorioDto(lista, Enumerable.Empty<ObjectId>());
        }

        /// <summary>
        /// Obter Romaneios De Conhecimento De Tranporte Eletronico Por Cidade E Bairro
        /// </summary>
        /// <param name="dataInicial"></param>
        /// <param name="dataFinal"></param>
        /// <param name="situacao"></param>
        /// <param name="usuarioIdentity"></param>
        /// <returns></returns>
        public IEnumerable<RomaneioConhecimentoTransporteEletronicoRelatorioPorCidadeBairroDto> ObterRomaneiosConhecimentoTransporteEletronicoPorCidadeEBairro(DateTime dataInicial, DateTime dataFinal, int situacao, IUsuarioIdentity usuarioIdentity)
        {
            // Uses the same company, situation and date filter as the summary report.
            var specification = RomaneioConhecimentoTransporteEletronicoSpecification
                                .PorDataEmissao(RomaneioConhecimentoTransporteEletronicoSpecification
                                .PorSituacao(EntityBaseEmpresaSpecification<RomaneioConhecimentoTransporteEletronico>
                                .PorEmpresa(usuarioIdentity.IdEmpresa), situacao), dataInicial, dataFinal);

            var nfces = _repositoryRead.Find(specification);

            // SelectMany flattens to one row per referenced CT-e: a romaneio with 3 references
            // gives 3 rows repeating its number and dates, and one with none gives no rows. A null
            // neighbourhood becomes empty and the rest is uppercased; ToList materializes the rows
            // before they are returned.
            return nfces.SelectMany(romaneio => romaneio.ConhecimentoTransporteEletronicoReferenciados, (romaneio, romaneioConhecimentoTransporteEletronicoReferenciados) => new RomaneioConhecimentoTransporteEletronicoRelatorioPorCidadeBairroDto
            {
                NumeroRomaneio = romaneio.Numero,
                NumeroDocumento = romaneioConhecimentoTransporteEletronicoReferenciados.Numero,
                BairroTomador = HelperString.ToStringEmptyWhenNull(romaneioConhecimentoTransporteEletronicoReferenciados.BairroTomador).ToUpper(),
                MunicipioTomador = HelperString.ToStringEmptyWhenNull(romaneioConhecimentoTransporteEletronicoReferenciados.MunicipioTomador),
                NomeTomador = HelperString.ToStringEmptyWhenNull(romaneioConhecimentoTransporteEletronicoReferenciados.NomeTomador),
                DataChegada = romaneio.DataChegada,
                DataSaida = romaneio.DataSaida,
                Valor = romaneioConhecimentoTransporteEletronicoReferenciados.Total
            }).ToList();
        }
    }
}
