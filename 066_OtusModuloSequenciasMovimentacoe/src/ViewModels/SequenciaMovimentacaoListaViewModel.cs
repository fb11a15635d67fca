/*
 * Shows the movement sequences of a single type, chosen by a navigation parameter, as a list
 * screen built on the shared ListaEntity base. OnParametroInformado stores the type and sets the
 * title before the base handles navigation. Each time the first page of items is filled, the
 * handler keeps only the items of that type and rebuilds the list from them. New records are
 * created with the same type already set. The stored type is the only state this class keeps, and
 * it links navigation, filtering and adding.
 */
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;
using System;
using System.Linq;

namespace Otus.Modulo.SequenciasMovimentacoes.ViewModels
{
    /// <summary>
    /// List view model whose add and update forms are the two ficha views, referred to by their
    /// type names.
    /// </summary>
    public class SequenciaMovimentacaoListaViewModel : ListaEntity<SequenciaMovimentacaoDto, SequenciaMovimentacaoViewModel, ISequenciaMovimentacaoModuleService, SequenciaMovimentacao>
    {
        /// <summary>
        /// Type chosen through navigation; zero until a parameter arrives. It drives both the
        /// filter and the type given to new records.
        /// </summary>
        private TipoSequenciaMovimentacao _sequenciaMovimentacao;

        public SequenciaMovimentacaoListaViewModel(ISessao sessao, IEntityAtivos<SequenciaMovimentacaoDto, ISequenciaMovimentacaoModuleService> ativos, IEntityInativos<SequenciaMovimentacaoDto, ISequenciaMovimentacaoModuleService> inativos) :
            base(sessao, typeof(Views.SequenciaMovimentacaoFichaAdicionarView).Name, typeof(Views.SequenciaMovimentacaoFichaAtualizarView).Name, ativos, inativos)
        {
            // Filtering happens only in this handler, so every time the first page is refilled the
            // list is narrowed again.
            Itens.PreencheuPrimeiraPaginaEvent += OnPreencheuPrimeiraPaginaEvent;
            // Sets the page size to short.MaxValue, so one page can hold up to 32,767 records.
            // Only records on the first page go through the filter below.
            Pesquisa.Contexto.To<OpcaoPaginacao>().SetarRegistrosPorPagina(short.MaxValue);
        }

        /// <summary>
        /// Replaces the loaded items with the subset whose Dto.Tipo equals _sequenciaMovimentacao.
        /// For example, with Remessa selected, only Remessa DTOs from Itens.Data stay.
        /// </summary>
        private void OnPreencheuPrimeiraPaginaEvent(object sender, EventArgs e)
        {
            // Starts empty, so a type that matches no case below clears the list instead of
            // leaving it unfiltered.
            var lista = Enumerable.Empty<SequenciaMovimentacaoDto>().ToList();
            // Every case runs the same Where/Select with its own enum value. Adding a new sequence
            // type means adding a case here, or its items will never appear.
            switch (_sequenciaMovimentacao)
            {
                case TipoSequenciaMovimentacao.Venda:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.Venda).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.Devolucao:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.Devolucao).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.Remessa:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.Remessa).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.RemessaTrabalho:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.RemessaTrabalho).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.RetornoTrabalho:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.RetornoTrabalho).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.CompraNota:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.CompraNota).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.CompraCupom:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.CompraCupom).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.TransferenciaSaida:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.TransferenciaSaida).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.TransferenciaEntrada:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.TransferenciaEntrada).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.AcertoEntrada:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.AcertoEntrada).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.AcertoSaida:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.AcertoSaida).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.AjusteEntrada:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.AjusteEntrada).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.AjusteSaida:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.AjusteSaida).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.SaidaIndustrializacao:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.SaidaIndustrializacao).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.EntradaIndustrializacao:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.EntradaIndustrializacao).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.VendaParaTerceiros:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.VendaParaTerceiros).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.CompraDeTerceiros:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.CompraDeTerceiros).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.PedidoVenda:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.PedidoVenda).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.PedidoVendaNaOficina:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.PedidoVendaNaOficina).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.PedidoVendaRetira:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.PedidoVendaRetira).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.PedidoSolicitacaoCompra:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.PedidoSolicitacaoCompra).Select(item => item.Dto).ToList();
                    break;
                case TipoSequenciaMovimentacao.ConsignacaoCamera:
                    lista = Itens.Data.Where(item => item.Dto.Tipo == TipoSequenciaMovimentacao.ConsignacaoCamera).Select(item => item.Dto).ToList();
                    break;
            }
            // The filtered list was already copied with ToList, so clearing Itens here does not
            // affect it. Clearing then adding replaces the items instead of appending to them.
            Itens.Limpar();
            Itens.Adicionar(lista);
            // Moves to the first remaining record, which may differ from the one selected before
            // filtering.
            Itens.PosicionarPrimeiroRegistro();
        }
        /// <summary>
        /// Runs on navigation. It stores the requested type before the base continues, so the field
        /// already holds it when the base goes on.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The as-cast gives null if the key is missing or holds another type, and ?? then
            // falls back to the enum's zero value.
            _sequenciaMovimentacao = navigationParameters["SequenciaMovimentacao"] as TipoSequenciaMovimentacao? ?? 0;
            // The title is the enum's description of the chosen type.
            Titulo = HelperEnum.RetornarDescricao(_sequenciaMovimentacao);
            base.OnParametroInformado(sender, navigationParameters);
        }
        /// <summary>
        /// Opens the add form with a DTO whose Tipo is already the listed type, so new records
        /// match the current filter.
        /// </summary>
        protected override void Adicionar()
        {
            Adicionar(new SequenciaMovimentacaoDto
            {
                Tipo = _sequenciaMovimentacao
            });
        }
    }
}
