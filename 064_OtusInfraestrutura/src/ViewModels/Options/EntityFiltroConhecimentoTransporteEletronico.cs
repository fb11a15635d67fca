/*
 * Drives a paged search whose two options are an origin type and a movement situation. The
 * constructor fills OpcoesOrigem from the TipoCTePesquisa enum pairs and OpcoesSituacao from
 * Situacoes. ExecutarPesquisa turns the selected items and the inherited Informacao into a
 * PesquisaConhecimentoTransporteEletronicoDto wrapped in a PesquisaDto. It then sends this to
 * PesquisarAsync on TService, a different call from the PesquisarAvacadoAsync of the advanced
 * variant.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Linq.Expressions;
using Mvvm = MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityFiltroConhecimentoTransporteEletronico<TDto, TService> : Options.EntityOpcao,
        IEntityFiltroConhecimentoTransporteEletronico<TDto, TService>
        where TDto : class
        where TService : IConhecimentoTransporteEletronicoModuleService
    {
        public EntityFiltroConhecimentoTransporteEletronico(IWService service) : base(service)
        {
            // Origin options come from HelperEnum as name/value pairs of TipoCTePesquisa, with the
            // first pair as the starting position.
            OpcoesOrigem = new Mvvm.Lista<KeyValuePair<string, TipoCTePesquisa>>();
            OpcoesOrigem.Adicionar(HelperEnum.ObterParDeValores<TipoCTePesquisa>());
            OpcoesOrigem.PosicionarNoPrimeiro();

            OpcoesSituacao = new Mvvm.Lista<SituacaoMovimentacao>();
            OpcoesSituacao.Adicionar(Situacoes);
            OpcoesSituacao.PosicionarNoUltimo();
        }

        /// <summary>
        /// The description is always empty for this filter.
        /// </summary>
        public override string Descricao
        {
            get
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Each read builds a new list of eight situation objects. Callers get fresh instances
        /// every time, not one shared list.
        /// </summary>
        public IReadOnlyCollection<SituacaoMovimentacao> Situacoes
        {
            get
            {
                return new List<SituacaoMovimentacao> {
                     new Aguardando()
                    , new Cancelado()
                    , new Concluido()
                    , new Contingencia()
                    , new Denegado()
                    , new Inutilizado()
                    , new Rejeitado()
                    , new Todos()
                };
            }
        }

        public Mvvm.Lista<SituacaoMovimentacao> OpcoesSituacao
        {
            get { return GetProperty(() => OpcoesSituacao); }
            set { SetProperty(() => OpcoesSituacao, value); }
        }

        public Mvvm.Lista<KeyValuePair<string, TipoCTePesquisa>> OpcoesOrigem
        {
            get { return GetProperty(() => OpcoesOrigem); }
            set { SetProperty(() => OpcoesOrigem, value); }
        }

        protected override async System.Threading.Tasks.Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            PesquisaDto pesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);

            // PesquisarAsync receives the search object built for the requested page and the
            // inherited RegistrosPorPagina.
            return await _service.Canal<TService, System.Threading.Tasks.Task<PaginaEntityDto>>(x => x.PesquisarAsync(pesquisa));
        }

        /// <summary>
        /// TipoCTe takes the enum Value of the selected origin pair, not its display key. The inner
        /// Informacao copies the inherited free-text Informacao.
        /// </summary>
        private PesquisaDto ObterObjetoPesquisa(short pagina, short registrosPorPagina)
        {
            return new PesquisaDto
            {
                Informacao = new PesquisaConhecimentoTransporteEletronicoDto
                {
                    Situacao = ObterSituacao(OpcoesSituacao.ItemSelecionado),
                    TipoCTe = OpcoesOrigem.ItemSelecionado.Value,
                    Informacao = Informacao
                },
                Pagina = pagina,
                Tamanho = registrosPorPagina
            };
        }

        /// <summary>
        /// Copies only Codigo and Descricao of the selected situation into a plain
        /// CodigoDescricaoDto for the service call.
        /// </summary>
        private CodigoDescricaoDto ObterSituacao(SituacaoMovimentacao situacaoMovimentacao)
        {
            return new CodigoDescricaoDto
            {
                Codigo = situacaoMovimentacao.Codigo,
                Descricao = situacaoMovimentacao.Descricao
            };
        }
    }
}
