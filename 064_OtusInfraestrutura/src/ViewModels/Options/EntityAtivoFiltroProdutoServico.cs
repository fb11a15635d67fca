/*
 * Builds the "ativos" product and service search option. The constructor assembles the
 * product-type filter entries that pass the current permission checks. ExecutarPesquisa sends the
 * chosen type, the inherited search text and the paging values to TService.PesquisarAsync. Tipos
 * is the state the two share: it is filled once at construction and read through ItemSelecionado
 * on each search.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.ViewModels.Options
{
    using MelriRa.Application.Main.Dto;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
    using System;
    using System.Threading.Tasks;

    public class EntityAtivoFiltroProdutoServico<TDto, TService> : EntityOpcao, IEntityAtivosFiltroProdutoServico<TDto, TService>
        where TDto : class
        where TService : IProdutoServicoModuleService
    {
        /// <summary>
        /// Each entry pairs a lowercased enum description from HelperEnum.RetornarDescricao with
        /// the TipoProdutoServico value cast to int, and that int is what the search sends.
        /// </summary>
        public Lista<KeyValuePair<string, int>> Tipos { get; protected set; }


        public EntityAtivoFiltroProdutoServico(IWService service)
            : base(service)
        {
            var lista = new List<KeyValuePair<string, int>>() { new KeyValuePair<string, int>("todos", 0) };

            if (DadosSistema.PodeExecutarFuncao(typeof(Comercial), typeof(ZenriZoMEI), typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)))
            {
                lista.Add(new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(TipoProdutoServico.Produto).ToLower(), (int)TipoProdutoServico.Produto));
                lista.Add(new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(TipoProdutoServico.Adicional).ToLower(), (int)TipoProdutoServico.Adicional));
                lista.Add(new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(TipoProdutoServico.Combo).ToLower(), (int)TipoProdutoServico.Combo));
                lista.Add(new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(TipoProdutoServico.Servico).ToLower(), (int)TipoProdutoServico.Servico));

                if (!DadosSistema.IsRestauranteOuHotel)
                    lista.Add(new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(TipoProdutoServico.Insumo).ToLower(), (int)TipoProdutoServico.Insumo));
            }

            if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)))
            {
                // Embalagem and Serie, like Insumo above, are skipped whenever
                // IsRestauranteOuHotel is true, while Kit is added either way.
                if (!DadosSistema.IsRestauranteOuHotel)
                {
                    lista.Add(new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(TipoProdutoServico.Embalagem).ToLower(), (int)TipoProdutoServico.Embalagem));
                    lista.Add(new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(TipoProdutoServico.Serie).ToLower(), (int)TipoProdutoServico.Serie));
                }
                lista.Add(new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(TipoProdutoServico.Kit).ToLower(), (int)TipoProdutoServico.Kit));
            }

            if (DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)))
            {
                lista.Add(new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(TipoProdutoServico.ConsumoInterno).ToLower(), (int)TipoProdutoServico.ConsumoInterno));
            }

            if (DadosSistema.PodeExecutarFuncao(typeof(AdministradorIndustria)))
            {
                lista.Add(new KeyValuePair<string, int>(HelperEnum.RetornarDescricao(TipoProdutoServico.Produzido).ToLower(), (int)TipoProdutoServico.Produzido));
            }

            Tipos = new Lista<KeyValuePair<string, int>>();
            Tipos.Adicionar(lista);
            Tipos.PosicionarNoPrimeiro();
        }

        public override string Descricao => "ativos";

        /// <summary>
        /// Tipos.ItemSelecionado is read when the search runs, so a changed selection applies to
        /// the next search or page request.
        /// </summary>
        protected override async Task<IPaginaDto> ExecutarPesquisa(short pagina = 1)
        {
            var objetoPesquisa = new PesquisaDto()
            {
                Informacao = new PesquisaProdutoServicoDto()
                {
                    TipoProdutoServico = Tipos.ItemSelecionado.Value,
                    Informacao = Informacao
                },
                Pagina = pagina,
                Tamanho = RegistrosPorPagina
            };

            // The query goes through _service.Canal with TService as the contract, calling its
            // PesquisarAsync, and the PaginaEntityDto it yields is returned as IPaginaDto.
            return await _service.Canal<TService, Task<PaginaEntityDto>>(async service => await service.PesquisarAsync(objetoPesquisa));
        }
    }
}
