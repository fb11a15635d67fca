/*
 * Collects the report's filters as view models, loads the items sold under one promotion from a
 * remote service, sorts them and binds them to the band layout built in InitializeComponent. The
 * constructor creates each parameter and adds it to Parametros. Choosing a promotion starts a
 * blocking lookup that copies that promotion's validity period into the two date parameters.
 * ObterRelatorio needs a promotion to be chosen. It passes the selected codes to the service, sets
 * DataSource, and fills the vendor and promotion labels. OnDisposing detaches the promotion
 * handler that the constructor attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Infraestrutura.ViewModels.Views;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    public partial class ItensMovimentadosPorPromocao : XtraReport, IRelatorioParametros
    {
        /// <summary>
        /// Always created, but added to Parametros only for a matriz in a matriz/filial setup;
        /// otherwise it stays hidden and its Valor of false is what reaches the service.
        /// </summary>
        private readonly BoleanoViewModel _consolidado;
        private readonly DataHoraViewModel _dataInicial;
        private readonly DataHoraViewModel _dataFinal;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        private readonly SelecaoViewModel<PromocaoDto> _promocao;
        private readonly SelecaoValidacaoViewModel<PessoaDto> _vendedor;
        private readonly ComboBoxViewModel _origensComboBox;
        private readonly ComboBoxViewModel _filtrosData;
        private readonly ComboBoxViewModel _situacoesMovimentacoes;

        /// <summary>
        /// Holds the filter view models in the order the constructor adds them.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public ItensMovimentadosPorPromocao()
        {
            // Must run first so that PageHeader, lblVendedor and lblPromocaoDescricao exist before
            // ObterRelatorio writes to them.
            InitializeComponent();

            _consolidado = new BoleanoViewModel(new BoleanoDto { Titulo = "Consolidado", Valor = false });
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
                Parametros.Add(_consolidado);

            _promocao = new SelecaoViewModel<PromocaoDto>(new SelecaoDto { Titulo = "Promoção" }, "PromocaoListaView");
            // Subscribed here and removed in OnDisposing.
            _promocao.PropertyChanged += PromocaoOnPropertyChanged;
            Parametros.Add(_promocao);

            _dataInicial = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataHoraViewModel(new TipoDto { Titulo = "Data/Hora final" });
            Parametros.Add(_dataFinal);

            var _filtrosDataList = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto {Codigo = 1, Descricao = "Previsão de entrega"},
                new CodigoDescricaoDto {Codigo = 2, Descricao = "Emissão"}
            };
            _filtrosData = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Tipo do filtro de data", Opcoes = _filtrosDataList });
            _filtrosData.ComboBox.PosicionarNoUltimo();
            Parametros.Add(_filtrosData);

            // The list for this system type is materialized so that the extra origin can be
            // appended to it.
            var origens = OrigensPesquisaMovimentacao.ObterPorSistema(OrigensPesquisaMovimentacao.Obter<IOrigemSaida>(), DadosSistema.Sistema.Tipo, DadosSistema.HabilitadoMEI).ToListEmptyWhenNull();
            // The origin with code 101 is appended after the system-specific origins, so it is
            // offered whatever the system type.
            var inventarioOrigem = OrigensPesquisaMovimentacao.ObterPorCodigo(101);
            origens.Add(inventarioOrigem);

            var origensList = origens
                .Select(item => new CodigoDescricaoDto { Codigo = item.Codigo, Descricao = item.Descricao })
                .ToList();
            _origensComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Origem", Opcoes = origensList });
            _origensComboBox.ComboBox.PosicionarNoUltimo();
            Parametros.Add(_origensComboBox);

            var situacoesList = SituacoesMovimentacao.Dados
                .Select(situacao => new CodigoDescricaoDto { Codigo = situacao.Codigo, Descricao = situacao.Descricao })
                .ToList();
            _situacoesMovimentacoes = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Situação das movimentações", Opcoes = situacoesList });
            // Preselects the situation whose Codigo is 2.
            _situacoesMovimentacoes.ComboBox.Posicionar(x => x.Codigo.Equals(2));
            Parametros.Add(_situacoesMovimentacoes);

            // A chosen person is accepted only when Fisica.Vendedor is not a VendedorDtoNull;
            // otherwise the given message is used.
            _vendedor = new SelecaoValidacaoViewModel<PessoaDto>(new SelecaoDto { Titulo = "Vendedor", }, "PessoaListaView", new ValidateParameterPessoa<PessoaDto>(p => p.Fisica.Vendedor.IsNot<VendedorDtoNull>(),"Selecione uma pessoa do tipo 'Vendedor'!", TipoPessoaCadastro.Vendedor,HorizontalAlignment.Center), true);
            Parametros.Add(_vendedor);

            var ordenacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto {Codigo = 1, Descricao = "Código interno"},
                new CodigoDescricaoDto {Codigo = 2, Descricao = "Descrição"}
            };
            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = ordenacoes });
            Parametros.Add(_ordenacoesComboBox);
        }

        /// <summary>
        /// Reacts to every PropertyChanged of the promotion view model, with no filter on the
        /// property name. Each time, it calls the service and overwrites both date parameters with
        /// the promotion's validity period.
        /// </summary>
        private void PromocaoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            var view = sender as SelecaoViewModel<PromocaoDto>;
            if (view.IsNotNull())
            {
                // Waits on Result, so the caller is blocked until the service returns the period
                // for the selected reference.
                var promocao = DadosSistema.GetService().Canal<IPromocaoModuleService, Task<PromocaoDto>>(service => service.ObterPeriodoPromocao(view.Dto.Referencia)).Result;
                _dataInicial.DataHora = promocao.DataVigenciaInicial;
                _dataFinal.DataHora = promocao.DataVigenciaFinal;
            }
        }

        public string TituloRelatorio => "Itens movimentados por promoção";

        public string SubTituloRelatorio
        {
            get
            {
                // Built from the current selections, so the dates, origin and situation shown are
                // the ones the report was filtered with.
                var subTitulo = $"De {_dataInicial.DataHora:dd/MM/yyyy HH:mm} até {_dataFinal.DataHora:dd/MM/yyyy HH:mm}. \n" +
                                $"Origem: {_origensComboBox.ComboBox.ItemSelecionado.Descricao}. \n" +
                                $"Com a situação: {_situacoesMovimentacoes.ComboBox.ItemSelecionado.Descricao}.";
                // The promotion text is added only when a promotion reference is set.
                if (!string.IsNullOrEmpty(_promocao.Referencia))
                    subTitulo += $" Promoção: {_promocao.DescricaoReferencia}.";
                return subTitulo;
            }
        }

        public bool Retrato => true;

        public string DescricaoDetalhada => "Relação de itens movimentados com filtro por promoção, tipo de data, situação, período, origem e vendedor. O sistema irá mostrar as vendas dos itens constantes na promoção no período indicado";

        private bool _favorito;

        public bool Favorito
        {
            get { return _favorito; }
            // Publishes on every assignment, even when the value has not changed.
            set { _favorito = value; DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value)); }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // Throws before any service call, so no request is made without a promotion.
            if (string.IsNullOrEmpty(_promocao.Referencia))
                throw new Exception("Promoção não informada.");

            // Arguments are positional: start and end date, promotion, vendor, consolidated flag,
            // then the date-filter, origin and situation codes.
            var data = await DadosSistema.GetService().Canal<IMovimentacaoSaidaRelatorioModuleService, Task<IEnumerable<ItemMovimentadoDto>>>(service => service.ObterItensVendidosPorPromocao(
                _dataInicial.DataHora,
                _dataFinal.DataHora,
                _promocao.Referencia,
                _vendedor.Referencia,
                _consolidado.Valor,
                _filtrosData.ComboBox.ItemSelecionado.Codigo,
                _origensComboBox.ComboBox.ItemSelecionado.Codigo,
                _situacoesMovimentacoes.ComboBox.ItemSelecionado.Codigo));
            
            // Code 1 sorts by CodigoInterno converted with ToInt, so "9" comes before "10"; a
            // string sort would place "10" first. Any other code sorts by Descricao. This order
            // applies inside the CnpjEmpresa/Marca groups set on GroupHeader1.
            DataSource = _ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo == 1
                ? data.OrderBy(x => x.CodigoInterno.ToInt())
                : (object) data.OrderBy(x => x.Descricao);

            lblVendedor.Text = _vendedor.DescricaoReferencia;
            // Without a vendor description the whole page header is hidden, so the designer
            // placeholder text "lblVendedor" never prints.
            PageHeader.Visible = !string.IsNullOrEmpty(_vendedor.DescricaoReferencia);

            lblPromocaoDescricao.Text = _promocao.DescricaoReferencia;
            return this;
        }

        /// <summary>
        /// Unsubscribing stops the promotion view model from keeping this report alive through its
        /// event.
        /// </summary>
        protected override void OnDisposing()
        {
            base.OnDisposing();
            if (_promocao.IsNotNull())
                _promocao.PropertyChanged -= PromocaoOnPropertyChanged;
        }
    }
}
