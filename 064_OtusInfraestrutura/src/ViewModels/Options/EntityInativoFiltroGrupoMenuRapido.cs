/*
 * Search options for inactive menu groups, generic over the DTO and any service deriving from
 * IGrupoMenuModuleService. The constructor builds the type choices and selects the first: a
 * catch-all entry, followed by three TipoGrupoMenu values labelled with their lowercase enum
 * descriptions. ExecutarPesquisa sends the selected entry's integer, the free text and the paging
 * to the service's Pesquisar.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityInativoFiltroGrupoMenuRapido<TDto, TService> : EntityOpcao,
            IEntityInativosFiltroGrupoMenuRapido<TDto, TService>
            where TDto : class
            where TService : IGrupoMenuModuleService
    {
        public EntityInativoFiltroGrupoMenuRapido(IWService service)
            : base(service)
        {
            var opcoes = new List<KeyValuePair<string, int>> { new KeyValuePair<string, int>("todos", 99) };

            // The label comes from HelperEnum.RetornarDescricao, lowercased, and the value is the
            // same member's integer, so the displayed text and the sent code always refer to one
            // enum member.
            opcoes.Add(
                    new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(TipoGrupoMenu.CardapioDigital).ToLower(),
                            (int)TipoGrupoMenu.CardapioDigital));

            opcoes.Add(
                new KeyValuePair<string, int>(
                    HelperEnum.RetornarDescricao(TipoGrupoMenu.Relatorios).ToLower(),
                    (int)TipoGrupoMenu.Relatorios)
            );

            opcoes.Add(
                    new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(TipoGrupoMenu.MenuRapido).ToLower(),
                            (int)TipoGrupoMenu.MenuRapido));

            Tipos = new Lista<KeyValuePair<string, int>>();
            Tipos.Adicionar(opcoes);
            Tipos.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// With a protected setter, only this class or a subclass can replace the list; consumers
        /// change the selection within it.
        /// </summary>
        public Lista<KeyValuePair<string, int>> Tipos { get; protected set; }

        /// <summary>
        /// Labels this option set as the inactive view.
        /// </summary>
        public override string Descricao => ("inativos");

        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            // TipoGrupoMenu receives only ItemSelecionado.Value, the integer half of the pair; the
            // label is never sent.
            var objetoPesquisa = new PesquisaDto
            {
                Informacao = new PesquisaGrupoMenuDto { TipoGrupoMenu = Tipos.ItemSelecionado.Value, Informacao = Informacao },
                Pagina = pagina,
                Tamanho = RegistrosPorPagina
            };

            return await _service.Canal<TService, Task<PaginaEntityDto>>(
                service => service.Pesquisar(objetoPesquisa));
        }
    }
}
