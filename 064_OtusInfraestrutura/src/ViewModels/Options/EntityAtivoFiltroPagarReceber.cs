/*
 * A payables/receivables search option for active records, built on three linked selection lists:
 * situation, ordering and due-date option. The constructor loads situations and orderings from
 * ValueObjectService and due-date options from OpcoesPesquisaVencimento.Dados. The initial
 * situation comes from the financial configuration in DadosSistema. A subscription moves the
 * situation whenever the due-date choice changes. ExecutarPesquisa turns the current selections
 * into a PesquisaPagarReceberDto and sends it to PesquisarAtivosAsync on an
 * IPesquisaAtivosInativosCustom service.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.PagamentosRecebimentos.OpcoesPesquisaVencimento;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Ordenacoes;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using Otus.Infraestrutura.Models;
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityAtivoFiltroPagarReceber<TDto, TService> : EntityOpcao, IEntityAtivosFiltroPagarReceber<TDto, TService>
        where TDto : class
        where TService : IPesquisaAtivosInativosCustom
    {
        public EntityAtivoFiltroPagarReceber(IWService service) : base(service)
        {
            Situacoes = new Lista<Situacao>();
            Situacoes.Adicionar(ValueObjectService<Situacao, SituacaoValueObjectRepository>.ObterTodos());
            // The starting situation is the one whose Codigo equals the configured
            // OpcaoSituacaoPadrao.Valor rather than the first item.
            Situacoes.Posicionar(x => x.Codigo == DadosSistema.ConfiguracaoDto.Financeiro.OpcaoSituacaoPadrao.Valor);

            Ordenacoes = new Lista<Ordenacao>();
            Ordenacoes.Adicionar(ValueObjectService<Ordenacao, OrdenacaoValueObjectRepository>.ObterTodos());
            Ordenacoes.PosicionarNoPrimeiro();

            OpcoesVencimento = new Lista<OpcaoPesquisaVencimento>();
            OpcoesVencimento.Adicionar(OpcoesPesquisaVencimento.Dados);
            OpcoesVencimento.PosicionarNoPrimeiro();

            // After this subscription, each later due-date change overrides the situation, even
            // one the user set by hand. For example, choosing an option that resolves to IAtrasada
            // selects the situation with Codigo 2.
            OpcoesVencimento.WhenAlterouItemSelecionado.Subscribe(opcao =>
            {
                // The code is looked up again through OpcoesPesquisaVencimento, because the
                // IPendente/IAtrasada checks below test the object returned by ObterPorCodigo. The
                // list item itself is not tested.
                var opcaoSelecionada = OpcoesPesquisaVencimento.ObterPorCodigo(opcao.Codigo);

                // IPendente maps to code 1 and IAtrasada to code 2. Any other option, including
                // one implementing neither interface, maps to code 7. IPendente is tested first,
                // so it wins if an option implements both.
                if (opcaoSelecionada is IPendente)
                    Situacoes.Posicionar(x => x.Codigo == 1);
                else if (opcaoSelecionada is IAtrasada)
                    Situacoes.Posicionar(x => x.Codigo == 2);
                else
                    Situacoes.Posicionar(x => x.Codigo == 7);
            });
        }

        public override string Descricao { get { return "ativos"; } }

        public Lista<OpcaoPesquisaVencimento> OpcoesVencimento { get; set; }
        public Lista<Situacao> Situacoes { get; set; }
        public Lista<Ordenacao> Ordenacoes { get; set; }

        /// <summary>
        /// Builds the request from the current selections. The due-date list is the only one whose
        /// missing selection is repaired here, by falling back to its first entry.
        /// </summary>
        private PesquisaDto ObterObjetoPesquisa(Int16 pagina, Int16 registrosPorPagina)
        {
            if (!OpcoesVencimento.PossuiItemSelecionado)
            {
                OpcoesVencimento.PosicionarNoPrimeiro();
            }

            // Situation and due-date option are copied into separate CodigoDescricaoDto objects.
            // The ordering is converted by OrdenacaoProjection.ProjectedAsDto.
            return new PesquisaDto
            {
                Informacao = new PesquisaPagarReceberDto()
                {
                    Situacao = new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto { Codigo = Situacoes.ItemSelecionado.Codigo, Descricao = Situacoes.ItemSelecionado.Descricao },
                    Informacao = Informacao,
                    Ordenacao = MelriRa.Infrastructure.Crosscutting.Projection.Financeiros.Ordenacoes.OrdenacaoProjection.ProjectedAsDto(Ordenacoes.ItemSelecionado),
                    OpcaoVencimento = new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto
                    {
                        Codigo = OpcoesVencimento.ItemSelecionado.Codigo,
                        Descricao = OpcoesVencimento.ItemSelecionado.Descricao
                    },
                },
                Pagina = pagina,
                Tamanho = registrosPorPagina
            };
        }

        protected override async Task<IPaginaDto> ExecutarPesquisa(Int16 pagina = 1)
        {
            // The page size comes from the base RegistrosPorPagina; ObterObjetoPesquisa takes it
            // as a parameter instead of reading it directly.
            var objetoPesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);
            return await _service.Canal<TService, Task<PaginaEntityDto>>(async service => await service.PesquisarAtivosAsync(objetoPesquisa));
        }
    }
}
