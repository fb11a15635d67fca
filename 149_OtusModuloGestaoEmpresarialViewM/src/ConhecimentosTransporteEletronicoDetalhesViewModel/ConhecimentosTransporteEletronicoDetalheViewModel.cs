/*
 * Lists CT-e records in a grid, either as a fixed list holding one record or as a paged search run
 * through a delegate that the hosting form supplies. ExecutarPesquisa sends the date range and
 * current page through that delegate. When results come back it appends them and moves to the next
 * page. The base Pesquisar clears the list and resets the page first, so a new search starts at
 * page one while later calls fetch further pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using Microsoft.Win32;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.GestaoEmpresarial.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.ConhecimentosTransporteEletronicoDetalhesViewModel
{
    public class ConhecimentosTransporteEletronicoDetalheViewModel : ConhecimentosTransporteEletronicoBaseDetalheViewModel<ConhecimentoTransporteEletronicoDto>
    {
        public bool ExibirOpcoesPesquisa { get; protected set; } = true;

        /// <summary>
        /// Single-record mode fills the list with the given record at construction and hides the
        /// search options. No search delegate is stored.
        /// </summary>
        public ConhecimentosTransporteEletronicoDetalheViewModel(ConhecimentoTransporteEletronicoDto conhecimentoTransporteEletronico, IImpressaoRelatorioService impressaoRelatorioService) : base(impressaoRelatorioService)
        {
            Lista = new Lista<ConhecimentoTransporteEletronicoDto>();
            Lista.Adicionar(conhecimentoTransporteEletronico);
            ExibirOpcoesPesquisa = false;
        }

        public ConhecimentosTransporteEletronicoDetalheViewModel(Action<PesquisaDto, Action<IEnumerable<ConhecimentoTransporteEletronicoDto>>> pesquisarConhecimentosTransporteEletronico, IImpressaoRelatorioService impressaoRelatorioService) : base(impressaoRelatorioService)
        {
            _pesquisarConhecimentosTransporteEletronico = pesquisarConhecimentosTransporteEletronico;
        }

        private readonly Action<PesquisaDto, Action<IEnumerable<ConhecimentoTransporteEletronicoDto>>> _pesquisarConhecimentosTransporteEletronico;

        #region Relatorio

        public override string TituloRelatorio => "Conhecimentos de transporte eletrônico";

        /// <summary>
        /// The subtitle shows the range as day/month/year dates only; the format drops the time of
        /// day.
        /// </summary>
        public override string SubTituloRelatorio => $"Data inicial: {DataHoraInicial:dd/MM/yyyy}  -  Data final: {DataHoraFinal:dd/MM/yyyy}";

        #endregion Relatorio

        #region Layout

        public override string TagProperty => "ConhecimentoTransporteEletronicoGridControl";

        public override string NomeArquivoLayoutPadrao => "ConhecimentosTransporteEletronico.xml";

        /// <summary>
        /// Returns the CTes folder under the process's current directory, creating it first so the
        /// open and save dialogs and the default layout path all point to an existing folder.
        /// </summary>
        public override string ObterPastaLayout()
        {
            var pastaLayoutAtual = Path.Combine(Directory.GetCurrentDirectory(), "LayoutsGestaoEmpresarial", "CTes");
            if (!Directory.Exists(pastaLayoutAtual))
            {
                Directory.CreateDirectory(pastaLayoutAtual);
            }

            return pastaLayoutAtual;
        }

        #endregion Layout

        bool _pesquisando;

        /// <summary>
        /// The flag ignores repeat calls while a request waits for its callback. Example: after
        /// Pesquisar, Pagina is 1; the callback appends up to RegistrosPorPagina records and Pagina
        /// becomes 2, so the next call asks for page 2.
        /// </summary>
        public override void ExecutarPesquisa()
        {
            if (_pesquisando) return;

            _pesquisando = true;

            _pesquisarConhecimentosTransporteEletronico?.Invoke(new PesquisaDto
            {
                Informacao = new PesquisaGestaoEmpresarialConhecimentoTransporteEletronicoDto
                {
                    DataHoraInicial = DataHoraInicial,
                    DataHoraFinal = DataHoraFinal,
                    Pagina = Pagina,
                    RegistrosPorPagina = (short)RegistrosPorPagina
                }
            }, conhecimentosTransporteEletronico =>
            {
                Lista.Adicionar(conhecimentosTransporteEletronico);
                Pagina++;

                _pesquisando = false;
            });
        }

        /// <summary>
        /// Replaces the list with a new empty one after the base class sets the date defaults.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            Lista = new Lista<ConhecimentoTransporteEletronicoDto>();
        }
    }
}
