/*
 * Creates hospedagem records from DTOs and reads them back as DTOs, attaching the consumption
 * items charged to each room. Creation turns the DTO into an entity scoped to the user's company
 * and saves its attachments. For room situation codes 1, 2 or 3 it then draws a number from a
 * configured sequence, and finally registers the entity with the write repository. Reads build
 * specification chains over the read repository, project the matches to DTOs, and usually pass
 * them through an enrichment step. That step loads ItemMesaConta rows whose mesa number equals the
 * room number and labels each with its department description. The same repositories are shared
 * with the base CRUD class through the constructor.
 */
namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    using MelriRa.Application.Core.Contracts.CadastrosModulo;
    using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
    using MelriRa.Application.Core.Converter.CadastrosConverter.Hospedagens;
    using MelriRa.Application.Core.Projections.AuxiliaresProjection;
    using MelriRa.Application.Core.Projections.CadastrosProjection.Hospedagens;
    using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
    using MelriRa.Application.Main.Dto;
    using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
    using MelriRa.Application.Main.Dto.Cadastros;
    using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Departamentos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Validator;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using Domain.Core;
    using Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
    using Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos;
    using Domain.Main.Aggregates.CadastrosAgg.Departamentos;
    using Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
    using MoreLinq;
    using NClone;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;

    public partial class HospedagemAppService : CrudEmpresaAppService<Hospedagem, HospedagemDto>, IHospedagemAppService, IReferenciaAtualizarAppService<HospedagemDto>
    {
        private readonly IRepositoryBaseWrite<Hospedagem> _hospedagemRepositoryWrite;
        private readonly IHospedagemRepositoryRead _hospedagemRepositoryRead;
        private readonly IRepositoryRead<ItemMesaConta> _itemMesaContaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoRepositoryRead;
        private readonly IRepositoryRead<AgrupamentoQuarto> _agrupamentoQuartoRepositoryRead;
        private readonly IRepositoryRead<Departamento> _departamentoRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IObjetoRepositoryRead _objetoRepositoryRead;
        private readonly IRepositoryWrite<Objeto> _objetoRepositoryWrite;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IPessoaAppService _pessoaAppService;
        private readonly IMovimentacaoSaidaAppService _movimentacaoAppService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IPessoaRepositoryWrite _pessoaRepositoryWrite;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;

        /// <summary>
        /// Resolved from the running process's main module, so the attachment folders follow the
        /// executable's location rather than the current working directory.
        /// </summary>
        private string PastaExecutavel
        {
            get { return Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName); }
        }

        private string PastaImagens
        {
            // Image attachments live under the executable folder in Anexos/Hospedagens/Imagens; an
            // executable in folder X gives X/Anexos/Hospedagens/Imagens.
            get { return Path.Combine(PastaExecutavel, "Anexos", "Hospedagens", "Imagens"); }
        }

        private string PastaArquivos
        {
            // Same layout as the image folder, ending in Arquivos instead of Imagens.
            get { return Path.Combine(PastaExecutavel, "Anexos", "Hospedagens", "Arquivos"); }
        }

        /// <summary>
        /// The hospedagem read and write repositories are also handed to the base CRUD class, so
        /// inherited operations and the methods here work on the same repository instances.
        /// </summary>
        public HospedagemAppService(IRepositoryWrite<Hospedagem> hospedagemRepositoryWrite,
                                    IHospedagemRepositoryRead hospedagemRepositoryRead,
                                    IRepositoryRead<ItemMesaConta> itemMesaContaRepositoryRead,
                                    IProdutoServicoEmpresaRepositoryRead produtoServicoRepositoryRead,
                                    IRepositoryRead<AgrupamentoQuarto> agrupamentoQuartoRepositoryRead,
                                    IRepositoryRead<Departamento> departamentoRepositoryRead,
                                    IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                    ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
                                    IObjetoRepositoryRead objetoRepositoryRead,
                                    IRepositoryWrite<Objeto> objetoRepositoryWrite,
                                    IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
                                    IPessoaAppService pessoaAppService,
                                    IMovimentacaoSaidaAppService movimentacaoAppService,
                                    IPessoaRepositoryRead pessoaRepositoryRead,
                                    IPessoaRepositoryWrite pessoaRepositoryWrite,
                                    IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                                    IContaRepositoryRead contaRepositoryRead,
                                    IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
                                     IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead)
            : base(hospedagemRepositoryRead, hospedagemRepositoryWrite)
        {
            _hospedagemRepositoryWrite = hospedagemRepositoryWrite;
            _hospedagemRepositoryRead = hospedagemRepositoryRead;
            _itemMesaContaRepositoryRead = itemMesaContaRepositoryRead;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _agrupamentoQuartoRepositoryRead = agrupamentoQuartoRepositoryRead;
            _departamentoRepositoryRead = departamentoRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _objetoRepositoryRead = objetoRepositoryRead;
            _objetoRepositoryWrite = objetoRepositoryWrite;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _pessoaAppService = pessoaAppService;
            _movimentacaoAppService = movimentacaoAppService;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
        }

        public async Task<HospedagemDto> AdicionarHospedagem(HospedagemDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The entity's Id is used below as text to key the attachment storage, so mapping must
            // happen before attachments are saved.
            var hospedagem = Morfar(dto, usuarioIdentity);

            // Attachments are written before numbering and before the repository Add, so they are
            // already on disk if a later step throws.
            SalvarAnexos(dto, hospedagem.Id.ToStringEmptyWhenDefault());

            // Only situation codes 1, 2 and 3 receive a number; any other code is stored without
            // SetarNumero being called.
            if (hospedagem.SituacaoQuarto.Codigo.Equals(2) ||
                hospedagem.SituacaoQuarto.Codigo.Equals(1) ||
                hospedagem.SituacaoQuarto.Codigo.Equals(3))
            {
                // The configuration is read for the current user, and the value returned by
                // Proximo for its SequenciaHospedagem reference is converted to int with
                // HelperObject.ToInt.
                var config = _configuracaoRepositoryRead.Get(usuarioIdentity);
                var numero = HelperObject.ToInt(_sequenciaMovimentacaoRepositoryWrite.Proximo(config.Geral.SequenciaHospedagem.ReferenciaObjectId));

                hospedagem.SetarNumero(numero);
            }

            // The order is mapping, attachments, optional numbering, Adicionar on the entity, then
            // Add, so the entity reaches the repository already numbered.
            hospedagem.Adicionar();
            _hospedagemRepositoryWrite.Add(hospedagem);

            // Projection runs on a separate task and is awaited, so the caller receives the DTO of
            // the same entity instance that was just added.
            return await Task.Factory.StartNew(() => Projetar(hospedagem));
        }

        protected override Hospedagem Morfar(HospedagemDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The company id comes from the identity rather than the DTO, which ties the new
            // entity to the caller's company.
            return HospedagemProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
        }
        
        public async Task<IEnumerable<HospedagemDto>> ObterHospedagensReservaHunit(string idReservaHunit, string idEmpresa)
        {
            // Only active hospedagens of the given company that carry this reservation id are
            // matched; the DTOs are then filled with their consumption items.
            var hospedagems = HospedagemProjection.ProjectedAsCollectionDto(_hospedagemRepositoryRead.Find(
                    HospedagemSpecifications.PorIdReservaHunit(EntityEmpresaSpecification<Hospedagem>.AtivoPorEmpresa(idEmpresa), idReservaHunit)));
            return await PreencherItemMesaConta(hospedagems, idEmpresa);
        }

        public async Task<HospedagemDto> ObterHospedagemReferencia(string hospedagemReferencia, string idEmpresa)
        {
            // The reference string is parsed with TryParseReferencia and the result is used
            // directly as the entity id.
            var hospedagem = _hospedagemRepositoryRead.GetById(hospedagemReferencia.TryParseReferencia());
            var hospedagemDTO = HospedagemProjection.ProjectedAsDto(hospedagem);

            // The service lookup is skipped when the reference is default or empty; ps is then
            // null and Servico keeps whatever the projection set.
            var ps = hospedagem.ProdutoServicoEmpresaReferencia.IsDefaultOrEmpty() ? null : _produtoServicoRepositoryRead.GetOneBy(x => x.Id, hospedagem.ProdutoServicoEmpresaReferencia);

            if (ps.IsNotNull()) // Caso ainda não tenha serviço.
            {
                hospedagemDTO.Servico = ProdutoServicoEmpresaProjection.ProjectedAsDto(ps);
            }

            // The single DTO is wrapped in a list so it can reuse the collection enrichment, and
            // FirstOrDefault takes it back out.
            return (await PreencherItemMesaConta(new List<HospedagemDto>() { hospedagemDTO }, idEmpresa)).FirstOrDefault();
        }

        public async Task<IEnumerable<HospedagemDto>> ObterReservasPorNumeroQuarto(int numeroQuarto)
        {
            // Unlike the other queries, this chain starts from EntitySpecification.Ativo and takes
            // no company id; it narrows to the room number and then to records whose status is in
            // activity.
            var reservaEmAberto = await _hospedagemRepositoryRead.FindAsync(
                           HospedagemSpecifications.PorStatusEmAtividade(
                               HospedagemSpecifications.PorNumeroQuarto(EntitySpecification<Hospedagem>.Ativo(), numeroQuarto)));

            // Returned without item enrichment, unlike the other read methods.
            return HospedagemProjection.ProjectedAsCollectionDto(reservaEmAberto);
        }

        public async Task<IEnumerable<HospedagemDto>> ObterHospedagensFinalizadas(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            // The check-out window covers dataInicial from the start of its day through the
            // ToFinalDia of dataFinal. For example, day 2 to day 5 matches check-outs from day 2
            // at midnight up to the end of day 5. The in-memory filter then drops records whose
            // first history entry became Cancelado, NoShow, DayUse or DayUseFinalizado, or whose
            // last entry became NoShowCancelado. These checks read history entries, so every
            // finalized record is expected to have at least one.
            var hospedagensCheckOut = HospedagemProjection.ProjectedAsCollectionDto(_hospedagemRepositoryRead.Find(HospedagemSpecifications.PorStatusFinalizado(
                HospedagemSpecifications.PorDataCheckOutMenorQue(
                    HospedagemSpecifications.PorDataCheckOutMaiorQue(EntityEmpresaSpecification<Hospedagem>.AtivoPorEmpresa(idEmpresa),
                dataInicial.Date), dataFinal.ToFinalDia())))).Where(x => x.HistoricoHospedagem.FirstOrDefault().NovaSituacaoQuarto.Codigo != (int)SituacaoQuartoEnum.Cancelado
    && x.HistoricoHospedagem.FirstOrDefault().NovaSituacaoQuarto.Codigo != (int)SituacaoQuartoEnum.NoShow
    && x.HistoricoHospedagem.LastOrDefault().NovaSituacaoQuarto.Codigo != (int)SituacaoQuartoEnum.NoShowCancelado
    && x.HistoricoHospedagem.FirstOrDefault().NovaSituacaoQuarto.Codigo != (int)SituacaoQuartoEnum.DayUse
    && x.HistoricoHospedagem.FirstOrDefault().NovaSituacaoQuarto.Codigo != (int)SituacaoQuartoEnum.DayUseFinalizado);

            // Enrichment here uses each stay's own date range.
            return await PreencherItemMesaContaFinalizados(hospedagensCheckOut, idEmpresa);
        }

        /// <summary>
        /// Each hospedagem is handled in turn, with its item query awaited before the next one
        /// starts. Each gets items for its own room number limited to its DataInicialHospedagem to
        /// DataFinalHospedagem window.
        /// </summary>
        public async Task<IEnumerable<HospedagemDto>> PreencherItemMesaContaFinalizados(IEnumerable<HospedagemDto> hospedagens, string idEmpresa)
        {
            var hospedagensItensPreenchidos = new List<HospedagemDto>();

            foreach (var hospedagem in hospedagens)
            {
                var dataInicial = hospedagem.DataInicialHospedagem;
                var dataFinal = hospedagem.DataFinalHospedagem;
                var itens = await ObterItensMesaContaFinalizados(dataInicial, dataFinal, hospedagem.Quarto, idEmpresa);

                // All departments referenced by this stay's items are fetched in one GetIn call
                // and then matched in memory per item.
                var departamentos = _departamentoRepositoryRead.GetIn(x => x.Id, itens.Select(y => y.DepartamentoReferencia.TryParseReferencia()));
                var departamentosItem = new List<ItemMesaContaDto>();

                foreach (var departamentoItem in itens)
                {
                    // Items whose department reference matches none of the loaded departments get
                    // the label "Não especificado".
                    departamentoItem.DepartamentoDescricao = departamentos.FirstOrDefault(x => x.Id.Equals(departamentoItem.DepartamentoReferencia.TryParseReferencia()))?.Descricao ?? "Não especificado";
                    departamentosItem.Add(departamentoItem);
                }

                // Itens is replaced, not appended to, and the DTO passed in is changed in place as
                // well as added to the returned list.
                hospedagem.Itens = departamentosItem;
                hospedagensItensPreenchidos.Add(hospedagem);
            }

            // Runs once over the whole list, only after every hospedagem already has its items
            // set.
            ObterItensConsumidosQuarto(hospedagensItensPreenchidos);

            return hospedagensItensPreenchidos;
        }

        public async Task<IEnumerable<ItemMesaContaDto>> ObterItensMesaContaFinalizados(DateTime dataInicial, DateTime dataFinal, long numero, string idEmpresa)
        {
            // Items are filtered by company with PorEmpresa, with no active check, then by mesa
            // number and by the date-time range. The room number is passed as the mesa number,
            // which is how room consumption is matched to a stay.
            var itensConsumidos = await _itemMesaContaRepositoryRead.FindAsync(
               ItemMesaContaSpecification.PorDataHora(
                   ItemMesaContaSpecification.PorNumeroMesa(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), numero), dataInicial, dataFinal));

            // The entities are projected to ItemMesaContaDto, whose department description is
            // filled in by the caller.
            return RestauranteProjection.ProjectedAsCollectionDto(itensConsumidos);
        }
    }
}
