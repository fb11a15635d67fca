namespace Otus.Infraestrutura.ViewModels.Options
{
    using System.Threading.Tasks;

    using MelriRa.Application.Main.Dto;
    using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatarioCte;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    /// <summary>
    /// Define a entidade padrão de filtro Manifestação Destinatário Cte.
    /// </summary>
    /// <typeparam name="TDto">Tipo do DTO que é utilizado para o filtro.</typeparam>
    /// <typeparam name="TService">Tipo do serviço utilizado para obter o registro com base no Dto.</typeparam>
    public class EntityFiltroManifestacaoDestinatarioCte<TDto, TService> : EntityOpcao, IEntityFiltroManifestacaoDestinatarioCte<TDto, TService>
        where TDto : class
        where TService : IManifestacaoDestinatarioCteModuleService
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="EntityFiltroManifestacaoDestinatarioCte{TDto,TService}"/>.
        /// </summary>
        /// <param name="service">Instancia do serviço.</param>
        public EntityFiltroManifestacaoDestinatarioCte(IWService service)
            : base(service)
        {
            // The CT-e filter follows the same construction as the NF-e filter, but its situation
            // and history lists use CT-e specific option types.
            this.OpcoesSituacao = new Lista<SituacaoManifestacaoDestinatarioCte>();
            this.OpcoesSituacao.Adicionar(new SituacaoManifestacaoDestinatarioCte[]
            {
                new ServicoEmDesacordo(),
                new CancelarServicoEmDesacordo(),
                new Todos()
            });
            this.OpcoesSituacao.PosicionarNoUltimo();

            // The history list repeats the two disagreement situations next to the download and
            // import entries, so the same option types can appear in both lists independently.
            this.OpcoesHistorico = new Lista<SituacaoManifestacaoDestinatarioCte>();
            this.OpcoesHistorico.Adicionar(new SituacaoManifestacaoDestinatarioCte[]
            {
                new DownloadXml(),
                new XmlImportado(),
                new ServicoEmDesacordo(),
                new CancelarServicoEmDesacordo(),
                new Rejeitado(),
                new Todos()
            });
            this.OpcoesHistorico.PosicionarNoUltimo();
        }

        /// <summary>
        /// Descrição do filtro atual.
        /// </summary>
        public override string Descricao { get { return string.Empty; } }

        /// <summary>
        /// Coleção das opções SituacaoManifestacaoDestinatarioCte disponíveis para seleção.
        /// </summary>
        public Lista<SituacaoManifestacaoDestinatarioCte> OpcoesSituacao { get { return this.GetProperty(() => this.OpcoesSituacao); } set { this.SetProperty(() => this.OpcoesSituacao, value); } }

        /// <summary>
        /// Coleção da SituacaoManifestacaoDestinatarioCte Historico disponíveis para seleção.
        /// </summary>
        public Lista<SituacaoManifestacaoDestinatarioCte> OpcoesHistorico { get { return this.GetProperty(() => this.OpcoesHistorico); } set { this.SetProperty(() => this.OpcoesHistorico, value); } }

        /// <summary>
        /// Executa a pesquisa no filtro e retorna o mesmo em forma de pagina.
        /// </summary>
        /// <param name="pagina">Pagina que deseja retornar na consulta.</param>
        /// <returns>Uma página consultada com base no filtro.</returns>
        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            var pesquisa = this.ObterObjetoPesquisa(pagina, this.RegistrosPorPagina);
            // This calls the CT-e search operation; the shared paging and selection logic lives in
            // the base class, and only the operation differs from the NF-e filter.
            return await this._service.Canal<TService, Task<PaginaEntityDto>>(x => x.PesquisarManifestacoesDestinatarioCteAsync(pesquisa));
        }

        private PesquisaDto ObterObjetoPesquisa(short pagina, short registrosPorPagina)
        {
            // The search object pairs the CT-e situation and history with the free text from the
            // base class, plus the page number and page size.
            return new PesquisaDto()
            {
                Informacao = new PesquisaManifestacaoDestinatarioCteDto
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
        /// A null selected item would throw here, so both lists must never be left without a
        /// selection.
        /// </summary>
        private CodigoDescricaoDto ObterSituacao(SituacaoManifestacaoDestinatarioCte situacaoMovimentacao)
        {
            return new CodigoDescricaoDto()
            {
                Codigo = situacaoMovimentacao.Codigo,
                Descricao = situacaoMovimentacao.Descricao
            };
        }
    }
}
