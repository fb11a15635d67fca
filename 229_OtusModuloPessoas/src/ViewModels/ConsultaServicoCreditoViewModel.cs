/*
 * View model for the credit query tab. Its constructor copies defaults from the system's auxiliary
 * configuration: the environment label, the score and full-annotation flags, and the selected
 * query type. It also fills the client-type list from the enum, and the owning ficha reads these
 * inputs when it runs the query. After a query, RetornoConsulta holds the saved result and
 * VisualizarCommand opens its HTML through a temporary file. CriarFormulario wraps this view
 * model's Dto in a ConsultaServicoCreditoFormulario, which builds a new view model of this type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using AccessHelper = MelriRa.Infrastructure.Crosscutting.Helper.AccessHelper;
using HelperEnum = MelriRa.Infrastructure.Crosscutting.Helper.HelperEnum;

namespace Otus.Modulo.Pessoas.ViewModels
{
    public class ConsultaServicoCreditoViewModel : ViewModelDtoBase<PessoaDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Sets nothing itself, so VisualizarCommand and the configuration-based defaults stay
        /// unset on this path.
        /// </summary>
        public ConsultaServicoCreditoViewModel()
        {
        }

        public ConsultaServicoCreditoViewModel(PessoaDto dto)
            : base(dto)
        {
            // Maps the configured environment code to a label: 1 gives 'Produção' and 2 gives
            // 'Demonstração'. Any other value leaves TipoDeAmbiente unset.
            switch (DadosSistema.ConfiguracaoDto.Auxiliar.TipoAmbienteConsultaServicoCredito.Valor)
            {
                case 1:
                    TipoDeAmbiente = "Produção";
                    break;
                case 2:
                    TipoDeAmbiente = "Demonstração";
                    break;
            }

            SerasaScore = DadosSistema.ConfiguracaoDto.Auxiliar.SerasaScore.Valor;
            AnotacaoCompleta = DadosSistema.ConfiguracaoDto.Auxiliar.AnotacaoCompleta.Valor;
            TipoConsultaServicoCredito = new ComboBoxViewModel(DadosSistema.ConfiguracaoDto.Auxiliar.TipoConsultaServicoCredito, string.Empty);
            // Selects the combo item whose Codigo equals the configured value, so the query type
            // starts at the configured default.
            TipoConsultaServicoCredito.ComboBox.Posicionar(x => x.Codigo.Equals(DadosSistema.ConfiguracaoDto.Auxiliar.TipoConsultaServicoCredito.Valor));
            TiposClienteConsultaCredito = new Lista<KeyValuePair<string, TipoClienteConsultaCredito>>();
            // Fills the list from HelperEnum's pairs for TipoClienteConsultaCredito and selects
            // the first. This gives ItemSelecionado a value when the ficha casts it to int for the
            // query.
            TiposClienteConsultaCredito.Adicionar(HelperEnum.ObterParDeValores<TipoClienteConsultaCredito>());
            TiposClienteConsultaCredito.PosicionarNoPrimeiro();

            VisualizarCommand = new DelegateCommand<ConsultaServicoCreditoDto>(Visualizar, PodeVisualizar);
        }

        private void Visualizar(ConsultaServicoCreditoDto dto)
        {          
            // GetTempFileName creates a .tmp file; swapping the extension gives an .htm path, so
            // Process.Start opens the HTML with the program associated with that extension.
            var tempFile = Path.GetTempFileName().Replace(".tmp", ".htm");
            File.WriteAllText(tempFile, dto.RetornoConsultaHtml);
            System.Diagnostics.Process.Start(tempFile);
        }

        private bool PodeVisualizar(ConsultaServicoCreditoDto dto)
        {
            // Ignores the command parameter and enables viewing only once a query result with HTML
            // is stored in RetornoConsulta.
            return RetornoConsulta.IsNotNull() && RetornoConsulta.RetornoConsultaHtml.IsNotNull();
        }

        public ConsultaServicoCreditoDto RetornoConsulta
        {
            get { return GetProperty(() => RetornoConsulta); }
            set { SetProperty(() => RetornoConsulta, value); }
        }

        public bool SerasaScore
        {
            get { return GetProperty(() => SerasaScore); }
            set { SetProperty(() => SerasaScore, value); }
        }

        public bool AnotacaoCompleta
        {
            get { return GetProperty(() => AnotacaoCompleta); }
            set { SetProperty(() => AnotacaoCompleta, value); }
        }

        public string TipoDeAmbiente
        {
            get { return GetProperty(() => TipoDeAmbiente); }
            set { SetProperty(() => TipoDeAmbiente, value); }
        }

        public ComboBoxViewModel TipoConsultaServicoCredito
        {
            get { return GetProperty(() => TipoConsultaServicoCredito); }
            set { SetProperty(() => TipoConsultaServicoCredito, value); }
        }

        public Lista<KeyValuePair<string, TipoClienteConsultaCredito>> TiposClienteConsultaCredito
        {
            get { return GetProperty(() => TiposClienteConsultaCredito); }
            set { SetProperty(() => TiposClienteConsultaCredito, value); }
        }

        public decimal ValorOperacao
        {
            get { return GetProperty(() => ValorOperacao); }
            set { SetProperty(() => ValorOperacao, value); }
        }

        public string ToTituloLista()
        {
            return "Pessoas";
        }

        public string ToTituloFicha()
        {
            return Dto.NomeDocumentoToText;
        }

        public IFormulario CriarFormulario()
        {
            return new ConsultaServicoCreditoFormulario(this.Dto);
        }

        /// <summary>
        /// Always reports valid; no input on this tab is checked, ValorOperacao included.
        /// </summary>
        public override bool Valido
        {
            get
            {
                return true;
            }
        }

        public override void ProjectedAsViewModel()
        {
        }

        public ICommand VisualizarCommand { get; set; }
    }
}
