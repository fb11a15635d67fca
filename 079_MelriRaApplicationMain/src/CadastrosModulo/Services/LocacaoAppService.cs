/*
 * Saves, adds and reads Locacao records, and keeps their image and file attachments on disk in
 * folders beside the running executable, with each file name prefixed by the record id. Saving and
 * adding both convert the DTO with Morfar, rewrite the attachments by deleting and then recreating
 * them, and advance the company's Locacao sequence when the record carries the next free number.
 * The repository write comes next, and then a projection enriched with the linked service, Pessoa
 * and Objeto. Read methods build composed LocacaoSpecifications filters and return either enriched
 * LocacaoDto objects or flat LocacaoRelatorioDto report rows. GerarDavOsLocacao turns a Locacao
 * into a stored Saida movimentacao with one receivable, numbered from a configured sequence.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Models;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Locacoes;
using MelriRa.Application.Core.Projections.CadastrosProjection.Objetos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Interfaces;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Locacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.TipoDavOs;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    /// <summary>
    /// Overrides the Morfar and Projetar hooks declared by the generic CRUD base, so that entity
    /// and DTO conversion goes through LocacaoProjection, and so that single entities are enriched
    /// with their linked records while collections are not.
    /// </summary>
    public class LocacaoAppService : CrudEmpresaAppService<Locacao, LocacaoDto>, ILocacaoAppService, IReferenciaAtualizarAppService<LocacaoDto>
    {
        /// <summary>
        /// Recomputed on every access from the path of the process's main module, so the attachment
        /// folders below are always resolved relative to the executable and not to the working
        /// directory.
        /// </summary>
        private string PastaExecutavel { get { return Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName); } }
        /// <summary>
        /// Image attachments live in Anexos/Locações/Imagens under the executable folder and are
        /// named "{id}-{n}.png".
        /// </summary>
        private string PastaImagens { get { return Path.Combine(this.PastaExecutavel, "Anexos", "Locações", "Imagens"); } }
        /// <summary>
        /// Non-image attachments live in Anexos/Locações/Arquivos and are named "{id}-{original
        /// file name}".
        /// </summary>
        private string PastaArquivos { get { return Path.Combine(this.PastaExecutavel, "Anexos", "Locações", "Arquivos"); } }

        /// <summary>
        /// Declared as IRepositoryBaseWrite, but filled from the IRepositoryWrite constructor
        /// argument; the same instance is also handed to the base class.
        /// </summary>
        private readonly IRepositoryBaseWrite<Locacao> _locacaoRepositoryWrite;
        private readonly IRepositoryRead<Locacao> _locacaoRepositoryRead;
        private readonly IRepositoryRead<Objeto> _objetoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        /// <summary>
        /// Proximo advances a stored counter; it serves both the Locacao sequence and the DAV
        /// movimentacao numbering in GerarDavOsLocacao.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        /// <summary>
        /// Used only to load the company itself as a PessoaDto when building a movimentacao.
        /// </summary>
        private readonly IPessoaAppService _pessoaAppService;
        /// <summary>
        /// Its AtualizarDto fills a MovimentacaoDto before it is morphed and again after it is
        /// stored.
        /// </summary>
        private readonly IMovimentacaoSaidaAppService _movimentacaoAppService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        /// <summary>
        /// Read side of the sequences, used to peek at the Locacao counter without advancing it.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;

        public LocacaoAppService(
            IRepositoryWrite<Locacao> locacaoRepositoryWrite,
            IRepositoryRead<Locacao> locacaoRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            IPessoaAppService pessoaAppService,
            IMovimentacaoSaidaAppService movimentacaoAppService,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryRead<Objeto> objetoRepositoryRead,
            IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
            IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead,
            IContaRepositoryRead contaRepositoryRead,
            ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead)
            : base(locacaoRepositoryRead, locacaoRepositoryWrite)
        {
            // The constructor only stores its dependencies; the Locacao read and write
            // repositories also go to the base through the base(...) call.
            this._locacaoRepositoryWrite = locacaoRepositoryWrite;
            this._locacaoRepositoryRead = locacaoRepositoryRead;
            this._produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            this._configuracaoRepositoryRead = configuracaoRepositoryRead;
            this._sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            this._movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            this._pessoaAppService = pessoaAppService;
            this._movimentacaoAppService = movimentacaoAppService;
            this._pessoaRepositoryRead = pessoaRepositoryRead;
            this._objetoRepositoryRead = objetoRepositoryRead;
            this._planoContaRepositoryRead = planoContaRepositoryRead;
            this._centroCustoRepositoryRead = centroCustoRepositoryRead;
            this._contaRepositoryRead = contaRepositoryRead;
            this._sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
        }

        public async Task<LocacaoDto> AtualizarLocacao(LocacaoDto locacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            // Update and save share one path, so an update also rewrites attachments and can
            // advance the Locacao sequence.
            return await SalvarLocacao(locacaoDto, usuarioIdentity);
        }

        /// <summary>
        /// Writes attachments, possibly advances the sequence, updates the stored entity, and then
        /// returns an enriched projection of the entity that was written.
        /// </summary>
        public async Task<LocacaoDto> SalvarLocacao(LocacaoDto locacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            var objeto = Morfar(locacaoDto, usuarioIdentity);
            // Attachment files are written before the repository update. Errors while deleting or
            // writing individual files are logged inside the helpers and do not stop the save.
            this.SalvarAnexos(locacaoDto, objeto.Id.ToStringEmptyWhenDefault());

            // The counter holds the last number handed out, so the next expected number is counter
            // + 1.
            var numeroAtual = ObterSequenciaLocacao(usuarioIdentity);
            var numeroLocacaoSequencia = numeroAtual + 1;

            // Example: with the counter at 41, a record carrying NumeroLocacao 42 advances the
            // counter so the next new record expects 43. An edited record keeping 17 leaves the
            // counter unchanged.
            if (objeto.NumeroLocacao == numeroLocacaoSequencia)
            {
                var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
                // Proximo is called only for its side effect. Its return value is discarded, and
                // the number already on the entity is kept.
                _sequenciaMovimentacaoRepositoryWrite.Proximo(configuracao.Geral.SequenciaLocacao.ReferenciaObjectId);
            }

            _locacaoRepositoryWrite.Update(objeto);
            // Projetar performs further repository reads for the linked records; it is run as a
            // task so the method can await it.
            var retorno = await Task.Factory.StartNew(() =>
            {
                return this.Projetar(objeto);
            });

            return retorno;
        }

        public async Task<LocacaoDto> AdicionarLocacao(LocacaoDto locacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            // Same steps as SalvarLocacao, except that the entity is inserted with Add instead of
            // Update.
            var locacao = Morfar(locacaoDto, usuarioIdentity);
            // The id converted by ToStringEmptyWhenDefault is used as the prefix of every
            // attachment file name for this record.
            this.SalvarAnexos(locacaoDto, locacao.Id.ToStringEmptyWhenDefault());

            var numeroAtual = ObterSequenciaLocacao(usuarioIdentity);
            var numeroLocacaoSequencia = numeroAtual + 1;

            // Same sequence rule as in SalvarLocacao: the counter moves only when the record's
            // number equals counter + 1.
            if (locacao.NumeroLocacao == numeroLocacaoSequencia)
            {
                var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
                _sequenciaMovimentacaoRepositoryWrite.Proximo(configuracao.Geral.SequenciaLocacao.ReferenciaObjectId);
            }

            // The insert happens after the sequence advance, so the counter has already moved when
            // Add runs.
            _locacaoRepositoryWrite.Add(locacao);
            var retorno = await Task.Factory.StartNew(() =>
            {
                return this.Projetar(locacao);
            });

            return retorno;
        }

        /// <summary>
        /// Reads the current counter of the company's Locacao sequence without changing it. The
        /// company id string from the identity is first parsed into a reference.
        /// </summary>
        public Int32 ObterSequenciaLocacao(IUsuarioIdentity usuarioIdentity)
        {
            var idEmpresa = usuarioIdentity.IdEmpresa.TryParseReferencia();
            var sequenciaMovimentacao = _sequenciaMovimentacaoRepositoryRead.ObterPorEmpresa(TipoSequenciaMovimentacao.Locacao, idEmpresa);
            var retorno = sequenciaMovimentacao.Contador;

            // The stored Contador is converted with ToInt before it is returned.
            return retorno.ToInt();
        }

        /// <summary>
        /// The company id comes from the caller's identity and not from the DTO, so a record is
        /// always morphed for the logged-in company.
        /// </summary>
        protected override Locacao Morfar(LocacaoDto locacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            var retorno = LocacaoProjection.Morfar(locacaoDto, usuarioIdentity.IdEmpresa);

            return retorno;
        }

        /// <summary>
        /// Loads one record by its parsed id and attaches the linked service, Pessoa and Objeto
        /// DTOs whenever the corresponding reference is set.
        /// </summary>
        public LocacaoDto ObterLocacaoReferencia(string locacaoReferencia, string idEmpresa)
        {
            var locacao = _locacaoRepositoryRead.GetById(locacaoReferencia.TryParseReferencia());
            var retorno = LocacaoProjection.ProjectedAsDto(locacao);

            // The service and Pessoa references are ObjectIds, so they are checked with
            // IsDefaultOrEmpty; unset references skip the lookup entirely.
            var servico = locacao.ProdutoServicoEmpresaReferencia.IsDefaultOrEmpty() ? null : this.ObterServico(locacao.ProdutoServicoEmpresaReferencia);
            var pessoa = locacao.PessoaReferencia.IsDefaultOrEmpty() ? null : this.ObterPessoa(locacao.PessoaReferencia);

            // ObjetoReferencia is stored as a string, so it is checked with IsNullOrEmpty and
            // parsed before the lookup.
            var objeto = locacao.ObjetoReferencia.IsNullOrEmpty() ? null : this.ObterObjeto(locacao.ObjetoReferencia.TryParseReferencia());
            // When a lookup is skipped or yields null, the DTO keeps whatever LocacaoProjection
            // put in that property.
            if (servico.IsNotNull())
            {
                retorno.ProdutoServico = servico;
            }
            if (pessoa.IsNotNull())
            {
                retorno.Pessoa = pessoa;
            }
            if (objeto.IsNotNull())
            {
                retorno.ObjetoLocacao = objeto;
            }

            return retorno;
        }

        /// <summary>
        /// Single lookup by Id, projected to a DTO; every enrichment path in this class goes
        /// through it.
        /// </summary>
        public ProdutoServicoEmpresaDto ObterServico(ObjectId servicoReferencia)
        {
            var servico = _produtoServicoRepositoryRead.GetOneBy(x => x.Id, servicoReferencia);
            return ProdutoServicoEmpresaProjection.ProjectedAsDto(servico);
        }

        public PessoaDto ObterPessoa(ObjectId pessoaReferencia)
        {
            var pessoa = this._pessoaRepositoryRead.GetOneBy(x => x.Id, pessoaReferencia);
            var retorno = PessoaProjection.ProjectedAsDto(pessoa);

            return retorno;
        }

        /// <summary>
        /// Projects the Objeto and also fills its PlanoConta and CentroCusto whenever the Objeto
        /// carries their unique codes.
        /// </summary>
        public ObjetoDto ObterObjeto(ObjectId objetoReferencia)
        {
            var objeto = this._objetoRepositoryRead.GetOneBy(x => x.Id, objetoReferencia);
            var retorno = ObjetoProjection.ProjectedAsDto(objeto);

            if (!retorno.PlanoContaCodigoUnico.IsNullOrEmpty())
            {
                // GetByCodigoUnico's result is narrowed with Obter using the same code before
                // projection; the same pattern follows for CentroCusto.
                retorno.PlanoConta = PlanoContaProjection.ProjectedAsDto(this._planoContaRepositoryRead.GetByCodigoUnico(retorno.PlanoContaCodigoUnico).Obter(retorno.PlanoContaCodigoUnico));
            }

            if (!retorno.CentroCustoCodigoUnico.IsNullOrEmpty())
            {
                retorno.CentroCusto = CentroCustoProjection.ProjectedAsDto(this._centroCustoRepositoryRead.GetByCodigoUnico(retorno.CentroCustoCodigoUnico).Obter(retorno.CentroCustoCodigoUnico));
            }

            return retorno;
        }

        /// <summary>
        /// Finalized records of the company, limited to those whose DataFinal lies between the
        /// start of dataInicial's day and the end of dataFinal's day, and enriched like Projetar.
        /// </summary>
        public IEnumerable<LocacaoDto> ObterLocacoesFinalizadas(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            // The specifications are nested from the inside out: active for the company, then
            // DataFinal after dataInicial.Date, then before dataFinal.ToFinalDia(), then the
            // finalized status. A dataInicial at 15:30 is widened back to midnight of the same
            // day.
            var retorno = this._locacaoRepositoryRead.Find(
            LocacaoSpecifications.PorStatusFinalizado(
            LocacaoSpecifications.PorDataFinalMenorQue(
            LocacaoSpecifications.PorDataFinalMaiorQue(Domain.Core.EntityEmpresaSpecification<Locacao>.AtivoPorEmpresa(idEmpresa),
            dataInicial.Date),
            dataFinal.ToFinalDia())));
            // Each record costs up to three extra lookups, and two more when its Objeto has a plan
            // and a cost centre.
            var result = new List<LocacaoDto>();

            foreach (var item in retorno)
            {
                var produtoServico = item.ProdutoServicoEmpresaReferencia.IsDefaultOrEmpty() ? null : this.ObterServico(item.ProdutoServicoEmpresaReferencia);
                var pessoa = item.PessoaReferencia.IsDefaultOrEmpty() ? null : this.ObterPessoa(item.PessoaReferencia);
                var objeto = item.ObjetoReferencia.IsNullOrEmpty() ? null : this.ObterObjeto(item.ObjetoReferencia.TryParseReferencia());
                var dto = LocacaoProjection.ProjectedAsDto(item);
                if (produtoServico.IsNotNull())
                {
                    dto.ProdutoServico = produtoServico;
                }

                if (pessoa.IsNotNull())
                {
                    dto.Pessoa = pessoa;
                }

                if (objeto.IsNotNull())
                {
                    dto.ObjetoLocacao = objeto;
                }

                result.Add(dto);

            }

            // Filtering runs in memory after enrichment and drops records whose last history entry
            // has NovaSituacaoLocacao code 4. The returned sequence is a deferred query over the
            // list.
            return result.Where(x => x.HistoricoLocacao.LastOrDefault().NovaSituacaoLocacao.Codigo != 4);
        }

        /// <summary>
        /// A paged search: situacaoLocacao 99 selects the in-activity status specification, and any
        /// other value filters by that exact status code.
        /// </summary>
        public async Task<IEnumerable<LocacaoDto>> ObterLocacoesAtivas(PesquisaDto pesquisa, Int32 situacaoLocacao, string idEmpresa)
        {
            // Both branches pass the same text taken from pesquisa.Informacao as a
            // TextoNumericoDto, the page number, and the page size cast to Int32. The awaited
            // result exposes the page as Lista.
            var objetoMongo = await (situacaoLocacao == 99 ?
                    this._locacaoRepositoryRead.Find(LocacaoSpecifications.PorStatusEmAtividade(EntityBaseEmpresaSpecification<Locacao>.PorEmpresa(idEmpresa))
                    , pesquisa.Informacao.To<TextoNumericoDto>().Texto, pesquisa.Pagina, (Int32)pesquisa.Tamanho) :
                    this._locacaoRepositoryRead.Find(LocacaoSpecifications.PorStatus(EntityBaseEmpresaSpecification<Locacao>.PorEmpresa(idEmpresa), situacaoLocacao),
                    pesquisa.Informacao.To<TextoNumericoDto>().Texto, pesquisa.Pagina, (Int32)pesquisa.Tamanho));



            var result = new List<LocacaoDto>();

            // Only the records of the current page are enriched.
            foreach (var item in objetoMongo.Lista)
            {
                var produtoServico = item.ProdutoServicoEmpresaReferencia.IsDefaultOrEmpty() ? null : this.ObterServico(item.ProdutoServicoEmpresaReferencia);
                var pessoa = item.PessoaReferencia.IsDefaultOrEmpty() ? null : this.ObterPessoa(item.PessoaReferencia);
                var objeto = item.ObjetoReferencia.IsNullOrEmpty() ? null : this.ObterObjeto(item.ObjetoReferencia.TryParseReferencia());
                var dto = LocacaoProjection.ProjectedAsDto(item);
                if (produtoServico.IsNotNull())
                {
                    dto.ProdutoServico = produtoServico;
                }

                if (pessoa.IsNotNull())
                {
                    dto.Pessoa = pessoa;
                }

                if (objeto.IsNotNull())
                {
                    dto.ObjetoLocacao = objeto;
                }

                result.Add(dto);
            }

            // This is a stable reorder: entries with status code 2 come first and the rest follow,
            // each group keeping the repository order. Both Where calls are deferred over result.
            var reservadoFirst = result.Where(x => x.SituacaoLocacao.Codigo.Equals(2));
            var Outro = result.Where(x => !x.SituacaoLocacao.Codigo.Equals(2));

            return reservadoFirst.Concat(Outro);
        }

        /// <summary>
        /// Date-range query over active entities of any company. idEmpresa does not enter the
        /// specifications.
        /// </summary>
        public IEnumerable<LocacaoDto> ObterLocacoesPorData(DateTime dataInicial, DateTime dataFinal, Int32 situacaoLocacao, string idEmpresa)
        {
            var result = new List<LocacaoDto>();

            // 99 selects the in-activity specification and any other value an exact status; the
            // results are projected without linked records.
            var retorno = situacaoLocacao == 99 ? this._locacaoRepositoryRead.Find(LocacaoSpecifications.PorData(LocacaoSpecifications.PorStatusEmAtividade(EntitySpecification<Locacao>.Ativo()), dataInicial, dataFinal)).ProjectedAsCollectionDto() :
                this._locacaoRepositoryRead.Find(LocacaoSpecifications.PorData(LocacaoSpecifications.PorStatus(EntitySpecification<Locacao>.Ativo(), situacaoLocacao), dataInicial, dataFinal)).ProjectedAsCollectionDto();

            result.AddRange(retorno);

            // For a specific status the method returns here, and the extra query below runs only
            // for 99.
            if (situacaoLocacao != 99)
            {
                return result;
            }
            // For 99, status-2 records whose DataFinal is before dataInicial are appended after
            // the range results. No deduplication is done between the two lists.
            var parcialResultado = this._locacaoRepositoryRead.Find(LocacaoSpecifications.PorDataFinalMenorQue(LocacaoSpecifications.PorStatus(EntitySpecification<Locacao>.Ativo(), 2), dataInicial)).ProjectedAsCollectionDto();
            result.AddRange(parcialResultado);

            return result;
        }

        /// <summary>
        /// Same first query as ObterLocacoesPorData but without the extra status-2 records, so only
        /// the range results come back.
        /// </summary>
        public IEnumerable<LocacaoDto> ObterLocacoesParaAdicionarReserva(DateTime dataInicial, DateTime dataFinal, Int32 situacaoLocacao, string idEmpresa)
        {
            var result = new List<LocacaoDto>();

            var retorno = situacaoLocacao == 99 ? this._locacaoRepositoryRead.Find(LocacaoSpecifications.PorData(LocacaoSpecifications.PorStatusEmAtividade(EntitySpecification<Locacao>.Ativo()), dataInicial, dataFinal)).ProjectedAsCollectionDto() :
                this._locacaoRepositoryRead.Find(LocacaoSpecifications.PorData(LocacaoSpecifications.PorStatus(EntitySpecification<Locacao>.Ativo(), situacaoLocacao), dataInicial, dataFinal)).ProjectedAsCollectionDto();

            result.AddRange(retorno);

            return result;
        }

        /// <summary>
        /// Report rows for one Objeto within the date range. Here 99 drops the status filter
        /// altogether, unlike the DTO queries, where 99 means in-activity.
        /// </summary>
        public IEnumerable<LocacaoRelatorioDto> ObterLocacoesPorObjeto(DateTime dataInicial, DateTime dataFinal, Int32 situacao, string objetoReferencia, string idEmpresa)
        {
            var result = new List<LocacaoRelatorioDto>();

            var objetos = situacao == 99 ? this._locacaoRepositoryRead.Find(LocacaoSpecifications.PorObjeto(LocacaoSpecifications.PorData(EntitySpecification<Locacao>.Ativo(), dataInicial, dataFinal), objetoReferencia)) :
                this._locacaoRepositoryRead.Find(LocacaoSpecifications.PorObjeto(LocacaoSpecifications.PorStatus(LocacaoSpecifications.PorData(EntitySpecification<Locacao>.Ativo(), dataInicial, dataFinal), situacao), objetoReferencia));

            foreach (var o in objetos)
            {
                // Pessoa and Objeto are looked up without checking the references first. The ?.
                // operators below give null fields if a projection yields null.
                var pessoa = ObterPessoa(o.PessoaReferencia);
                var objeto = ObterObjeto(o.ObjetoReferencia.TryParseReferencia());

                // Valor is the record's PrecoUnitario, and Situacao is the status description
                // rather than its code.
                var retorno = new LocacaoRelatorioDto
                {
                    DataInicial = o.DataInicialLocacao,
                    DataFinal = o.DataFinalLocacao,
                    Observacao = o.Observacao,
                    PessoaNome = pessoa?.Nome.ToStringEmptyWhenNull(),
                    PessoaDocumento = pessoa?.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                    Situacao = o.SituacaoLocacao.Descricao,
                    Valor = o.PrecoUnitario,
                    ObjetoDescricao = objeto?.Descricao.ToStringEmptyWhenNull()
                };

                result.Add(retorno);
            }

            return result;
        }

        /// <summary>
        /// In-activity records of one Objeto projected without linked records; the Objeto reference
        /// string is passed to the specification unparsed.
        /// </summary>
        public IEnumerable<LocacaoDto> ObterLocacoesEmAtividadePorObjeto(string objetoReferencia, string idEmpresa)
        {
            var objetos = this._locacaoRepositoryRead.Find(LocacaoSpecifications.PorObjeto(LocacaoSpecifications.PorStatusEmAtividade(EntitySpecification<Locacao>.Ativo()), objetoReferencia));

            return objetos.ProjectedAsCollectionDto();
        }

        //Pesquisa Individual
        public async Task<LocacaoDto> PreencherDto(LocacaoDto dto)
        {
            // A transient DTO is returned untouched. Otherwise the stored entity is reloaded and
            // its Versao and linked DTOs are copied onto the caller's instance, which is also the
            // returned value.
            var retorno = await Task.Factory.StartNew(() =>
            {
                if (!dto.IsTransient())
                {
                    var objeto = this._locacaoRepositoryRead.GetById(dto.Id.TryParseReferencia());
                    var servico = objeto.ProdutoServicoEmpresaReferencia.IsDefaultOrEmpty() ? null : this.ObterServico(objeto.ProdutoServicoEmpresaReferencia);
                    var pessoa = objeto.PessoaReferencia.IsDefaultOrEmpty() ? null : this.ObterPessoa(objeto.PessoaReferencia);

                    var objetoLocado = objeto.ObjetoReferencia.IsNullOrEmpty() ? null : this.ObterObjeto(objeto.ObjetoReferencia.TryParseReferencia());

                    // Versao always comes from the stored entity, overwriting whatever value the
                    // caller sent.
                    dto.Versao = objeto.Versao;

                    if (servico.IsNotNull())
                    {
                        dto.ProdutoServico = servico;
                    }
                    if (pessoa.IsNotNull())
                    {
                        dto.Pessoa = pessoa;
                    }
                    if (objetoLocado.IsNotNull())
                    {
                        dto.ObjetoLocacao = objetoLocado;
                    }
                }

                return dto;
            });

            return retorno;
        }

        /// <summary>
        /// The single-entity hook used after Salvar and Adicionar performs the same enrichment as
        /// ObterLocacaoReferencia, so returned DTOs carry full service, Pessoa and Objeto data.
        /// </summary>
        protected override LocacaoDto Projetar(Locacao locacao)
        {
            var servico = locacao.ProdutoServicoEmpresaReferencia.IsDefaultOrEmpty() ? null : this.ObterServico(locacao.ProdutoServicoEmpresaReferencia);
            var pessoa = locacao.PessoaReferencia.IsDefaultOrEmpty() ? null : this.ObterPessoa(locacao.PessoaReferencia);
            var objeto = locacao.ObjetoReferencia.IsNullOrEmpty() ? null : this.ObterObjeto(locacao.ObjetoReferencia.TryParseReferencia());

            var retorno = LocacaoProjection.ProjectedAsDto(locacao);

            if (servico.IsNotNull())
            {
                retorno.ProdutoServico = servico;
            }
            if (pessoa.IsNotNull())
            {
                retorno.Pessoa = pessoa;
            }
            if (objeto.IsNotNull())
            {
                retorno.ObjetoLocacao = objeto;
            }

            return retorno;
        }

        /// <summary>
        /// The collection hook projects only the Locacao fields, so lists produced through the base
        /// class carry no linked service, Pessoa or Objeto DTOs.
        /// </summary>
        protected override IEnumerable<LocacaoDto> Projetar(IEnumerable<Locacao> lista)
        {
            return LocacaoProjection.ProjectedAsCollectionDto(lista);
        }

        public async Task<IEnumerable<AnexoLocacaoDto>> ObterImagens(String locacacaoReferencia)
        {
            // The folder is created on first use so that DirectoryInfo.GetFiles finds an existing
            // directory.
            if (!Directory.Exists(this.PastaImagens))
                Directory.CreateDirectory(this.PastaImagens);

            var retorno = await Task.Factory.StartNew(() =>
            {
                DirectoryInfo diretorio = new DirectoryInfo(this.PastaImagens);

                // The pattern matches the reference plus a dash: reference "abc" returns abc-1.png
                // and abc-2.png, with each file read fully into memory as raw bytes.
                return diretorio.GetFiles(String.Format("{0}-*.png", locacacaoReferencia)).Select(fileInfo =>
                    new AnexoLocacaoDto
                    {
                        FileName = fileInfo.Name,
                        Image = File.ReadAllBytes(fileInfo.FullName)
                    }).ToList();
            });

            return retorno;
        }

        public async Task<IEnumerable<AnexoLocacaoDto>> ObterArquivos(String locacaoReferencia)
        {
            // Same folder guard as ObterImagens, here for the non-image folder.
            if (!Directory.Exists(this.PastaArquivos))
                Directory.CreateDirectory(this.PastaArquivos);

            var retorno = await Task.Factory.StartNew(() =>
            {
                DirectoryInfo diretorio = new DirectoryInfo(this.PastaArquivos);

                return diretorio.GetFiles(String.Format("{0}-*", locacaoReferencia)).Select(fileInfo =>
                    {
                        AnexoLocacaoDto result = new AnexoLocacaoDto();
                        result.FileName = fileInfo.Name;
                        // The content is sent as a Base64 string, the same format that
                        // CriarArquivosLocacao decodes on save.
                        result.Arquivo = Convert.ToBase64String(File.ReadAllBytes(fileInfo.FullName));
                        // Splitting at the first dash only recovers the original name:
                        // "abc-report-final.pdf" yields "report-final.pdf".
                        result.NomeArquivo = fileInfo.Name.Split(new char[] { '-' }, 2)[1];

                        return result;
                    }).ToList();
            });

            return retorno;
        }


        /// <summary>
        /// Creates both folders, then deletes before creating, so a save replaces the record's
        /// prefixed files with the attachments currently in the DTO.
        /// </summary>
        private void SalvarAnexos(LocacaoDto locacaoDto, String id)
        {
            if (!Directory.Exists(this.PastaImagens))
                Directory.CreateDirectory(this.PastaImagens);
            if (!Directory.Exists(this.PastaArquivos))
                Directory.CreateDirectory(this.PastaArquivos);

            this.ExcluirImagens(locacaoDto);
            this.ExcluirArquivos(locacaoDto);

            this.CriarImagensLocacao(locacaoDto, id);
            this.CriarArquivosLocacao(locacaoDto, id);
        }

        /// <summary>
        /// First removes the images the client listed in AnexosExluidos, matched by exact FileName.
        /// If the DTO still holds any image, it then deletes all of the record's PNGs so
        /// CriarImagensLocacao can rewrite them numbered from 1.
        /// </summary>
        private void ExcluirImagens(LocacaoDto locacaoDto)
        {
            if (locacaoDto.AnexosExluidos.Any(x => x.IsImage))
                this.ExcluirAnexos(
                    locacaoDto.AnexosExluidos.Where(x => x.IsImage).Select(anexo => anexo.FileName).ToArray(),
                    String.Format("{0}-*.png", locacaoDto.Id),
                    this.PastaImagens);
            if (locacaoDto.Anexos.Any(x => x.IsImage))
                this.ExcluirAnexos(String.Format("{0}-*.png", locacaoDto.Id),
                    this.PastaImagens);
        }

        /// <summary>
        /// Mirrors ExcluirImagens for the non-image folder: listed non-image names are removed
        /// first, and if any non-image attachment remains in the DTO, every "{id}-*" file in that
        /// folder is deleted.
        /// </summary>
        private void ExcluirArquivos(LocacaoDto locacaoDto)
        {
            if (locacaoDto.AnexosExluidos.Any())
                this.ExcluirAnexos(
                    locacaoDto.AnexosExluidos.Where(x => !x.IsImage).Select(x => x.FileName).ToArray(),
                    String.Format("{0}-*", locacaoDto.Id),
                    this.PastaArquivos);
            if (locacaoDto.Anexos.Any(x => !x.IsImage))
                this.ExcluirAnexos(String.Format("{0}-*", locacaoDto.Id),
                    this.PastaArquivos);
        }

        /// <summary>
        /// Deletes only the files matching the pattern whose name appears in fileNames, searching
        /// subfolders too. An exception ends the loop, leaves the remaining files in place and is
        /// only logged.
        /// </summary>
        private void ExcluirAnexos(String[] fileNames, String pesquisa, String pasta)
        {
            try
            {
                var directory = new DirectoryInfo(pasta);
                foreach (var fileInfo in directory.GetFiles(pesquisa, System.IO.SearchOption.AllDirectories))
                {
                    // In compares the bare file name, without its directory, against the supplied
                    // names.
                    if (fileInfo.Name.In(fileNames))
                    {
                        fileInfo.Delete();
                    }
                }
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao excluir arquivos da pasta " + pasta, e);
            }
        }

        /// <summary>
        /// Deletes every file matching the pattern in the folder and its subfolders; on error the
        /// rest are skipped and the exception is logged.
        /// </summary>
        private void ExcluirAnexos(String pesquisa, String pasta)
        {
            try
            {
                var directory = new DirectoryInfo(pasta);
                foreach (var fileInfo in directory.GetFiles(pesquisa, System.IO.SearchOption.AllDirectories))
                {
                    fileInfo.Delete();
                }
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao excluir arquivos da pasta " + pasta, e);
            }
        }

        /// <summary>
        /// Each image attachment is decompressed, turned into an image object and saved as
        /// "{id}-{n}.png" in the image folder.
        /// </summary>
        private void CriarImagensLocacao(LocacaoDto locacaoDto, String id)
        {
            var count = 1;
            foreach (var anexo in locacaoDto.Anexos.Where(x => x.IsImage))
            {
                string fileName = String.Format("{0}-{1}.png", id, count);
                try
                {
                    HelperImage.ToImage(HelperImage.Decompress(anexo.Image)).Save(Path.Combine(PastaImagens, fileName));
                    // The counter moves only after a successful save, so numbering has no gaps: if
                    // image 2 fails, the third image is saved as id-2.png.
                    count += 1;
                }
                catch (Exception e)
                {
                    // A failed image is logged and skipped, and the remaining images are still
                    // processed.
                    LoggerFactory.CreateLog().LogError(String.Format("Ocorreu um erro ao criar imagem {0}", fileName), e);
                }
            }
        }

        /// <summary>
        /// Each non-image attachment is decoded from Base64 and written as "{id}-{name}",
        /// overwriting any file already stored under that name.
        /// </summary>
        private void CriarArquivosLocacao(LocacaoDto locacaoDto, String id)
        {
            foreach (var anexo in locacaoDto.Anexos.Where(x => !x.IsImage))
            {
                try
                {
                    var toBytes = Convert.FromBase64String(anexo.Arquivo);
                    // Path.GetFileName keeps only the last segment of the client-supplied name, so
                    // "docs\x.pdf" becomes "{id}-x.pdf" directly inside the files folder.
                    string fileName = String.Format("{0}-{1}", id, Path.GetFileName(anexo.NomeArquivo));
                    File.WriteAllBytes(Path.Combine(PastaArquivos, fileName), toBytes);
                }
                catch (Exception e)
                {
                    // Failures per file, such as invalid Base64, are logged and the loop continues
                    // with the next attachment.
                    LoggerFactory.CreateLog().LogError("Ocorreu um erro ao salvar arquivo na pasta " + PastaArquivos, e);
                }
            }
        }

        /// <summary>
        /// Report rows for reserved, active records of the company whose DataInicial falls in the
        /// range; the dates are passed through as given.
        /// </summary>
        public async Task<IEnumerable<LocacaoRelatorioDto>> ObterPrevisaoInicioLocacao(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            var retorno = await this._locacaoRepositoryRead.FindAsync(LocacaoSpecifications.PorDataInicial(
                                                                            LocacaoSpecifications.PorStatusReservado(
                                                                            EntityEmpresaSpecification<Locacao>.AtivoPorEmpresa(idEmpresa)),
                                                                                dataInicial,
                                                                                dataFinal));

            var result = new List<LocacaoRelatorioDto>();

            foreach (var locacao in retorno)
            {
                // As in ObterLocacoesPorObjeto, the lookups run without reference checks, and null
                // projections give null name, document and description fields.
                var pessoa = this.ObterPessoa(locacao.PessoaReferencia);
                var objeto = this.ObterObjeto(locacao.ObjetoReferencia.TryParseReferencia());

                var locacaoRelatorio = new LocacaoRelatorioDto
                {
                    DataInicial = locacao.DataInicialLocacao,
                    DataFinal = locacao.DataFinalLocacao,
                    Observacao = locacao.Observacao,
                    PessoaNome = pessoa?.Nome.ToStringEmptyWhenNull(),
                    PessoaDocumento = pessoa?.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                    Situacao = locacao.SituacaoLocacao.Descricao,
                    Valor = locacao.PrecoUnitario,
                    ObjetoDescricao = objeto?.Descricao.ToStringEmptyWhenNull()
                };

                result.Add(locacaoRelatorio);
            }

            return result;
        }

        /// <summary>
        /// Report rows for active records of the company in occupied or reserved status whose
        /// DataFinal falls in the range.
        /// </summary>
        public async Task<IEnumerable<LocacaoRelatorioDto>> ObterPrevisaoDevolucaoLocacao(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            var retorno = await this._locacaoRepositoryRead.FindAsync(LocacaoSpecifications.PorDataFinal(
                                                                            LocacaoSpecifications.PorStatusOcupadoOrReservado(
                                                                            EntityEmpresaSpecification<Locacao>.AtivoPorEmpresa(idEmpresa)),
                                                                                dataInicial,
                                                                                dataFinal));

            var result = new List<LocacaoRelatorioDto>();

            foreach (var locacao in retorno)
            {
                var pessoa = this.ObterPessoa(locacao.PessoaReferencia);
                var objeto = this.ObterObjeto(locacao.ObjetoReferencia.TryParseReferencia());

                var locacaoRelatorio = new LocacaoRelatorioDto
                {
                    DataInicial = locacao.DataInicialLocacao,
                    DataFinal = locacao.DataFinalLocacao,
                    Observacao = locacao.Observacao,
                    PessoaNome = pessoa?.Nome.ToStringEmptyWhenNull(),
                    PessoaDocumento = pessoa?.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                    Situacao = locacao.SituacaoLocacao.Descricao,
                    Valor = locacao.PrecoUnitario,
                    ObjetoDescricao = objeto?.Descricao.ToStringEmptyWhenNull()
                };

                result.Add(locacaoRelatorio);
            }

            return result;
        }

        /// <summary>
        /// Report rows for one Pessoa by DataInicial range. The value 99 omits the status filter,
        /// while any other value filters by that exact status.
        /// </summary>
        public async Task<IEnumerable<LocacaoRelatorioDto>> ObterLocacoesPorDataRelatorio(DateTime dataInicial, DateTime dataFinal, Int32 situacaoLocacao, string pessoaRefencia, string idEmpresa)
        {
            // Unlike ObterLocacoesPorPessoaData, the dates are not normalized to whole days here.
            var retorno = situacaoLocacao == 99 ? await this._locacaoRepositoryRead.FindAsync(LocacaoSpecifications
                                                                                                                    .PorDataInicial(LocacaoSpecifications.PorPessoa(
                                                                                                                    EntityEmpresaSpecification<Locacao>.AtivoPorEmpresa(idEmpresa),
                                                                                                                    pessoaRefencia),
                                                                                                                    dataInicial,
                                                                                                                    dataFinal)) :
                                                await this._locacaoRepositoryRead.FindAsync(LocacaoSpecifications.PorDataInicial(
                                                                                            LocacaoSpecifications.PorPessoa(
                                                                                            LocacaoSpecifications.PorStatus(
                                                                                            EntityEmpresaSpecification<Locacao>.AtivoPorEmpresa(idEmpresa), situacaoLocacao),
                                                                                            pessoaRefencia),
                                                                                            dataInicial,
                                                                                            dataFinal));

            var result = new List<LocacaoRelatorioDto>();

            foreach (var locacao in retorno)
            {
                var pessoa = this.ObterPessoa(locacao.PessoaReferencia);
                var objeto = this.ObterObjeto(locacao.ObjetoReferencia.TryParseReferencia());

                var locacaoRelatorio = new LocacaoRelatorioDto
                {
                    DataInicial = locacao.DataInicialLocacao,
                    DataFinal = locacao.DataFinalLocacao,
                    Observacao = locacao.Observacao,
                    PessoaNome = pessoa?.Nome.ToStringEmptyWhenNull(),
                    PessoaDocumento = pessoa?.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                    Situacao = locacao.SituacaoLocacao.Descricao,
                    Valor = locacao.PrecoUnitario,
                    ObjetoDescricao = objeto?.Descricao.ToStringEmptyWhenNull()
                };

                result.Add(locacaoRelatorio);
            }

            return result;
        }

        /// <summary>
        /// DTO query for one Pessoa in which the status filter is always applied (99 gets no
        /// special case), and the dates are widened to the start of dataInicial's day and the end
        /// of dataFinal's day.
        /// </summary>
        public IEnumerable<LocacaoDto> ObterLocacoesPorPessoaData(DateTime dataInicial, DateTime dataFinal, string pessoaRefencia, Int32 situacaoLocacao, string idEmpresa)
        {
            var retorno = this._locacaoRepositoryRead.Find(LocacaoSpecifications.PorDataInicial(
                                                                                LocacaoSpecifications.PorPessoa(
                                                                                LocacaoSpecifications.PorStatus(
                                                                                EntityEmpresaSpecification<Locacao>.AtivoPorEmpresa(idEmpresa),
                                                                                situacaoLocacao),
                                                                                pessoaRefencia),
                                                                                dataInicial.Date,
                                                                                dataFinal.ToFinalDia()));

            var result = new List<LocacaoDto>();

            foreach (var item in retorno)
            {
                var produtoServico = item.ProdutoServicoEmpresaReferencia.IsDefaultOrEmpty() ? null : this.ObterServico(item.ProdutoServicoEmpresaReferencia);
                var pessoa = item.PessoaReferencia.IsDefaultOrEmpty() ? null : this.ObterPessoa(item.PessoaReferencia);
                var objeto = item.ObjetoReferencia.IsNullOrEmpty() ? null : this.ObterObjeto(item.ObjetoReferencia.TryParseReferencia());

                var dto = LocacaoProjection.ProjectedAsDto(item);

                // This path tests the linked DTOs with both IsNotNull and the IsNot checks against
                // the Null DTO types before assigning them, instead of IsNotNull alone.
                if (pessoa.IsNotNull() || pessoa.IsNot<PessoaDtoNull>())
                {
                    dto.Pessoa = pessoa;
                }

                if (produtoServico.IsNotNull() || produtoServico.IsNot<ProdutoServicoEmpresaDtoNull>())
                {
                    dto.ProdutoServico = produtoServico;
                }

                if (objeto.IsNotNull() || objeto.IsNot<ObjetoDtoNull>())
                {
                    dto.ObjetoLocacao = objeto;
                }

                // Versao is copied from the stored entity, as in PreencherDto.
                dto.Versao = item.Versao;

                result.Add(dto);
            }

            return result;
        }

        /// <summary>
        /// Builds and stores a Saida movimentacao for a Locacao. A seed DTO with the customer and
        /// the company goes through AtualizarDto, then gets objects, one receivable, fixed tax
        /// codes and the items, and is morphed, numbered and added. The stored entity is finally
        /// reprojected and refreshed by AtualizarDto.
        /// </summary>
        public async Task<MovimentacaoDto> GerarDavOsLocacao(LocacaoDto locacaoDto, PessoaDto pessoa, IEnumerable<ItemDto> itensDto, IEnumerable<ObjetoDto> objetos, IUsuarioIdentity usuarioIdentity)
        {
            //Recupera informações da Empresa
            var empresa = this._pessoaAppService.ObterPessoaPorId(usuarioIdentity.IdEmpresa);
            var configuracao = this._configuracaoRepositoryRead.Get(usuarioIdentity);

            // The seed holds only the customer, the company, the Saida type and
            // CalculadoPeloSistema; everything else is filled by AtualizarDto and the steps below.
            var movimentacaoDto = new MovimentacaoDto
            {
                Pessoa = pessoa,
                Empresa = empresa,
                Tipo = TipoMovimentacao.Saida,
                CalculadoPeloSistema = true,
            };


            // AtualizarDto returns a base type, so the result is cast with as to MovimentacaoDto.
            var dto = (await this._movimentacaoAppService.AtualizarDto(usuarioIdentity, movimentacaoDto)) as MovimentacaoDto;

            // Every ObjetoDto passed in is wrapped in a MovimentacaoObjetoDto and copied into a
            // new list.
            var movimentacaoObjeto = objetos.Select(x => new MovimentacaoObjetoDto { Objeto = x });
            var movObjeto = new List<MovimentacaoObjetoDto>();
            movObjeto.AddRange(movimentacaoObjeto);

            // The receivable is built separately and becomes the only entry of
            // PagamentosRecebimentos.
            dto.Objetos = movObjeto;

            //Recupera dados Contas
            dto.PagamentosRecebimentos = new List<RecebimentoDto>
            {
                this.ObterDtoCriarRecebimento(locacaoDto, pessoa, itensDto, configuracao)
            };

            // FinalidadeEmissaoNfe is taken from the static list entry with code 1, and
            // NaturezaOperacao below from the entry with code 23, each projected to a DTO.
            dto.FinalidadeEmissaoNfe = FinalidadesEmissaoNFe.Dados.FirstOrDefault(x => x.Codigo == 1).ProjectedAsDto();

            dto.NaturezaOperacao = NaturezasOperacao.Dados.FirstOrDefault(x => x.Codigo == 23).ProjectedAsDto();

            // TipoDavOs takes its description from TiposDavOs.ObterLocacao and is set with code 1.
            dto.TipoDavOs = new Infrastructure.Crosscutting.Dto.CodigoDescricaoDto { Descricao = TiposDavOs.ObterLocacao().Descricao, Codigo = 1 };

            //Adiciona o item
            ((List<ItemDto>)dto.Itens).AddRange(itensDto);

            // Every item, including any already present in dto.Itens, is tagged with the customer
            // passed in.
            foreach (var item in dto.Itens)
            {
                item.PessoaMovimentacao = pessoa;
            }

            // The DTO is morphed into the DAV/OS entity using the user name and the configuration.
            var movimentacao = dto.MorfarDocumentoAuxiliarVendaOrdemServico(usuarioIdentity.NomeUsuario, configuracao);
            // The number comes from the configured DAV sequence, whose reference is parsed with
            // ObjectId.Parse; the counter is advanced before the entity is added.
            movimentacao.SetarNumero(this._sequenciaMovimentacaoRepositoryWrite.Proximo(ObjectId.Parse(configuracao.Saida.SequenciaMovimentacaoDav.Referencia)));
            this._movimentacaoRepositoryWrite.Add(movimentacao);

            // The stored entity is projected back and refreshed by AtualizarDto, so the caller
            // sees the persisted state.
            return (await this._movimentacaoAppService.AtualizarDto(usuarioIdentity, MovimentacaoProjection.ProjectedAsDto(movimentacao))) as MovimentacaoDto;
        }

        /// <summary>
        /// Builds one receivable, choosing each financial field from a fallback chain made of
        /// configured defaults, the Objeto's own settings and the customer's defaults.
        /// </summary>
        private RecebimentoDto ObterDtoCriarRecebimento(LocacaoDto locacaoDto, PessoaDto pessoa, IEnumerable<ItemDto> itensDto, Configuracao configuracao)
        {
            // The account is looked up by description equal to the configured default account, and
            // the payment species by description equal to the configured default species text.
            var conta = this._contaRepositoryRead.GetByFields(x => x.Descricao.Equals(configuracao.Saida.ContaPadrao.Valor)).FirstOrDefault().ProjectedAsDto();
            var especiePagamento = ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>.ValueObjectRepository.Dados.FirstOrDefault(x => x.Descricao.Equals(((Texto)configuracao.Saida.EspeciePagamentoPadrao).Valor)).ProjectedAsDto();

            // If no account matched, or the match projected to the null-object DTO, the livro
            // caixa account is used instead.
            var contaEspecificada = conta.IsNull() || conta.Is<ContaDtoNull>() ? this._contaRepositoryRead.ObterContaLivroCaixa().ProjectedAsDto() : conta;
            // Without a matching species, the first entry of the species list is used.
            var especiePagamentoEspecificada = especiePagamento.IsNull() || especiePagamento.Is<EspeciePagamentoDtoNull>() ? ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>.ValueObjectRepository.Dados.FirstOrDefault().ProjectedAsDto() : especiePagamento;

            // The Objeto's CentroCusto and PlanoConta win when they are set; otherwise the
            // configured Saida defaults are loaded from the tree repositories. This step reads
            // locacaoDto.ObjetoLocacao directly.
            var centroCusto = locacaoDto.ObjetoLocacao.CentroCusto.IsNull() || locacaoDto.ObjetoLocacao.CentroCusto.Is<CentroCustoDtoNull>() ? this._centroCustoRepositoryRead.GetByCodigoUnico(configuracao.Financeiro.CentroCustoSaidaPadrao.Referencia).Obter(configuracao.Financeiro.CentroCustoSaidaPadrao.Referencia).ProjectedAsDto() : locacaoDto.ObjetoLocacao.CentroCusto;
            var planoConta = locacaoDto.ObjetoLocacao.PlanoConta.IsNull() || locacaoDto.ObjetoLocacao.PlanoConta.Is<PlanoContaDtoNull>() ? this._planoContaRepositoryRead.GetByCodigoUnico(configuracao.Financeiro.PlanoContaSaidaPadrao.Referencia).Obter(configuracao.Financeiro.PlanoContaSaidaPadrao.Referencia).ProjectedAsDto() : locacaoDto.ObjetoLocacao.PlanoConta;

            // The customer's Cliente data produces the final account and species, with the choices
            // above passed in to ObterContaPadraoCliente and ObterEspeciePagamentoPadraoCliente.
            var recebimento = new RecebimentoDto
            {
                Conta = pessoa.Cliente.ObterContaPadraoCliente(this._contaRepositoryRead, contaEspecificada),
                EspeciePagamento = pessoa.Cliente.ObterEspeciePagamentoPadraoCliente(especiePagamentoEspecificada),
                CentroCusto = centroCusto,
                PlanoConta = planoConta,
                Valor = itensDto.Sum(x => x.PrecoUnitario),
                DataVencimento = DateTime.Now,
                Ordem = 1
            };

            return recebimento;
        }
    }
}
