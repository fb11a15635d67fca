/*
 * Search options for inactive CTRC movements, generic over the DTO and any
 * IMovimentacaoCtrcModuleService. The constructor offers three situation choices as label/code
 * pairs and positions the list on the first. ExecutarPesquisa sends the chosen code, the free text
 * and the paging to Pesquisar through the service channel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityInativoFiltroMovimentacaoCtrc<TDto, TService> : EntityOpcao,
            IEntityInativosMovimentacaoCtrc<TDto, TService>
            where TDto : class
            where TService : IMovimentacaoCtrcModuleService
    {
        public EntityInativoFiltroMovimentacaoCtrc(IWService service)
            : base(service)
        {
            var opcoes = new List<KeyValuePair<string, int>> { new KeyValuePair<string, int>("todos", 99) };

            opcoes.Add(
                    new KeyValuePair<string, int>("concluído",
                            2));

            opcoes.Add(new KeyValuePair<string, int>("cancelado", 4));

            Tipos = new Lista<KeyValuePair<string, int>>();
            Tipos.Adicionar(opcoes);
            Tipos.PosicionarNoPrimeiro();
        }

        public Lista<KeyValuePair<string, int>> Tipos { get; protected set; }

        public override string Descricao => ("inativos");

        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            // Here Situacao is the raw integer code, not the code/description pair the industry
            // filters send.
            var objetoPesquisa = new PesquisaDto
            {
                Informacao =
                        new PesquisaMovimentacaoCtrcDto { Situacao = Tipos.ItemSelecionado.Value, Informacao = Informacao },
                Pagina = pagina,
                Tamanho = RegistrosPorPagina
            };

            return await _service.Canal<TService, Task<PaginaEntityDto>>(
                service => service.Pesquisar(objetoPesquisa));
        }
    }
}
