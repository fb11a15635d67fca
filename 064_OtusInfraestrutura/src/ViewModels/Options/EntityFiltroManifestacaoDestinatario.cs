namespace Otus.Infraestrutura.ViewModels.Options
{
    using System.Threading.Tasks;

    using MelriRa.Application.Main.Dto;
    using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    /// <summary>
    /// Define a entidade padrão de filtro Manifestação Destinatário.
    /// </summary>
    /// <typeparam name="TDto">Tipo do DTO que é utilizado para o filtro.</typeparam>
    /// <typeparam name="TService">Tipo do serviço utilizado para obter o registro com base no Dto.</typeparam>
    public class EntityFiltroManifestacaoDestinatario<TDto, TService> : EntityOpcao, IEntityFiltroManifestacaoDestinatario<TDto, TService>
        where TDto : class
        where TService : IManifestacaoDestinatarioModuleService
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="EntityFiltroManifestacaoDestinatario{TDto,TService}"/>.
        /// </summary>
        /// <param name="service">Instancia do serviço.</param>
        public EntityFiltroManifestacaoDestinatario(IWService service)
            : base(service)
        {
            // The situation list is built before the history list; both must exist before any
            // search runs, because the query reads the selected item of each.
            this.OpcoesSituacao = new Lista<SituacaoManifestacaoDestinatario>();
            this.OpcoesSituacao.Adicionar(new SituacaoManifestacaoDestinatario[]
            {
                new AutorizadoUso(),
                new CienciaOperacao(),
                new ConfirmadaOperacao(),
                new DesconhecidaOperacao(),
                new OperacaoNaoRealizada(),
                new Todos()
            });
            this.OpcoesSituacao.PosicionarNoUltimo();

            this.OpcoesHistorico = new Lista<SituacaoManifestacaoDestinatario>();
            this.OpcoesHistorico.Adicionar(new SituacaoManifestacaoDestinatario[]
            {
                new DownloadXml(),
                new XmlImportado(),
                new Todos()
            });
            this.OpcoesHistorico.PosicionarNoUltimo();
        }

        /// <summary>
        /// Descrição do filtro atual.
        /// </summary>
        public override string Descricao { get { return string.Empty; } }

        /// <summary>
        /// Coleção das opções SituacaoManifestacaoDestinatario disponíveis para seleção.
        /// </summary>
        public Lista<SituacaoManifestacaoDestinatario> OpcoesSituacao { get { return this.GetProperty(() => this.OpcoesSituacao); } set { this.SetProperty(() => this.OpcoesSituacao, value); } }

        /// <summary>
        /// Coleção da SituacaoManifestacaoDestinatarios Historico disponíveis para seleção.
        /// </summary>
        public Lista<SituacaoManifestacaoDestinatario> OpcoesHistorico { get { return this.GetProperty(() => this.OpcoesHistorico); } set { this.SetProperty(() => this.OpcoesHistorico, value); } }

        /// <summary>
        /// Executa a pesquisa no filtro e retorna o mesmo em forma de pagina.
        /// </summary>
        /// <param name="pagina">Pagina que deseja retornar na consulta.</param>
        /// <returns>Uma página consultada com base no filtro.</returns>
        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            // The search object is built at call time, so the page carries whatever situation,
            // history and free text are selected at the moment of the query.
            var pesquisa = this.ObterObjetoPesquisa(pagina, this.RegistrosPorPagina);
            // The lambda captures the already built search object, so later changes to the
            // selections do not alter a request that is already being sent.
            return await this._service.Canal<TService, Task<PaginaEntityDto>>(x => x.PesquisarManifestacoesDestinatarioAsync(pesquisa));
        }

        /// <summary>
        /// Pagina is the requested page and Tamanho the page size; for example, page 3 with 20
        /// records per page asks the service for the third block of 20.
        /// </summary>
        private PesquisaDto ObterObjetoPesquisa(short pagina, short registrosPorPagina)
        {
            return new PesquisaDto()
            {
                Informacao = new PesquisaManifestacaoDestinatarioDto
                {
                    Situacao = this.ObterSituacao(this.OpcoesSituacao.ItemSelecionado),
                    Historico = this.ObterSituacao(this.OpcoesHistorico.ItemSelecionado),
                    Informacao = this.Informacao
                },
                Pagina = pagina,
                Tamanho = registrosPorPagina
            };
        }

        /// <summary>
        /// Only the code and description of the option go to the service; a null selection would
        /// fail here, so each list must keep an item selected.
        /// </summary>
        private CodigoDescricaoDto ObterSituacao(SituacaoManifestacaoDestinatario situacaoMovimentacao)
        {
            return new CodigoDescricaoDto()
            {
                Codigo = situacaoMovimentacao.Codigo,
                Descricao = situacaoMovimentacao.Descricao
            };
        }
    }
}
