/*
 * Filters industry schedules by situation and free text. The constructor loads four situations
 * into OpcoesSituacao. ExecutarPesquisa delegates request building to ObterObjetoPesquisa, which
 * packs the selected situation as a code/description pair, the text, the page and the page size
 * into a PesquisaDto. The request goes to IProgramacaoIndustriaModuleService.Pesquisar through the
 * service channel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityFiltroProgramacaoIndustria : EntityOpcao,
            IEntityFiltroProgramacaoIndustria<ProgramacaoIndustriaDto, IProgramacaoIndustriaModuleService>
    {
        public EntityFiltroProgramacaoIndustria(IWService service) : base(service)
        {
            // Unlike the two order filters, no first-entry positioning call follows the fill. What
            // ItemSelecionado holds at search time therefore depends on Lista's own behaviour and
            // the user's pick.
            OpcoesSituacao = new Lista<SituacaoMovimentacao>();
            OpcoesSituacao.Adicionar(Situacoes);
        }

        public Lista<SituacaoMovimentacao> OpcoesSituacao { get; set; }

        public IReadOnlyCollection<SituacaoMovimentacao> Situacoes
            => new List<SituacaoMovimentacao>
            {
                new Aguardando(),
                new Concluido(),
                new Inutilizado(),
                new Todos()
            };

        public override string Descricao => string.Empty;

        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            var pesquisa = ObterObjetoPesquisa(pagina, RegistrosPorPagina);

            return await _service.Canal<IProgramacaoIndustriaModuleService, Task<PaginaEntityDto>>(
                    x => x.Pesquisar(pesquisa));
        }

        /// <summary>
        /// Page size arrives as a parameter rather than being read from RegistrosPorPagina
        /// directly. For example, page 3 with size 20 yields Pagina 3 and Tamanho 20.
        /// </summary>
        private PesquisaDto ObterObjetoPesquisa(short pagina, short registrosPorPagina)
        {
            return new PesquisaDto
            {
                Informacao = new PesquisaIndustriaDto()
                { Situacao = ObterSituacao(OpcoesSituacao.ItemSelecionado), Informacao = Informacao },
                Pagina = pagina,
                Tamanho = registrosPorPagina
            };
        }

        /// <summary>
        /// Reduces the selected situation to its Codigo and Descricao for the request.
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
