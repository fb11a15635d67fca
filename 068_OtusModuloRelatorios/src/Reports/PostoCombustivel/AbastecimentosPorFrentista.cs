/*
 * Builds a landscape report of fuel dispensing records, grouped by attendant, with per-attendant
 * and whole-report totals laid out in the designer part. The constructor creates five filter
 * view-models and adds them to Parametros in display order. The subtitle reads the same
 * view-models to describe the active filters. ObterRelatorio reads the chosen values, asks the
 * posto-combustível report service for the matching rows, optionally drops cancelled ones, sorts
 * them and binds them as the report's data source before returning this same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Report.Events;

namespace Otus.Modulo.Relatorios.Reports.PostoCombustivel
{
	public partial class AbastecimentosPorFrentista : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
	{
	    /// <summary>
	    /// Filter view-models, created once in the constructor and later read by SubTituloRelatorio
	    /// and ObterRelatorio.
	    /// </summary>
	    private readonly SelecaoValidacaoViewModel<PessoaDto> _frentista;
		private readonly SelecaoViewModel<BicoDto> _bico;
        private readonly DataHoraViewModel _dataHoraInicial;
        private readonly DataHoraViewModel _dataHoraFinal;
        private readonly BoleanoViewModel _mostrarAfericoes;

		public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

	    public AbastecimentosPorFrentista()
        {
			InitializeComponent();

			// The validator accepts only people whose Fisica.Frentista.IsFrentista is true, and
			// shows the given message otherwise.
			_frentista = new SelecaoValidacaoViewModel<PessoaDto>(new SelecaoDto() { Titulo = "Frentista" }, "PessoaListaView",
               new ValidateParameterPessoa<PessoaDto>(x => x.Fisica.Frentista.IsFrentista, "Selecione uma pessoa do tipo 'Frentista'!", TipoPessoaCadastro.Todos, System.Windows.HorizontalAlignment.Center), true);
			Parametros.Add(_frentista);

	        _bico = new SelecaoViewModel<BicoDto>(new SelecaoDto() { Titulo = "Bico" }, "BicoListaView", true);
	        Parametros.Add(_bico);

            _dataHoraInicial = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora inicial" });
            Parametros.Add(_dataHoraInicial);
			
			_dataHoraFinal = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora final" });
			Parametros.Add(_dataHoraFinal);

			// Defaults to true, so all rows are shown unless the user clears it.
			_mostrarAfericoes = new BoleanoViewModel(new BoleanoDto{Titulo = "Mostrar aferições", Valor = true}, "");
			Parametros.Add(_mostrarAfericoes);
        }

        public string TituloRelatorio { get { return "Abastecimentos por frentista"; } }

        public string SubTituloRelatorio {
            get
            {
                string subTitulo = null;
                // subTitulo starts as null, and C# string concatenation treats null as empty. With
                // no attendant and bico "3", the result is "Bico 3. De ... até ...".
                if(!string.IsNullOrEmpty(_frentista.DescricaoReferencia))
                    subTitulo = $"Filtrando por frentista {_frentista.DescricaoReferencia}. ";

				if (!string.IsNullOrEmpty(_bico.DescricaoReferencia))
					subTitulo += $"Bico {_bico.DescricaoReferencia}. ";

				// Always appended, so the subtitle always states the period and the current print
				// time.
				subTitulo += $"De {_dataHoraInicial.DataHora:dd/MM/yyyy HH:mm} até {_dataHoraFinal.DataHora:dd/MM/yyyy HH:mm}. Data/hora da impressão {DateTime.Now: dd/MM/yyyy HH:mm}";
                return subTitulo;
            }
        }

		public bool Retrato { get { return false; } }

        public string DescricaoDetalhada
        {
			get { return "Lista de abastecimentos realizados por frentista com filtro por bico de abastecimento e período de data e hora. \nSe o frentista e/ou bico não forem informados, o relatório irá ignorar este filtro."; }
        }

        private bool _favorito;
        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // Publishes on every assignment, even when the value is unchanged.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async System.Threading.Tasks.Task<DevExpress.XtraReports.UI.XtraReport> ObterRelatorio()
        {
			// The filter values are copied into locals before the await, so the lambda passed to
			// Canal uses the values read at this moment.
			var frentistaReferencia = _frentista.Referencia;
			var bicoReferencia = _bico.Referencia;
	        var dataHoraInicial = _dataHoraInicial.DataHora;
	        var dataHoraFinal = _dataHoraFinal.DataHora;

	        var dataLista = await DadosSistema.GetService()
		        .Canal<IPostoCombustivelRelatorioModuleService, System.Threading.Tasks.Task<IEnumerable<AbastecimentoRelatorioDto>>>(service => service.ObterAbastecimentosPorFrentista(frentistaReferencia, bicoReferencia, dataHoraInicial, dataHoraFinal));

	        // When the flag is false, rows whose Status is Cancelado are removed. Both branches
	        // sort by NumeroDoBicoNoSoftware and then by DataHora, within the designer's Frentista
	        // grouping.
	        DataSource = _mostrarAfericoes.Valor ? dataLista.OrderBy(x => x.NumeroDoBicoNoSoftware).ThenBy(x => x.DataHora).ToListEmptyWhenNull() : dataLista.Where(x => x.Status != StatusDoAbastecimento.Cancelado)
				.OrderBy(x => x.NumeroDoBicoNoSoftware).ThenBy(x => x.DataHora).ToListEmptyWhenNull();
			return this;
		}
	}
}
