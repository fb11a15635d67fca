using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityAtivoFiltroGrupoMenuRapido<TDto, TService> : EntityOpcao, IEntityAtivosFiltroGrupoMenuRapido<TDto, TService>
        where TDto : class
        where TService : IGrupoMenuModuleService
    {
        public EntityAtivoFiltroGrupoMenuRapido(IWService service) : base(service)
        {
            List<KeyValuePair<string, Int32>> valoresTipoGrupo = new List<KeyValuePair<string, int>>() { new KeyValuePair<string, int>("todos", 99) };
            // Each label is the member's description in lower case, and each value is cast to int
            // so it fits the same list as the 99 entry.
            valoresTipoGrupo.Add(new KeyValuePair<string, Int32>(TipoGrupoMenu.Grupo.RetornarDescricao().ToLower(), (int)TipoGrupoMenu.Grupo));
            valoresTipoGrupo.Add(new KeyValuePair<string, Int32>(TipoGrupoMenu.GrupoRapido.RetornarDescricao().ToLower(), (int)TipoGrupoMenu.GrupoRapido));
            valoresTipoGrupo.Add(new KeyValuePair<string, Int32>(TipoGrupoMenu.Menu.RetornarDescricao().ToLower(), (int)TipoGrupoMenu.Menu));

            Tipos = new Lista<KeyValuePair<String, Int32>>();
            Tipos.Adicionar(valoresTipoGrupo);
            Tipos.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// The set accessor is protected, so only this class or a subclass can swap the list;
        /// outside code changes the selection.
        /// </summary>
        public Lista<KeyValuePair<String, Int32>> Tipos { get; protected set; }

        public override string Descricao { get { return "ativos"; } }

        protected override async Task<IPaginaDto> ExecutarPesquisa(Int16 pagina = 1)
        {
            var objetoPesquisa = new PesquisaDto
            {
                Informacao = new PesquisaGrupoMenuDto
                {
                    TipoGrupoMenu = Tipos.ItemSelecionado.Value,
                    Informacao = Informacao
                },
                Pagina = pagina,
                Tamanho = RegistrosPorPagina
            };
            // The int value goes into PesquisaGrupoMenuDto unchanged, and the resulting
            // PaginaEntityDto is returned as IPaginaDto.
            return await _service.Canal<TService, Task<PaginaEntityDto>>(async service => await service.PesquisarAtivosAsync(objetoPesquisa));
        }
    }
}
