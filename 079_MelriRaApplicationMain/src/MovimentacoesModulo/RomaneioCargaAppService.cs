/*
 * Turns RomaneioCargaDto objects into RomaneioCarga domain objects through
 * RomaneioCargaProjection, saves them through the write repository, and projects the saved object
 * back to a DTO. New records get a company-scoped sequential number before they are saved. Every
 * query starts from a specification restricted to the caller's IdEmpresa and then narrows it by
 * situation, date or reference. Two report methods read the movements that each record references:
 * one filters by seller through the movement repository, the other flattens the references into
 * rows per city and district.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.RomaneiosCarga;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class RomaneioCargaAppService : IRomaneioCargaAppService,
                                           IAdicionarEmpresaAppService<RomaneioCargaDto>,
                                           IAtualizarEmpresaAppService<RomaneioCargaDto>
    {
        /// <summary>
        /// Separate read and write repositories; the sequence writer supplies numbers for new
        /// records, and the movement and person readers are used only for the seller report and the
        /// history DTO.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IRomaneioCargaRepositoryRead _repositoryRead;
        private readonly IRepositoryWrite<RomaneioCarga> _repositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public RomaneioCargaAppService(
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IRomaneioCargaRepositoryRead repositoryRead,
            IRepositoryWrite<RomaneioCarga> repositoryWrite,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        public async Task<RomaneioCargaDto> Adicionar(RomaneioCargaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(RomaneioCargaDto).Name);
            // A DTO that already has an identity is rejected here, so existing records go through
            // Atualizar.
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), String.Format(Resources.Messages.exception_Invalido, typeof(RomaneioCargaDto).Name));

            var objeto = Morfar(dto, usuarioIdentity);
            // The number comes from the next value of the SequenciaRomaneioCarga sequence for the
            // user's company, so numbering is independent per company. It is set before Add so the
            // saved record already carries it.
            objeto.SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaRomaneioCarga>(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)));

            _repositoryWrite.Add(objeto);

            // The returned DTO is projected from the in-memory object that was just added, not
            // read back from the repository.
            return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        public async Task<RomaneioCargaDto> Atualizar(RomaneioCargaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(RomaneioCargaDto).Name);
            // This is the reverse of Adicionar: only a DTO that already has an identity is
            // accepted.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(),
                                                 String.Format(Resources.Messages.exception_Invalido,
                                                               typeof(RomaneioCargaDto).Name));

            var retorno = _repositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));
            var objeto = Morfar(dto, usuarioIdentity);

            // The stored entity receives the freshly morphed object and the user name through its
            // own Atualizar. The object then written and projected is the morphed one, not the
            // loaded one.
            retorno.Atualizar(objeto, usuarioIdentity.NomeUsuario);

            _repositoryWrite.Update(objeto);

            return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        public bool IsMovimentacaoReferenciadaAnteriormente(string movimentacaoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // Cancelled records are excluded, so a movement used only by cancelled records of the
            // company counts as not yet referenced.
            var spec = RomaneioCargaSpecification.PorSituacaoDiferente<Cancelado>(
                EntityBaseEmpresaSpecification<RomaneioCarga>.PorEmpresa(usuarioIdentity.IdEmpresa));

            var retorno = _repositoryRead.FindOne(spec, movimentacaoReferencia);

            // Any single matching record is enough to return true.
            return retorno != null;
        }

        public RomaneioCargaDto AdicionarHistorico(HistoricoRomaneioCargaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(HistoricoRomaneioCargaDto).Name);
            // The reference must be exactly 24 characters, the length of a MongoDB ObjectId in
            // hex. Shorter or longer strings fail before any lookup.
            AssertionConcern.AssertArgumentLength(dto.RomaneioCargaReferencia, 24, 24,
                String.Format(Resources.Messages.exception_Invalido, "RomaneioCargaReferencia"));

            var romaneio = _repositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.RomaneioCargaReferencia));

            if (romaneio.IsNull())
            {
                throw new Exception("Romaneio de carga não localizado!");
            }

            romaneio.AdicionarHistorico(HistoricoRomaneioCargaProjection.Morfar(dto, usuarioIdentity.NomeUsuario));

            // The history entry is saved here. The person data filled in below happens after this
            // Update, so this call does not write it; it only feeds the returned DTO.
            _repositoryWrite.Update(romaneio);

            var pessoas = _pessoaRepositoryRead.GetByFields(
                    pessoa => pessoa.Id.Equals(romaneio.TransportadoraReferencia));

            romaneio.PreencherPessoa(pessoas);

            return RomaneioCargaProjection.ProjectedAsDto(romaneio);
        }

        public Task<PaginaEntityDto> Pesquisar(PesquisaDto objetoPesquisa, IUsuarioIdentity usuarioIdentity)
        {
            // The 'as' cast yields null when Informacao is not a PesquisaRomaneioCargaDto, and the
            // next statement then fails on filtro.SituacaoCodigo.
            var filtro = objetoPesquisa.Informacao as PesquisaRomaneioCargaDto;

            var spec = RomaneioCargaSpecification.PorSituacao(
               EntityBaseEmpresaSpecification<RomaneioCarga>.PorEmpresa(usuarioIdentity.IdEmpresa)
               , filtro.SituacaoCodigo);

            return Pesquisar(spec, filtro.Informacao, objetoPesquisa.Pagina, objetoPesquisa.Tamanho);
        }

        protected async Task<PaginaEntityDto> Pesquisar(ISpecification<RomaneioCarga> specification, string informacao, short pagina, short tamanho)
        {
            // Results are sorted by Id descending. Page number and page size are passed through
            // unchanged, and the page metadata is kept when the list is projected.
            var busca = await _repositoryRead.Find(specification, informacao, pagina, tamanho, SortType.Descending, x => x.Id);
            return PaginaProjection.ProjectedAsDto(busca, Projetar(busca.Lista));
        }

        protected RomaneioCarga Morfar(RomaneioCargaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // Company and user name come from the identity, not from the DTO.
            return RomaneioCargaProjection.Morfar(dto, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);
        }

        protected RomaneioCargaDto Projetar(RomaneioCarga objeto)
        {
            return RomaneioCargaProjection.ProjectedAsDto(objeto);
        }

        protected IEnumerable<RomaneioCargaDto> Projetar(IEnumerable<RomaneioCarga> lista)
        {
            return RomaneioCargaProjection.ProjectedAsCollectionDto(lista);
        }

        public RomaneioCargaResumoRelatorioDto ObterRomaneiosCargaPorPeriodoSituacaoEVendedor(DateTime dataInicial, DateTime dataFinal, string vendedorReferencia, int situacao,
                                                                     IUsuarioIdentity usuarioIdentity)
        {
            // The specification is built from the inside out: company, then situation, then
            // emission date between dataInicial and dataFinal.
            var specRomaneioCargas = RomaneioCargaSpecification.PorDataEmissao(RomaneioCargaSpecification.PorSituacao(EntityBaseEmpresaSpecification<RomaneioCarga>.PorEmpresa(usuarioIdentity.IdEmpresa), situacao), dataInicial, dataFinal);

            var romaneioCargas = _repositoryRead.Find(specRomaneioCargas);

            // With no seller given, every matching record is summarized and the movement id list
            // passed on is empty.
            if (String.IsNullOrEmpty(vendedorReferencia))
            {
                return RomaneioCargaProjection.ProjectedAsRomaneioCargaResumoRelatorioDto(romaneioCargas, Enumerable.Empty<ObjectId>());
            }

            // Flattens the movement references of all records into one id sequence. It may contain
            // duplicates when two records reference the same movement.
            var movimentacoesReferenciadasIds = romaneioCargas.SelectMany(x => x.MovimentacoesReferenciadases.Select(y => y.MovimentacaoReferencia));

            // Only active movements whose Id is in that list and that belong to the given seller
            // are loaded.
            var specMovimentacoes = MovimentacaoSpecification.PorIdContidoNaLista(EntitySpecification<Movimentacao>.Ativo(), movimentacoesReferenciadasIds);
            specMovimentacoes = MovimentacaoSpecification.PorVendedor(specMovimentacoes, vendedorReferencia);

            var movimentacoes = _movimentacaoRepositoryRead.Find(specMovimentacoes);

            // Keeps only records that reference at least one of the loaded movements and passes
            // those movement ids along. Example: record A references m1 and m2, record B
            // references m3, and the seller owns only m2; A is kept, B is dropped, and the ids are
            // [m2].
            return RomaneioCargaProjection.ProjectedAsRomaneioCargaResumoRelatorioDto(
                romaneioCargas.Where(x => x.MovimentacoesReferenciadases.Any(a => a.MovimentacaoReferencia.In(movimentacoes.Select(b => b.Id).ToArray()))), 
                movimentacoes.Select(b => b.Id));
        }


        /// <summary>
        /// Produces one row per referenced movement of each record matching company, situation and
        /// emission period. A record with no references produces no rows.
        /// </summary>
        public IEnumerable<RomaneioCargaRelatorioPorCidadeBairroDto> ObterRomaneiosCargaPorCidadeEBairro(DateTime dataInicial,
                                                                     DateTime dataFinal, int situacao,
                                                                     IUsuarioIdentity usuarioIdentity)
        {
            return (
                from romaneioCarga in _repositoryRead.Find(RomaneioCargaSpecification.PorDataEmissao(RomaneioCargaSpecification.PorSituacao(EntityBaseEmpresaSpecification<RomaneioCarga>.PorEmpresa(usuarioIdentity.IdEmpresa), situacao), dataInicial, dataFinal))
                from romaneioCargaMovimentacoesReferenciadase in romaneioCarga.MovimentacoesReferenciadases select new RomaneioCargaRelatorioPorCidadeBairroDto
                                                     {
                                                         // Volumes is the total for the whole record,
                                                         // repeated on each of its rows: a record with
                                                         // volumes 3 and 2 and two movements gives two rows,
                                                         // each showing 5. Bairro is upper-cased after
                                                         // ToStringEmptyWhenNull, while Cidade and
                                                         // NomeCliente are not. ToList materializes the rows
                                                         // before they are returned.
                                                         NumeroRomaneio = romaneioCarga.Numero,
                                                         NumeroDocumento = romaneioCargaMovimentacoesReferenciadase.Numero,
                                                         Bairro = romaneioCargaMovimentacoesReferenciadase.BairroPessoa.ToStringEmptyWhenNull().ToUpper(),
                                                         Cidade = romaneioCargaMovimentacoesReferenciadase.MunicipioPessoa.ToStringEmptyWhenNull(),
                                                         NomeCliente = romaneioCargaMovimentacoesReferenciadase.NomePessoa.ToStringEmptyWhenNull(),
                                                         DataChegada = romaneioCarga.DataChegada,
                                                         DataSaida = romaneioCarga.DataSaida,
                                                         Valor = romaneioCargaMovimentacoesReferenciadase.Total,
                                                         Volumes = romaneioCarga.Volumes.Sum(x => x.Volume.Quantidade)
                                                     }).ToList();
        }
    }
}
