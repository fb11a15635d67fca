/*
 * A view-model search option for active ("ativos") records of type TDto, filtered by a
 * TipoDevolucaoPesquisa value. The constructor fills OpcoesTipo with every pair that HelperEnum
 * returns for the enum and starts on the last one. When the base EntityOpcao calls
 * ExecutarPesquisa, it wraps the selected type, the typed Informacao, the page and the page size
 * into a PesquisaDto. It then sends that object to PesquisarAtivosAsync through the _service
 * channel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Application.Main.Dto;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityAtivoFiltroDevolucao<TDto, TService> : EntityOpcao, IEntityAtivosFiltroDevolucao<TDto, TService>
        where TDto : class
        where TService : IDevolucaoModuleService
    {
        public EntityAtivoFiltroDevolucao(IWService service) : base(service)
        {
            OpcoesTipo = new Lista<KeyValuePair<String, TipoDevolucaoPesquisa>>();
            OpcoesTipo.Adicionar(HelperEnum.ObterParDeValores<TipoDevolucaoPesquisa>());
            // The last enum pair is the initial selection, so ExecutarPesquisa has a value to read
            // before the user picks one.
            OpcoesTipo.PosicionarNoUltimo();
        }

        public Lista<KeyValuePair<String, TipoDevolucaoPesquisa>> OpcoesTipo
        {
            // Unlike the auto-properties in the sibling options, this list goes through the base
            // GetProperty/SetProperty pair, so replacing it passes through EntityOpcao.
            get { return GetProperty(() => OpcoesTipo); }
            set { SetProperty(() => OpcoesTipo, value); }
        }

        public override string Descricao { get { return "ativos"; } }

        protected override async Task<IPaginaDto> ExecutarPesquisa(Int16 pagina = 1)
        {
            var objetoPesquisa = new PesquisaDto
            {
                Informacao = new PesquisaDevolucaoDto
                {
                    TipoDevolucao = OpcoesTipo.ItemSelecionado.Value,
                    Informacao = Informacao
                },
                Pagina = pagina,
                Tamanho = RegistrosPorPagina
            };
            // The PaginaEntityDto from the service is returned as the IPaginaDto the base expects,
            // and pagina is 1 when the caller omits it.
            return await _service.Canal<TService, Task<PaginaEntityDto>>(async service => await service.PesquisarAtivosAsync(objetoPesquisa));
        }
    }
}
