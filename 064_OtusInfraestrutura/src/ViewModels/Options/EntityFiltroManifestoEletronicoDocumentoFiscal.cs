namespace Otus.Infraestrutura.ViewModels.Options
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using MelriRa.Application.Main.Dto;
    using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    /// <summary>
    /// Define a entidade padrão de filtro Manifesto Eletrônico de Documentos Fiscais.
    /// </summary>
    /// <typeparam name="TDto">Tipo do DTO que é utilizado para o filtro.</typeparam>
    /// <typeparam name="TService">Tipo do serviço utilizado para obter o registro com base no Dto.</typeparam>
    public class EntityFiltroManifestoEletronicoDocumentoFiscal<TDto, TService> : EntityOpcao, IEntityFiltroManifestoEletronicoDocumentoFiscal<TDto, TService>, IEntityBase<TDto, TService>
        where TDto : class
        where TService : IManifestoEletronicoDocumentoFiscalModuleService
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="EntityFiltroManifestoEletronicoDocumentoFiscal{TDto,TService}"/>.
        /// </summary>
        /// <param name="service">Instancia do serviço.</param>
        public EntityFiltroManifestoEletronicoDocumentoFiscal(IWService service)
            : base(service)
        {
            // Situacoes returns a new list on each read, so these option instances belong to this
            // filter alone.
            this.OpcoesSituacao = new Lista<SituacaoMovimentacao>();
            this.OpcoesSituacao.Adicionar(this.Situacoes);
            this.OpcoesSituacao.PosicionarNoUltimo();
        }

        /// <summary>
        /// Descrição do filtro atual.
        /// </summary>
        public override string Descricao { get { return string.Empty; } }

        /// <summary>
        /// Executa a pesquisa no filtro e retorna o mesmo em forma de pagina.
        /// </summary>
        /// <param name="pagina">Pagina que deseja retornar na consulta.</param>
        /// <returns>Uma página consultada com base no filtro.</returns>
        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            var pesquisa = this.ObterObjetoPesquisa(pagina, this.RegistrosPorPagina);
            // The outgoing manifest service exposes a generic PesquisarAsync rather than a named
            // search method, unlike the recipient declaration filters.
            return await this._service.Canal<TService, Task<PaginaEntityDto>>(x => x.PesquisarAsync(pesquisa));
        }

        /// <summary>
        /// Obtém o Situações em forma de IReadOnlyCollection para popular o componete OpcoesSituacao.
        /// </summary>
        public IReadOnlyCollection<SituacaoMovimentacao> Situacoes
        {
            // Each read builds new instances, so comparing by reference against items held in
            // OpcoesSituacao will not match.
            get
            {
                return new List<SituacaoMovimentacao>()
                                {
                                    new Aguardando(),
                                    new Cancelado(),
                                    new Concluido(),
                                    new Contingencia(),
                                    new Encerrado(),
                                    new Rejeitado(),
                                    new Todos()
                                };
            }
        }

        /// <summary>
        /// Coleção das opções Situação disponíveis para seleção.
        /// </summary>
        public Lista<SituacaoMovimentacao> OpcoesSituacao { get { return this.GetProperty(() => this.OpcoesSituacao); } set { this.SetProperty(() => this.OpcoesSituacao, value); } }

        /// <summary>
        /// Unlike the recipient declaration filters, this search sends no history, only the
        /// situation and the free text.
        /// </summary>
        private PesquisaDto ObterObjetoPesquisa(short pagina, short registrosPorPagina)
        {
            return new PesquisaDto()
            {
                Informacao = new PesquisaManifestoEletronicoDocumentoFiscalDto()
                {
                    Situacao = this.ObterSituacao(this.OpcoesSituacao.ItemSelecionado),
                    Informacao = this.Informacao
                },
                Pagina = pagina,
                Tamanho = registrosPorPagina
            };
        }

        /// <summary>
        /// Only the code and description cross the service boundary; a null selected item would
        /// throw.
        /// </summary>
        private CodigoDescricaoDto ObterSituacao(SituacaoMovimentacao situacaoMovimentacao)
        {
            return new CodigoDescricaoDto()
            {
                Codigo = situacaoMovimentacao.Codigo,
                Descricao = situacaoMovimentacao.Descricao
            };
        }
    }
}
