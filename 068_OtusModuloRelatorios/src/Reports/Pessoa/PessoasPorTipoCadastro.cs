/*
 * Builds a landscape DevExpress report listing people, filtered by registration type and several
 * optional criteria. The constructor creates six combo-box parameters and appends them to
 * Parametros. ObterRelatorio reads the selected item of each combo, queries
 * IPessoaRelatorioModuleService through the DadosSistema channel, writes the record count into the
 * footer label and binds the results sorted by name or municipality. SubTituloRelatorio reads the
 * same selections to describe the active filters. Both dereference ItemSelecionado directly, so
 * each combo needs a selected item before either is used.
 */
#region

using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

#endregion

namespace Otus.Modulo.Relatorios.Reports.Pessoa
{
    public class PessoasPorTipoCadastro : XtraReport, IRelatorioParametros
    {
        /// <summary>
        /// Only code 1 ("Ativos") is read as active by ObterRelatorio; any other selected code
        /// requests inactive records.
        /// </summary>
        private readonly ComboBoxViewModel _ativo;

        private readonly ComboBoxViewModel _tiposCadastroComboBox;
        private readonly ComboBoxViewModel _opcoesOrdenacao;
        private readonly ComboBoxViewModel _tiposPessoasComboBox;
        private readonly ComboBoxViewModel _classificoesComboBox;
        private readonly ComboBoxViewModel _indicadoresOperacaoComboBox;

        /// <summary>
        /// Backing field for Favorito; changes should go through the property so the event is
        /// published.
        /// </summary>
        private bool _favorito;

        /// <summary>
        /// Filled by the constructor in a fixed order: active flag, registration type, person type,
        /// classification, operation indicator, ordering.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public PessoasPorTipoCadastro()
        {
            InitializeComponent();

            var ativos = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto {Codigo = 1, Descricao = "Ativos"},
                new CodigoDescricaoDto {Codigo = 2, Descricao = "Inativos"}
            };
            _ativo = new ComboBoxViewModel(
                new ComboBoxDto
                {
                    Titulo = "Registros Ativos/Inativos",
                    Opcoes = ativos
                });
            Parametros.Add(_ativo);

            // Each enum pair maps its Key to the description and its Value, cast to int, to the
            // code, so ObterRelatorio can cast the selected code back to TipoPessoaCadastro.
            // Unlike the lists below, no catch-all entry is appended.
            var opcoes =
                HelperEnum.ObterParDeValores<TipoPessoaCadastro>()
                    .Select(tipo =>
                        new CodigoDescricaoDto
                        {
                            Codigo = (int)tipo.Value,
                            Descricao = tipo.Key
                        });

            _tiposCadastroComboBox = new ComboBoxViewModel(
                new ComboBoxDto
                {
                    Titulo = "Tipo de cadastro",
                    Opcoes = opcoes
                });
            Parametros.Add(_tiposCadastroComboBox);

            // Materialized into a list so the catch-all entry can be appended to it.
            var tiposPessoas = HelperIEnumerable.ToListEmptyWhenNull(HelperEnum.ObterParDeValores<TipoPessoa>()
                .Select(tipo =>
                    new CodigoDescricaoDto
                    {
                        Codigo = (int)tipo.Value,
                        Descricao = tipo.Key
                    }));
            // Code 99 marks "all". SubTituloRelatorio leaves this filter out when 99 is selected,
            // and the code is passed to the service unchanged.
            tiposPessoas.Add(new CodigoDescricaoDto { Codigo = 99, Descricao = "Todas" });

            _tiposPessoasComboBox = new ComboBoxViewModel(
                new ComboBoxDto
                {
                    Titulo = "Tipo de pessoa",
                    Opcoes = tiposPessoas
                });

            // Called after the 99 entry is appended, so the last position it targets is "Todas".
            _tiposPessoasComboBox.ComboBox.PosicionarNoUltimo();
            Parametros.Add(_tiposPessoasComboBox);

            var classificacoes = HelperIEnumerable.ToListEmptyWhenNull(Classificacoes.Dados
                .Select(item =>
                    new CodigoDescricaoDto
                    {
                        Codigo = item.Codigo,
                        Descricao = item.Descricao
                    }));
            classificacoes.Add(new CodigoDescricaoDto { Codigo = 99, Descricao = "Todas" });

