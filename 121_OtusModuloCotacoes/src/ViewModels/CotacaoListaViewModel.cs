/*
 * Drives the quotation list screen: one search filter option per situation, plus commands to
 * duplicate, cancel and generate purchase orders for the selected quotation. Each command's
 * can-execute check requires a valid selection and a session permission. Generating also needs
 * GeradorPedidoCompraCotacao.PodeGerar, and cancelling needs the quotation to be EmAndamento.
 * Cancelling and generating call the service asynchronously and, when a dto comes back, replace
 * the selected row through ThreadPrincipal. Duplicating passes Adicionar a new dto that holds only
 * copied items, with their grades, and copied suppliers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.ComprasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Cotacoes.Services;
using Otus.Modulo.Cotacoes.Views;

namespace Otus.Modulo.Cotacoes.ViewModels
{
    public class CotacaoListaViewModel : ListaManutencaoBase<CotacaoDto, CotacaoViewModel, Cotacao>
    {
        private readonly IWService _service;

        /// <summary>
        /// The base receives the view names used for adding and for updating.
        /// </summary>
        public CotacaoListaViewModel(ISessao sessao, IWService service)
            : base(sessao, typeof(CotacaoFichaAdicionarView).Name, typeof(CotacaoFichaAtualizarView).Name)
        {
            _service = service;
            // Each situation becomes a search option that also receives the service. Options are
            // added in SituacoesFiltro order, starting with Todas.
            foreach (var opcaoSituacao in SituacoesFiltro)
            {
                Pesquisa.AdicionarOpcao(new OpcaoSituacaoCotacao(service, opcaoSituacao));
            }

            // For DevExpress DelegateCommand, the third argument makes CanExecute be requeried
            // through WPF's CommandManager.
            DuplicarCommand = new DelegateCommand(Duplicar, PodeDuplicar, true);
            CancelarCotacaoCommand = new AsyncCommand(CancelarCotacao, PodeCancelarCotacao);
            GerarPedidosCompraCommand = new AsyncCommand(GerarPedidosCompra, PodeGerarPedidosCompra);
        }

        private static IEnumerable<SituacaoCotacao> SituacoesFiltro
        {
            get
            {
                // A new list is built on every read, and its order decides the order of the filter
                // options.
                return new List<SituacaoCotacao>
                {
                    new Todas(),
                    new EmElaboracao(),
                    new Aberta(),
                    new Apurada(),
                    new Fechada(),
                    new Cancelada()
                };
            }
        }

        public ICommand DuplicarCommand { get; set; }
        public ICommand CancelarCotacaoCommand { get; set; }
        public ICommand GerarPedidosCompraCommand { get; set; }

        protected override bool PodeAdicionar()
        {
            return Sessao.VerificarPermissao<Cotacao, ManterCotacao>();
        }

        /// <summary>
        /// Editing requires the same permission and selection check as duplicating.
        /// </summary>
        public override bool PodeEditar()
        {
            return Sessao.VerificarPermissao<Cotacao, ManterCotacao>()
                   && Itens != null && Itens.SelecionadoValido;
        }

        private bool PodeDuplicar()
        {
            return Sessao.VerificarPermissao<Cotacao, ManterCotacao>()
                   && Itens != null && Itens.SelecionadoValido;
        }

        private void Duplicar()
        {
            // The copy sets only Itens and Participantes, so Id, Numero, Situacao and every other
            // field keep their defaults.
            Adicionar(CopiarItensEFornecedores(Itens.Selecionado.Dto));
        }

        private bool PodeGerarPedidosCompra()
        {
            // Checks run cheapest first: a missing or invalid selection short-circuits before the
            // permission and generator rules are consulted.
            if (Itens == null || !Itens.SelecionadoValido)
            {
                return false;
            }

            if (!Sessao.VerificarPermissao<Cotacao, GerarPedidoCompraDaCotacao>())
            {
                return false;
            }

            var selecionada = Itens.ObterDtoItemSelecionado();
            return GeradorPedidoCompraCotacao.PodeGerar(selecionada);
        }

        private async Task GerarPedidosCompra()
        {
            var selecionada = Itens.ObterDtoItemSelecionado();
            if (selecionada == null)
            {
                return;
            }

            // A null result means nothing changed, so the list is left as it is.
            var atualizado = await GeradorPedidoCompraCotacao.Gerar(_service, selecionada);
            if (atualizado == null)
            {
                return;
            }

            ThreadPrincipal.Executar(() => Itens.Atualizar(atualizado));
        }

        private bool PodeCancelarCotacao()
        {
            if (Itens == null || !Itens.SelecionadoValido)
            {
                return false;
            }

            if (!Sessao.VerificarPermissao<Cotacao, ManterCotacao>())
            {
                return false;
            }

            var selecionada = Itens.ObterDtoItemSelecionado();
            // Only a quotation whose EmAndamento is true can be cancelled. A null dto returns
            // false.
            return selecionada != null && selecionada.EmAndamento;
        }

        private async Task CancelarCotacao()
        {
            var dto = Itens.ObterDtoItemSelecionado();
            if (dto == null)
            {
                return;
            }

            var mensagem = $"Cancelar a cotação nº {dto.Numero}?";
            // Any answer other than Yes, including closing the dialog, aborts without calling the
            // service.
            if (DialogoFactory.MostrarDialogoSimNao(mensagem) != MessageBoxResult.Yes)
            {
                return;
            }

            try
            {
                // The finally block hides the loader whether the call succeeds, returns null or
                // throws.
                LoaderProcessoService.MostrarLoader("Cancelando cotação...");
                // Sends the quotation Id with an empty string as the second argument. A null reply
                // leaves the row untouched.
                var atualizado = await _service.Canal<ICotacaoModuleService, Task<CotacaoDto>>(x => x.CancelarAsync(dto.Id, string.Empty));
                if (atualizado != null)
                {
                    ThreadPrincipal.Executar(() => Itens.Atualizar(atualizado));
                }
            }
            catch (Exception ex)
            {
                // The exception is shown and swallowed here, so it does not escape the async
                // command.
                HelperException.ShowLastException(ex);
            }
            finally
            {
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }

        /// <summary>
        /// ToListEmptyWhenNull turns a null source collection into an empty list. For example, a
        /// source with null Participantes yields a copy whose Participantes is an empty list, never
        /// null.
        /// </summary>
        private static CotacaoDto CopiarItensEFornecedores(CotacaoDto origem)
        {
            return new CotacaoDto
                   {
                       Itens = HelperIEnumerable.ToListEmptyWhenNull(origem.Itens).Select(CopiarItem).ToList(),
                       Participantes = HelperIEnumerable.ToListEmptyWhenNull(origem.Participantes).Select(CopiarFornecedor).ToList()
                   };
        }

        private static ItemCotacaoDto CopiarItem(ItemCotacaoDto item)
        {
            // Builds a new item with the descriptive fields and its grades. Fields not listed,
            // such as any id or answers, stay at their defaults.
            return new ItemCotacaoDto
                   {
                       Descricao = item.Descricao,
                       Quantidade = item.Quantidade,
                       ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia,
                       CodigoInterno = item.CodigoInterno,
                       CodigoBarras = item.CodigoBarras,
                       Marca = item.Marca,
                       UnidadeMedida = item.UnidadeMedida,
                       Observacao = item.Observacao,
                       IsItemLivre = item.IsItemLivre,
                       Grades = HelperIEnumerable.ToListEmptyWhenNull(item.Grades).Select(CopiarGrade).ToList()
                   };
        }

        private static ParticipanteCotacaoDto CopiarFornecedor(ParticipanteCotacaoDto participante)
        {
            // Only the Fornecedor reference carries over, so the copied participant holds no other
            // data from the source.
            return new ParticipanteCotacaoDto { Fornecedor = participante.Fornecedor };
        }

        private static GradeItemCotacaoDto CopiarGrade(GradeItemCotacaoDto grade)
        {
            // New grade objects keep edits to the duplicate's grades off the source, though
            // EstoqueReferencia is the same reference in both.
            return new GradeItemCotacaoDto
                   {
                       EstoqueReferencia = grade.EstoqueReferencia,
                       Linha = grade.Linha,
                       Coluna = grade.Coluna,
                       Quantidade = grade.Quantidade,
                       CodigoBarras = grade.CodigoBarras
                   };
        }
    }
}
