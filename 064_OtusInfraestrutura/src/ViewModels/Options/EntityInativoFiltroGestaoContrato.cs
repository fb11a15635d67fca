/*
 * Builds the filter state for searching inactive contract-management records and runs that search
 * through the TService channel. The constructor fills two lists of label and number pairs, one for
 * billing types and one for contract statuses. Each list is headed by a catch-all entry with
 * number 0 that is selected first. ExecutarPesquisa reads the current selection of both lists plus
 * the inherited Informacao into a PesquisaDto and sends it with the page number and
 * RegistrosPorPagina.
 */
using Otus.Infraestrutura.ViewModels.Options;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Model.StatusContrato;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public class EntityInativoFiltroGestaoContrato<TDto, TService> : EntityOpcao, IEntityInativoGestaoContrato<TDto, TService>
        where TDto : class
        where TService : IGestaoContratoModuleService
    {
        public EntityInativoFiltroGestaoContrato(IWService service) : base(service)
        {
            
            var listTipoFater = new List<KeyValuePair<string, int>>
            {
                new KeyValuePair<string, int>("todos",0)

            };

            // Labels come from the enum descriptions converted to lower case, and the number is
            // the enum's integer value, so the service receives the TipoFaturamentoContrato value
            // as an int.
            listTipoFater.Add(new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(TipoFaturamentoContrato.PreFaturado).ToLower(), (int)TipoFaturamentoContrato.PreFaturado));

            listTipoFater.Add(new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(TipoFaturamentoContrato.Recorrente).ToLower(), (int)TipoFaturamentoContrato.Recorrente));
           

            Tipos = new Lista<KeyValuePair<string, int>>();
            Tipos.Adicionar(listTipoFater);

            // Starting on the first entry means an untouched filter sends TipoFaturamento 0.
            Tipos.PosicionarNoPrimeiro();

            var listSit = new List<KeyValuePair<string, int>>
            {
                new KeyValuePair<string, int>("todas",0)

            };

            // Each status is looked up by its code and contributes its lower-cased description as
            // the label and its Codigo as the value; the lookup runs once for the label and again
            // for the value.
            listSit.Add(new KeyValuePair<string, int>(StatusGestaoContratos.ObterPorCodigo(StatusGestaoContratos.valido).Descricao.ToLower(), 
                StatusGestaoContratos.ObterPorCodigo(StatusGestaoContratos.valido).Codigo));

            listSit.Add(new KeyValuePair<string, int>(StatusGestaoContratos.ObterPorCodigo(StatusGestaoContratos.cancelado).Descricao.ToLower(),
                StatusGestaoContratos.ObterPorCodigo(StatusGestaoContratos.cancelado).Codigo));


            listSit.Add(new KeyValuePair<string, int>(StatusGestaoContratos.ObterPorCodigo(StatusGestaoContratos.vencido).Descricao.ToLower(),
                StatusGestaoContratos.ObterPorCodigo(StatusGestaoContratos.vencido).Codigo));


            // This entry uses a fixed label instead of the status description, while its value
            // still comes from the venceTrintaDias status code.
            listSit.Add(new KeyValuePair<string, int>("vence em 30 dias",
                StatusGestaoContratos.ObterPorCodigo(StatusGestaoContratos.venceTrintaDias).Codigo));

            Situacoes = new Lista<KeyValuePair<string, int>>();
            Situacoes.Adicionar(listSit);

            Situacoes.PosicionarNoPrimeiro();

            
        }

        

        public Lista<KeyValuePair<string, int>> Tipos { get; protected set; }


        public Lista<KeyValuePair<string,int>> Situacoes { get; protected set; }
        public override string Descricao
        {
            get
            {
                return "inativos";
            }
        }
        protected override async Task<IPaginaDto> ExecutarPesquisa(Int16 pagina = 1)
        {
            // The request is built before the channel call, so it holds the selections as they
            // were when the search started; StatusContrato carries only the Codigo, with no
            // Descricao.
            var objetoPesquisa = new PesquisaDto
            {
                Informacao = new PesquisaGestaoContratoDto
                {
                    StatusContrato = new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto { Codigo = Situacoes.ItemSelecionado.Value },
                    TipoFaturamento = Tipos.ItemSelecionado.Value,

                    Informacao = Informacao
                },
                
                Pagina = pagina,
                Tamanho = RegistrosPorPagina
            };
            return  await _service.Canal<TService, Task<PaginaEntityDto>>(async service =>
            {
                return await service.PesquisarInativosAsync(objetoPesquisa);
            });
        }
    }
}