            _classificoesComboBox = new ComboBoxViewModel(
                new ComboBoxDto
                {
                    Titulo = "Classificação",
                    Opcoes = classificacoes
                });

            _classificoesComboBox.ComboBox.PosicionarNoUltimo();
            Parametros.Add(_classificoesComboBox);

            var indicadores = HelperIEnumerable.ToListEmptyWhenNull(IndicadoresOperacaoConsumidorFinal.Dados
                .Select(item =>
                    new CodigoDescricaoDto
                    {
                        Codigo = item.Codigo,
                        Descricao = item.Descricao
                    }));
            indicadores.Add(new CodigoDescricaoDto() { Codigo = -1, Descricao = "Não definido" });
            indicadores.Add(new CodigoDescricaoDto() { Codigo = 99, Descricao = "Todos" });

            _indicadoresOperacaoComboBox = new ComboBoxViewModel(
                new ComboBoxDto
                {
                    Titulo = "Indicador de operação",
                    Opcoes = indicadores,
                });
            _indicadoresOperacaoComboBox.ComboBox.PosicionarNoUltimo();
            Parametros.Add(_indicadoresOperacaoComboBox);

            // ObterRelatorio sorts by Nome when code 1 is selected and by Municipio for any other
            // code.
            var ordenacao = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto {Codigo = 1, Descricao = "Nome"},
                new CodigoDescricaoDto {Codigo = 2, Descricao = "Município"}
            };
            _opcoesOrdenacao = new ComboBoxViewModel(
                new ComboBoxDto
                {
                    Titulo = "Ordenação",
                    Opcoes = ordenacao
                });
            Parametros.Add(_opcoesOrdenacao);
        }

        public string TituloRelatorio
        {
            get { return "Pessoas por tipo de cadastro"; }
        }

        public string SubTituloRelatorio
        {
            get
            {
                // Example: type "Cliente", person type 99, classification "B", indicator 99 gives
                // "Pessoas do tipo: Cliente Classificação: B.". Only the person-type fragment ends
                // with a line break.
                var subtitulo = $"Pessoas do tipo: {_tiposCadastroComboBox.ComboBox.ItemSelecionado.Descricao}";

                if (!_tiposPessoasComboBox.ComboBox.ItemSelecionado.Codigo.Equals(99))
                {
                    subtitulo += $" e {_tiposPessoasComboBox.ComboBox.ItemSelecionado.Descricao}.\n";
                }
                if (!_classificoesComboBox.ComboBox.ItemSelecionado.Codigo.Equals(99))
                {
                    subtitulo += $" Classificação: {_classificoesComboBox.ComboBox.ItemSelecionado.Descricao}.";
                }
                if (!_indicadoresOperacaoComboBox.ComboBox.ItemSelecionado.Codigo.Equals(99))
                {
                    subtitulo += $" Indicador de operação: {_indicadoresOperacaoComboBox.ComboBox.ItemSelecionado.Descricao}.";
                }
                return subtitulo;
            }
        }

        public bool Retrato
        {
            get { return false; }
        }

        public string DescricaoDetalhada
        {
            get { return "Relação de pessoas com filtro por tipo de cadastro."; }
        }

        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // Publishes on every assignment, even when the value is unchanged. The event
                // carries this report instance and the new value.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            var ativo = _ativo.ComboBox.ItemSelecionado.Codigo == 1;
            var tipoCadastro = (TipoPessoaCadastro) _tiposCadastroComboBox.ComboBox.ItemSelecionado.Codigo;
            var indicador = 
                    _indicadoresOperacaoComboBox.ComboBox.ItemSelecionado.Codigo;

            // The raw codes, including the 99 and -1 sentinels, are forwarded to the service. The
            // service decides what they filter.
            var pessoas = await DadosSistema.GetService().Canal<IPessoaRelatorioModuleService, Task<IEnumerable<PessoaRelatorioDto>>>(
                service =>
                    service.ObterPessoasPorTipoCadastro(tipoCadastro, ativo, _tiposPessoasComboBox.ComboBox.ItemSelecionado.Codigo, _classificoesComboBox.ComboBox.ItemSelecionado.Codigo, indicador));

            // Overwrites the design-time text of the footer label with the number of returned
            // records. Count() enumerates the results once, and the sorted DataSource enumerates
            // them again when the report binds.
            lblQuantidadeRegistros.Text = pessoas.Count().ToString();
            // Replaces the bindingSource1 DataSource set in InitializeComponent. The field
            // bindings declared there (Nome, Email, Cep and the others) resolve against
            // PessoaRelatorioDto items. OrderBy is deferred, so sorting happens when the report
            // reads the data.
            DataSource = _opcoesOrdenacao.ComboBox.ItemSelecionado.Codigo == 1
                ? pessoas.OrderBy(x => x.Nome)
                : pessoas.OrderBy(x => x.Municipio);

            // Returns the same instance, so the caller receives the report configured with the
            // current parameter selections.
            return this;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent and owns bindingSource1, so disposing
            // it here releases the binding source as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Detail = new DetailBand();
            xrLabel27 = new XRLabel();
            xrLabel26 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLabel121 = new XRLabel();
            xrLabel122 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLine1 = new XRLine();
            xrLabel1 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel20 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            lblQuantidadeRegistros = new XRLabel();
            xrLabel28 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel29 = new XRLabel();
            xrLabel30 = new XRLabel();
            ((ISupportInitialize)(bindingSource1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel30, xrLabel29, xrLabel27, xrLabel26, xrLabel23, xrLabel8, xrLabel24, xrLabel25, xrLabel121, xrLabel122, xrLabel22, xrLabel21, xrLine1, xrLabel1, xrLabel11, xrLabel7, xrLabel14, xrLabel2, xrLabel12, xrLabel4, xrLabel15, xrLabel5, xrLabel17, xrLabel6, xrLabel19, xrLabel3, xrLabel13, xrLabel16, xrLabel9, xrLabel18, xrLabel10, xrLabel20 });
            Detail.Dpi = 254F;
            Detail.HeightF = 297.3916F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel27
            // 
            xrLabel27.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Rg") });
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(2379.367F, 5.291667F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new System.Drawing.SizeF(390.6317F, 58.42F);
            xrLabel27.StylePriority.UseFont = false;
            // 
            // xrLabel26
            // 
            xrLabel26.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "LimiteCredito", "{0:c2}") });
            xrLabel26.Dpi = 254F;
            xrLabel26.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(2552.021F, 180.5516F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new System.Drawing.SizeF(217.9783F, 58.42003F);
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel23
            // 
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(2182.232F, 180.5516F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new System.Drawing.SizeF(369.7893F, 58.42F);
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.Text = "Limite de crédito:";
            // 
            // xrLabel8
            // 
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(2552.021F, 122.1316F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new System.Drawing.SizeF(76.729F, 58.42F);
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.Text = "UF:";
            // 
            // xrLabel24
            // 
            xrLabel24.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TituloCpfCnpj") });
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(1660.972F, 5.291667F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new System.Drawing.SizeF(138.2179F, 58.42F);
            xrLabel24.StylePriority.UseFont = false;
            // 
            // xrLabel25
            // 
            xrLabel25.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CpfCnpj") });
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(1799.189F, 5.291667F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new System.Drawing.SizeF(432.0117F, 58.42F);
            xrLabel25.StylePriority.UseFont = false;
            // 
            // xrLabel121
            // 
            xrLabel121.Dpi = 254F;
            xrLabel121.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel121.LocationFloat = new DevExpress.Utils.PointFloat(2231.201F, 5.291667F);
            xrLabel121.Name = "xrLabel121";
            xrLabel121.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel121.SizeF = new System.Drawing.SizeF(148.1667F, 58.42F);
            xrLabel121.StylePriority.UseFont = false;
            xrLabel121.Text = "IE/RG:";
            // 
            // xrLabel122
            // 
            xrLabel122.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Ie") });
            xrLabel122.Dpi = 254F;
            xrLabel122.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel122.LocationFloat = new DevExpress.Utils.PointFloat(2379.368F, 5.291667F);
            xrLabel122.Name = "xrLabel122";
            xrLabel122.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel122.SizeF = new System.Drawing.SizeF(390.6317F, 58.42F);
            xrLabel122.StylePriority.UseFont = false;
            // 
            // xrLabel22
            // 
            xrLabel22.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Cep") });
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(1930.877F, 180.5516F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new System.Drawing.SizeF(251.3543F, 58.42002F);
            xrLabel22.StylePriority.UseFont = false;
            // 
            // xrLabel21
            // 
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(1809.169F, 180.5516F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new System.Drawing.SizeF(121.7083F, 58.42001F);
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.Text = "Cep:";
            // 
            // xrLine1
            // 
            xrLine1.Dpi = 254F;
            xrLine1.LineWidth = 3;
            xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new System.Drawing.SizeF(2770F, 5.291667F);
            // 
            // xrLabel1
            // 
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(2.645833F, 5.291667F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new System.Drawing.SizeF(150.8126F, 58.42F);
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.Text = "Nome:";
            // 
            // xrLabel11
            // 
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Nome") });
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(153.4585F, 5.291667F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new System.Drawing.SizeF(1507.513F, 58.42F);
            xrLabel11.StylePriority.UseFont = false;
            // 
            // xrLabel7
            // 
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(2.645833F, 63.71167F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new System.Drawing.SizeF(150.8126F, 58.42F);
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.Text = "E-mail:";
            // 
            // xrLabel14
            // 
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Email") });
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(153.4585F, 63.71167F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new System.Drawing.SizeF(1311.731F, 58.42F);
            xrLabel14.StylePriority.UseFont = false;
            // 
            // xrLabel2
            // 
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 122.1317F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new System.Drawing.SizeF(209.0208F, 58.42F);
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.Text = "Endereço:";
            // 
            // xrLabel12
            // 
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Endereco") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(209.0208F, 122.1317F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new System.Drawing.SizeF(912.8126F, 58.42F);
            xrLabel12.StylePriority.UseFont = false;
            // 
            // xrLabel4
            // 
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(1148.688F, 122.1317F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new System.Drawing.SizeF(79.375F, 58.42F);
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.Text = "Nº:";
            // 
            // xrLabel15
            // 
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Numero") });
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(1228.063F, 122.1316F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new System.Drawing.SizeF(228.5624F, 58.42001F);
            xrLabel15.StylePriority.UseFont = false;
            // 
            // xrLabel5
            // 
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(2.646439F, 180.5516F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new System.Drawing.SizeF(150.812F, 58.42F);
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.Text = "Bairro:";
            // 
            // xrLabel17
            // 
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Bairro") });
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(153.4585F, 180.5516F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new System.Drawing.SizeF(770.3337F, 58.42001F);
            xrLabel17.StylePriority.UseFont = false;
            // 
            // xrLabel6
            // 
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1465.189F, 122.1317F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new System.Drawing.SizeF(230.1876F, 58.42F);
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.Text = "Município:";
            // 
            // xrLabel19
            // 
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Municipio") });
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(1695.377F, 122.1316F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new System.Drawing.SizeF(856.644F, 58.42F);
            xrLabel19.StylePriority.UseFont = false;
            // 
            // xrLabel3
            // 
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(923.7922F, 180.5516F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new System.Drawing.SizeF(304.2708F, 58.42001F);
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.Text = "Complemento:";
            // 
            // xrLabel13
            // 
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Complemento") });
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(1228.063F, 180.5516F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new System.Drawing.SizeF(581.1056F, 58.42001F);
            xrLabel13.StylePriority.UseFont = false;
            // 
            // xrLabel16
            // 
            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Uf") });
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(2628.75F, 122.1316F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new System.Drawing.SizeF(141.2498F, 58.42001F);
            xrLabel16.StylePriority.UseFont = false;
            // 
            // xrLabel9
            // 
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(1465.189F, 63.71167F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new System.Drawing.SizeF(164.0416F, 58.42001F);
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.Text = "Celular:";
            // 
            // xrLabel18
            // 
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Celular") });
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(1629.231F, 63.71163F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new System.Drawing.SizeF(378.3535F, 58.42001F);
            xrLabel18.StylePriority.UseFont = false;
            // 
            // xrLabel10
            // 
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(2007.584F, 63.71167F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new System.Drawing.SizeF(201.0831F, 58.42001F);
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.Text = "Telefone:";
            // 
            // xrLabel20
            // 
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Telefone") });
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(2208.667F, 63.71163F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new System.Drawing.SizeF(561.3328F, 58.42002F);
            xrLabel20.StylePriority.UseFont = false;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(PessoaRelatorioDto);
            // 
            // lblQuantidadeRegistros
            // 
            lblQuantidadeRegistros.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            lblQuantidadeRegistros.Dpi = 254F;
            lblQuantidadeRegistros.Font = new System.Drawing.Font("Segoe UI", 12F);
            lblQuantidadeRegistros.LocationFloat = new DevExpress.Utils.PointFloat(2545.103F, 0F);
            lblQuantidadeRegistros.Name = "lblQuantidadeRegistros";
            lblQuantidadeRegistros.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            lblQuantidadeRegistros.SizeF = new System.Drawing.SizeF(224.8953F, 58.42F);
            lblQuantidadeRegistros.StylePriority.UseBorders = false;
            lblQuantidadeRegistros.StylePriority.UseFont = false;
            lblQuantidadeRegistros.StylePriority.UseTextAlignment = false;
            lblQuantidadeRegistros.Text = "Quantidade de registros:";
            lblQuantidadeRegistros.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel28
            // 
            xrLabel28.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel28.Dpi = 254F;
            xrLabel28.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(2015.936F, 0F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new System.Drawing.SizeF(529.1662F, 58.42F);
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.Text = "Quantidade de registros:";
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel28, lblQuantidadeRegistros });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.HeightF = 63.00003F;
            GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLabel29
            // 
            xrLabel29.Dpi = 254F;
            xrLabel29.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(2.646499F, 238.9716F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new System.Drawing.SizeF(441.8537F, 58.42F);
            xrLabel29.StylePriority.UseFont = false;
            xrLabel29.Text = "Outras informações:";
            // 
            // xrLabel30
            // 
            xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CamposPersonalizados.CamposToText") });
            xrLabel30.Dpi = 254F;
            xrLabel30.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(444.5001F, 238.9716F);
            xrLabel30.Multiline = true;
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new System.Drawing.SizeF(2325.498F, 58.42F);
            xrLabel30.StylePriority.UseFont = false;
            // 
            // PessoasPorTipoCadastro
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupFooter1 });
            DataSource = bindingSource1;
            Dpi = 254F;
            Landscape = true;
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            PageHeight = 2159;
            PageWidth = 2770;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)(bindingSource1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }

        /// <summary>
        /// Container passed to the BindingSource constructor; it is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        /// <summary>
        /// Its DataSource is the PessoaRelatorioDto type, which gives the designer a field schema.
        /// ObterRelatorio replaces it as the report DataSource at run time.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource1;
        private XRLine xrLine1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel11;
        private XRLabel xrLabel7;
        private XRLabel xrLabel14;
        private XRLabel xrLabel2;
        private XRLabel xrLabel12;
        private XRLabel xrLabel4;
        private XRLabel xrLabel15;
        private XRLabel xrLabel5;
        private XRLabel xrLabel17;
        private XRLabel xrLabel6;
        private XRLabel xrLabel19;
        private XRLabel xrLabel3;
        private XRLabel xrLabel13;
        private XRLabel xrLabel16;
        private XRLabel xrLabel9;
        private XRLabel xrLabel18;
        private XRLabel xrLabel10;
        private XRLabel xrLabel20;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel8;
        private XRLabel xrLabel24;
        private XRLabel xrLabel25;
        private XRLabel xrLabel121;
        private XRLabel xrLabel122;
        private XRLabel xrLabel26;
        private XRLabel xrLabel23;
        private XRLabel xrLabel27;
        private XRLabel xrLabel30;
        private XRLabel xrLabel29;
        /// <summary>
        /// Placed in GroupFooter1 beside xrLabel28. Its design-time text is replaced with the
        /// record count in ObterRelatorio.
        /// </summary>
        private XRLabel lblQuantidadeRegistros;
        private XRLabel xrLabel28;
        private GroupFooterBand GroupFooter1;

        #endregion
    }
}
