/*
 * Grid tab of movement items using the same paged search scheme as the movements tab.
 * ExecutarPesquisa builds the request from the selected origin, status, date filter, range and
 * page, and hands it to the delegate given at construction. The completion appends the returned
 * items, advances Pagina and allows the next search. ProjectedAsViewModel starts each projection
 * with an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using CodigoDescricao = MelriRa.Infrastructure.Crosscutting.Model.CodigoDescricao;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.MovimentacoesDetalhesViewModel
{
    public class MovimentacoesItensDetalheViewModel : MovimentacoesBaseDetalheViewModel<ItemMovimentacaoDto>
    {
        /// <summary>
        /// Blocks overlapping requests: it is set before the delegate is called and cleared only by
        /// the delegate's completion callback.
        /// </summary>
        private bool _pesquisando;
        private readonly Action<PesquisaDto, Action<IEnumerable<ItemMovimentacaoDto>>> _pesquisarItensMovimentacoes;

        public MovimentacoesItensDetalheViewModel(Action<PesquisaDto, Action<IEnumerable<ItemMovimentacaoDto>>> pesquisarItensMovimentacoes, 
                                                  IImpressaoRelatorioService impressaoRelatorioService) 
            : base(impressaoRelatorioService)
        {
            // There is no single-record mode here, and the delegate is invoked without a null
            // check, so it must not be null.
            _pesquisarItensMovimentacoes = pesquisarItensMovimentacoes;
        }


        public override string TituloRelatorio => "Itens movimentações";
        public override string SubTituloRelatorio => $"Data inicial: {DataHoraInicial:dd/MM/yyyy}  -  Data final: {DataHoraFinal:dd/MM/yyyy}";
        public override string TagProperty => "ItensMovimentacaoGridControl";
        public override string NomeArquivoLayoutPadrao => "ItensMovimentacoes.xml";



        /// <summary>
        /// Same folder as the movements tab, where the file name ItensMovimentacoes.xml keeps this
        /// layout apart from Movimentacoes.xml.
        /// </summary>
        public override string ObterPastaLayout()
        {
            var layoutPadraoDirectory = Path.Combine(Directory.GetCurrentDirectory(), "LayoutsGestaoEmpresarial", "Movimentacao");

            if (!Directory.Exists(layoutPadraoDirectory))
            {
                Directory.CreateDirectory(layoutPadraoDirectory);
            }

            return layoutPadraoDirectory;
        }

        public override void ExecutarPesquisa()
        {
            if (_pesquisando)
                return;

            _pesquisando = true;

            // The selected origin and status must be CodigoDescricao items and the date filter
            // must have a value. The page size is narrowed to short.
            _pesquisarItensMovimentacoes.Invoke(new PesquisaDto
            {
                Informacao = new PesquisaGestaoEmpresarialMovimentacaoDto
                {
                    OrigemMovimentacao = new CodigoDescricaoDto { Codigo = ((CodigoDescricao) OrigensMovimentacoes.ItemSelecionado).Codigo },
                    SituacaoMovimentacao = new CodigoDescricaoDto {Codigo = ((CodigoDescricao) SituacoesMovimentacoes.ItemSelecionado).Codigo},
                    FiltroDataHora = FiltrosDataHora.ItemSelecionado.Value,
                    DataHoraInicial = DataHoraInicial,
                    DataHoraFinal = DataHoraFinal,
                    Pagina = Pagina,
                    RegistrosPorPagina = (short) RegistrosPorPagina
                }
            },
            itensMovimentacoes =>
            {
                // If Pagina was 1, page 1 is appended and the next call requests page 2.
                Lista.Adicionar(itensMovimentacoes);
                Pagina++;
                _pesquisando = false;
            });

        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            Lista = new Lista<ItemMovimentacaoDto>();
        }
    }
}
