/*
 * Defines a DevExpress report, titled "DAVs-OS por período", together with the filter inputs it
 * exposes. The constructor builds the layout first, then creates one view model per filter and
 * appends each one to Parametros. Each view model is also kept in a readonly field so that
 * SubTituloRelatorio can later read the current selections and describe the active filters. The
 * fixed title, the orientation flag and the long description are constant values. The filter view
 * models are created only once, in the constructor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Atendimentos;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Report;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.ViewModels.Tipos;
using TipoDavOs = MelriRa.Infrastructure.Crosscutting.Model.TipoDavOs.TiposDavOs;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    public partial class DavsOsPorPeriodo : XtraReport, IRelatorioParametros, IViewModelItemImprimirRelatorio, IViewModelImprimir, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// The constructor fills this list once. Entries follow the order of the Add calls: type,
        /// situation, pessoa, vendedor, date filter, start date, end date, the two orderings,
        /// status, atendimento, and then the five flags.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        /// <summary>
        /// Each of these fields refers to the same instance that was added to Parametros. The
        /// subtitle therefore reads whatever value is currently held in the parameter list, not a
        /// copy of it.
        /// </summary>
        readonly ComboBoxViewModel _tipoDavOs;
        readonly SelecaoValidacaoViewModel<PessoaDto> _pessoa;
        readonly SelecaoValidacaoViewModel<PessoaDto> _vendedor;
        readonly ComboBoxViewModel _filtrosData;
        readonly ComboBoxViewModel _filtrosStatus;
        readonly DataViewModel _dataInicial;
        readonly DataViewModel _dataFinal;
        readonly BoleanoViewModel _exibirDetalhesItens;
        readonly ComboBoxViewModel _filtrosAtendimento;
        readonly ComboBoxViewModel _situacoesMovimentacoes;
        readonly ComboBoxViewModel _ordenacoesComboBox;
        readonly ComboBoxViewModel _ordenacoesItensAgrupadosComboBox;
        readonly BoleanoViewModel _exibirAgrupamentoSituacaoEStatus;
        readonly BoleanoViewModel _exibirDefeitoObjeto;
        readonly BoleanoViewModel _exibirAgrupadoPorItemConcluido;
        readonly BoleanoViewModel _exibirAgrupadoPorItemCancelado;
        bool _favorito;

        /// <summary>
        /// These are the report's layout members: margin bands, the main detail band and binding
        /// source, several nested DetailReportBands with their group headers and footers, and the
        /// labels placed inside them.
        /// </summary>
        IContainer components;
        DetailBand Detail;
        TopMarginBand TopMargin;
        BottomMarginBand BottomMargin;
        BindingSource bindingSource1;
        DetailReportBand DetailReport2;
        DetailBand Detail3;
        XRLabel xrLabel1;
        XRLabel xrLabel2;
        XRLabel xrLabel4;
        XRLabel xrLabel7;
        XRLabel xrLabel14;
        XRLabel xrLabel11;
        XRLabel xrLabel9;
        XRLabel xrLabel8;
        DetailReportBand DetailReportItensMovimentacoes;
        DetailBand Detail4;
        GroupHeaderBand GroupHeader3;
        XRLabel xrLabel32;
        XRLabel xrLabel36;
        XRLabel xrLabel37;
        XRLabel xrLabel40;
        XRLabel xrLabel41;
        XRLabel xrLabel42;
        XRLabel xrLabel43;
        XRLabel xrLabel44;
        XRLabel xrLabel46;
        GroupHeaderBand GroupHeader2;
        XRLabel origem;
        XRLabel xrLabel20;
        GroupHeaderBand GroupHeader5;
        DetailReportBand DetailReport;
        DetailBand Detail1;
        XRLabel xrLabel18;
        XRLabel xrLabel17;
        GroupHeaderBand GroupHeader1;
        XRLabel xrLabel10;
        XRLabel xrLabel15;
        XRLabel xrLabel16;
        GroupFooterBand GroupFooter2;
        XRLabel xrLabel3;
        XRLabel xrLabel31;
        XRLabel xrLabel29;
        XRLabel xrLabel5;
        XRLabel xrLabel13;
        XRLabel xrLabel12;
        XRLabel xrLabel38;
        XRLabel xrLabel6;
        XRLabel xrLabel21;
        XRLabel xrLabel19;
        XRLabel xrLabel23;
        XRLabel xrLabel22;
        XRLabel xrLabel25;
        XRLabel xrLabel27;
        XRLabel xrLabel26;
        XRLabel xrLabel24;
        DetailReportBand DetailReport1;
        DetailBand Detail2;
        XRLabel xrLabel28;
        GroupHeaderBand GroupHeader4;
        XRLabel xrLabel30;
        XRLabel xrLabel33;
        XRLabel xrLabel34;
        XRLabel xrLabel35;
        DetailReportBand DetailReport3;
        DetailBand Detail5;
        XRLabel xrLabel48;
        XRLabel xrLabel49;
        GroupHeaderBand GroupHeader6;
        XRLabel xrLabel47;
        XRLabel xrLabel39;
        XRLabel xrLabel45;
        GroupFooterBand GroupFooter1;
        XRLabel xrLabel50;
        DetailReportBand DetailReport4;
        DetailBand Detail6;
        XRLabel xrLabel54;
        XRLabel xrLabel55;
        GroupHeaderBand GroupHeader7;
        XRLabel xrLabel51;
        XRLabel xrLabel52;
        XRLabel xrLabel53;
        GroupFooterBand GroupFooter3;
        XRLabel xrLabel56;
        XRLabel xrLabel58;
        XRLabel xrLabel57;
        XRLabel xrLabel60;
        XRLabel xrLabel59;
        GroupFooterBand GroupFooter4;
        XRLabel xrLabel61;
        XRLabel xrLabel63;
        XRLabel xrLabel62;
        XRLabel xrLabel64;
        DetailReportBand DetailReport5;
        DetailBand Detail7;
        GroupHeaderBand GroupHeader8;
        XRLabel xrLabel66;
        XRLabel xrLabel67;
        XRLabel xrLabel68;
        XRLabel xrLabel69;
        XRLabel xrLabel65;
        XRLabel xrLabel70;
        XRLabel xrLabel71;
        XRLabel xrLabel72;
        XRLabel xrLabel73;
        GroupFooterBand GroupFooter5;
        XRLabel xrLabel74;
        XRLabel defeitoObjeto;
        DetailReportBand defeitosObjeto;
        DetailBand Detail8;
        XRLabel xrLabel75;
        XRLabel xrLabel76;
        XRLabel placaSerialObjeto;
  
        /// <summary>
        /// Only the layout call and the parameter construction happen here. Moving any
        /// Parametros.Add changes the position of that filter in the list.
        /// </summary>
        public DavsOsPorPeriodo()
        {
            // The layout members are built before any parameter is created. No parameter in this
            // constructor depends on the layout.
            InitializeComponent();

            #region Parametros

            var tiposDavOs = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto {Codigo = 0, Descricao = TipoDavOs.ObterNormal().Descricao},
                new CodigoDescricaoDto {Codigo = 1, Descricao = TipoDavOs.ObterLocacao().Descricao},
                new CodigoDescricaoDto {Codigo = 99, Descricao = "Todos"}
            };

            _tipoDavOs = new ComboBoxViewModel(
                new ComboBoxDto
                {
                    Titulo = "Tipo DAV-OS",
                    Opcoes = tiposDavOs
                });

            _tipoDavOs.ComboBox.PosicionarNoUltimo();

            Parametros.Add(_tipoDavOs);

            var situacoes = SituacoesMovimentacoes.Dados;
            var situacoesComboBox = new List<CodigoDescricaoDto>();

            foreach (var t in situacoes)
            {
                var situacao = new CodigoDescricaoDto { Codigo = t.Codigo, Descricao = t.Descricao };
                situacoesComboBox.Add(situacao);
            }

            _situacoesMovimentacoes = new ComboBoxViewModel(
                new ComboBoxDto
                {
                    Titulo = "Situação das movimentações",
                    Opcoes = situacoesComboBox
                });

            Parametros.Add(_situacoesMovimentacoes);

            // The validator accepts a selected pessoa only if its Cliente is exactly a ClienteDto.
            // Otherwise it shows the given message.
            _pessoa = new SelecaoValidacaoViewModel<PessoaDto>(
                new SelecaoDto
                {
                    Titulo = "Pessoa"
                }, "PessoaListaView",
                new ValidateParameterPessoa<PessoaDto>(
                    _ => _.Cliente.IsExactlyObject<ClienteDto>(),
                    "Selecione uma pessoa do tipo 'Cliente'!", TipoPessoaCadastro.Cliente, System.Windows.HorizontalAlignment.Center));

            Parametros.Add(_pessoa);

            // This uses the same list view as the pessoa filter. A vendedor is accepted when
            // Fisica.Vendedor is anything other than VendedorDtoNull.
            _vendedor = new SelecaoValidacaoViewModel<PessoaDto>(
                new SelecaoDto
                {
                    Titulo = "Vendedor"
                },
                "PessoaListaView", 
                new ValidateParameterPessoa<PessoaDto>(
                    _ => _.Fisica.Vendedor.IsNot<VendedorDtoNull>(),
                    "Selecione uma pessoa do tipo 'Vendedor'!", TipoPessoaCadastro.Vendedor, System.Windows.HorizontalAlignment.Center));

            Parametros.Add(_vendedor);

            // The codes run from 1 to 3. The selected description reappears in the subtitle after
            // "Por data de".
            var tiposDeFiltro = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto {Codigo = 1, Descricao = "Previsão de entrega"},
                new CodigoDescricaoDto {Codigo = 2, Descricao = "Emissão"},
                new CodigoDescricaoDto {Codigo = 3, Descricao = "Término"}
            };

            _filtrosData = new ComboBoxViewModel(
                new ComboBoxDto
                {
                    Titulo = "Tipo do filtro de data",
                    Opcoes = tiposDeFiltro
                });

            Parametros.Add(_filtrosData);

            // The start and end dates are separate view models. The subtitle shows both, formatted
            // as dd/MM/yyyy.
            _dataInicial = new DataViewModel(
                new TipoDto
                {
                    Titulo = "Data inicial"
                });

            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(
                new TipoDto
                {
                    Titulo = "Data final"
                });

            Parametros.Add(_dataFinal);

            // The main ordering options use codes 1 to 3, in the order Data/Hora, Cliente,
            // Previsão de entrega.
            var ordenacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto {Codigo = 1, Descricao = "Data/Hora"},
                new CodigoDescricaoDto {Codigo = 2, Descricao = "Cliente"},
                new CodigoDescricaoDto {Codigo = 3, Descricao = "Previsão de entrega"}
            };

            _ordenacoesComboBox = new ComboBoxViewModel(
                new ComboBoxDto
                {
                    Titulo = "Ordenação",
                    Opcoes = ordenacoes
                });

            Parametros.Add(_ordenacoesComboBox);

            // Reassigning the local creates a new list object. The list already handed to
            // _ordenacoesComboBox is not modified.
            ordenacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto {Codigo = 1, Descricao = "Código interno"},
                new CodigoDescricaoDto {Codigo = 2, Descricao = "Descrição"}
            };

            _ordenacoesItensAgrupadosComboBox = new ComboBoxViewModel(
                new ComboBoxDto
                {
                    Titulo = "Ordenação itens agrupados",
                    Opcoes = ordenacoes
                });

            Parametros.Add(_ordenacoesItensAgrupadosComboBox);

            var status = new List<TipoStatusDocumentoAuxiliarOrdemServico>(CarregadorStatusDavOs.ObterOpcoesAtivas(DadosSistema.GetService()))
                {StatusDocumentosAuxiliaresOrdensServicos.Todos};

            _filtrosStatus = new ComboBoxViewModel(
                new ComboBoxDto
                {
                    Titulo = "Tipo do filtro de status",
                    Opcoes = status.Select(x => new CodigoDescricaoDto {Codigo = x.Codigo, Descricao = x.Descricao})
                });

            Parametros.Add(_filtrosStatus);

            // This projection is also deferred. It is materialized below when it is copied into a
            // new List.
            var tiposAtendimentos =
                Atendimentos.Dados.Select(x => new CodigoDescricaoDto
                {Codigo = x.Codigo, Descricao = x.Descricao});

            _filtrosAtendimento = new ComboBoxViewModel(
                new ComboBoxDto
                {
                    Titulo = "Atendimento",
                    Opcoes = new List<CodigoDescricaoDto>(tiposAtendimentos) {new CodigoDescricaoDto {Codigo = -1, Descricao = "Todos" } }
                });

            _filtrosAtendimento.ComboBox.PosicionarNoUltimo();

            Parametros.Add(_filtrosAtendimento);

            // Of the five flags created from here on, only the one for grouping by situation and
            // status starts as true.
            _exibirDetalhesItens = new BoleanoViewModel(
                new BoleanoDto
                {
                    Titulo = "Exibir detalhes dos itens",
                    Valor = false
                });

            Parametros.Add(_exibirDetalhesItens);

            _exibirAgrupamentoSituacaoEStatus = new BoleanoViewModel(
                new BoleanoDto
                {
                    Titulo = "Exibir quantidade de registros por situação e status",
                    Valor = true
                });

            Parametros.Add(_exibirAgrupamentoSituacaoEStatus);

            _exibirDefeitoObjeto = new BoleanoViewModel(
                new BoleanoDto
                {
                    Titulo = "Exibir defeito do objeto",
                    Valor = false
                });

            Parametros.Add(_exibirDefeitoObjeto);

            _exibirAgrupadoPorItemConcluido = new BoleanoViewModel(
                new BoleanoDto
                {
                    Titulo = "Exibir 'Agrupado por item concluído'",
                    Valor = false
                });

            Parametros.Add(_exibirAgrupadoPorItemConcluido);

            _exibirAgrupadoPorItemCancelado = new BoleanoViewModel(
               new BoleanoDto
               {
                   Titulo = "Exibir 'Agrupado por item cancelado'",
                   Valor = false
               });

            Parametros.Add(_exibirAgrupadoPorItemCancelado);

            #endregion
        }

        /// <summary>
        /// The title is fixed and does not depend on any filter selection.
        /// </summary>
        public string TituloRelatorio => "DAVs-OS por período";

        /// <summary>
        /// The subtitle is rebuilt on every read from the current selections. That includes the
        /// descriptions of five combos and both dates; the two orderings and the five flags are not
        /// part of it.
        /// </summary>
        public string SubTituloRelatorio
        {
            get
            {
                // Each segment inserts a selected description. For example, with "Emissão" chosen
                // and dates of 1 and 31 March 2024, the date part reads "Por data de Emissão de
                // 01/03/2024 até 31/03/2024.".
                var subtitulo = $"Filtrado por situação: {_situacoesMovimentacoes.ComboBox.ItemSelecionado.Descricao}. " +
                    $"Tipo do DAV-OS: {_tipoDavOs.ComboBox.ItemSelecionado.Descricao}. " +
                    $"Por data de {_filtrosData.ComboBox.ItemSelecionado.Descricao} " +
                    $"de {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}. " +
                    $"Por status: {_filtrosStatus.ComboBox.ItemSelecionado.Descricao}. " +
                    $"Por atendimento: {_filtrosAtendimento.ComboBox.ItemSelecionado.Descricao}. ";

                // The pessoa is mentioned only when its Referencia is non-empty. This matches the
                // description's statement that a missing pessoa means the filter is ignored.
                if (!string.IsNullOrEmpty(_pessoa.Referencia))
                {
                    subtitulo += $" Da pessoa: {_pessoa.DescricaoReferencia}";
                }

                // The vendedor follows the same rule as the pessoa: a non-empty Referencia appends
                // "Do vendedor" with its DescricaoReferencia.
                if (!string.IsNullOrEmpty(_vendedor.Referencia))
                {
                    subtitulo += $" Do vendedor: {_vendedor.DescricaoReferencia}";
                }

                return subtitulo;
            }
        }

        /// <summary>
        /// This is a constant false, whatever the filters are.
        /// </summary>
        public bool Retrato => false;

        /// <summary>
        /// This is fixed text for the user. The subtitle bears out its last sentence by leaving out
        /// an empty pessoa or vendedor.
        /// </summary>
        public string DescricaoDetalhada
            => "Lista todos os DAVs-OS no período, com possibilidade de filtrar por data de emissão ou previsão, status, tipo de atendimento, pessoa e vendedor. Contém resumo totalizando as quantidades dos itens. Se a pessoa e/ou o vendedor não forem informados, o relatório irá ignorar estes filtros.";
    }
}
