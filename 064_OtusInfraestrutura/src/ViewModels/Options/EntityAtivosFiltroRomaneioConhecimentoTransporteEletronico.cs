using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.ViewModels.Options
{
    using MelriRa.Application.Main.Dto;
    using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System;
    using System.Threading.Tasks;

    public class EntityAtivosFiltroRomaneioConhecimentoTransporteEletronico<TDto, TService> : EntityOpcao, IEntityAtivosFiltroRomaneioConhecimentoTransporteEletronico<TDto, TService>
        where TDto : class
        where TService : IRomaneioConhecimentoTransporteEletronicoModuleService
    {
        public Lista<SituacaoMovimentacao> Situacoes { get; protected set; }

        public EntityAtivosFiltroRomaneioConhecimentoTransporteEletronico(IWService service)
            : base(service)
        {
            Situacoes = new Lista<SituacaoMovimentacao>();
            Situacoes.Adicionar(new Todos());
            Situacoes.Adicionar(new Aguardando());
            Situacoes.Adicionar(new Cancelado());
            Situacoes.Adicionar(new Concluido());
            Situacoes.PosicionarNoPrimeiro();
        }

        public override string Descricao => "ativos";

        /// <summary>
        /// The current selection is read on every call, so changing Situacoes between pages changes
        /// what the following pages are filtered by.
        /// </summary>
        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            var objetoPesquisa = new PesquisaDto()
            {
                Informacao = new PesquisaRomaneioConhecimentoTransporteEletronicoDto()
                {
                    SituacaoCodigo = Situacoes.ItemSelecionado.Codigo,
                    Informacao = Informacao
                },
                Pagina = pagina,
                Tamanho = RegistrosPorPagina
            };

            return await _service.Canal<TService, Task<PaginaEntityDto>>(async service => await service.PesquisarAsync(objetoPesquisa));
        }
    }
}
