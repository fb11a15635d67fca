/*
 * Builds a landscape DevExpress report that lists people filtered by municipality, cadastre type
 * and active/inactive status. The constructor creates three parameter view models and exposes them
 * through Parametros for a caller to fill before calling ObterRelatorio. ObterRelatorio checks
 * that a municipality was chosen and reads the three selections. It then queries the remote
 * person-report service through DadosSistema's channel, binds the result sorted by Nome, and
 * writes the row count into the footer label. Setting Favorito publishes an event carrying the new
 * value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Pessoa
{
    public class PessoasPorMunicipio : XtraReport, IRelatorioParametros
    {
        /// <summary>
        /// Filled by the constructor in the order: active/inactive combo, cadastre-type combo,
        /// municipality selector.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        private readonly ComboBoxViewModel _ativo;
        private readonly ComboBoxViewModel _tiposPessoasComboBox;
        private readonly SelecaoMunicipioViewModel _municipio;
        private bool _favorito;

        public PessoasPorMunicipio()
        {
            InitializeComponent();

            // Only code 1 counts as active in ObterRelatorio; any other selected code, here 2,
            // yields ativo = false.
            List<CodigoDescricaoDto> registrosAtivosInativos = new List<CodigoDescricaoDto>()
            {
                new CodigoDescricaoDto() {Codigo = 1, Descricao = "Ativos"},
                new CodigoDescricaoDto() {Codigo = 2, Descricao = "Inativos"}
            };

            _ativo = new ComboBoxViewModel(new ComboBoxDto()
            {
                Titulo = "Registros Ativos/Inativos",
                Opcoes = registrosAtivosInativos
            }, "");

            Parametros.Add(_ativo);

            // Each enum pair's Key becomes the description and its Value, cast to int, becomes
            // Codigo, which ObterRelatorio casts back to TipoPessoaCadastro.
            var opcoesTipos = HelperEnum.ObterParDeValores<TipoPessoaCadastro>().Select(tipo => new CodigoDescricaoDto()
            {
                Codigo = (int)tipo.Value,
                Descricao = tipo.Key
            });

            _tiposPessoasComboBox = new ComboBoxViewModel(new ComboBoxDto()
            {
                Titulo = "Tipo de cadastro",
                Opcoes = opcoesTipos
            }, "");

            Parametros.Add(_tiposPessoasComboBox);


            _municipio = new SelecaoMunicipioViewModel(new SelecaoDto() { Titulo = "Município" }, "MunicipioListaView");
            Parametros.Add(_municipio);
        }

        public string TituloRelatorio => "Pessoas por município";
        /// <summary>
        /// Evaluated on every read, so it reflects the type selected at that moment and depends on
        /// an item being selected.
        /// </summary>
        public string SubTituloRelatorio => $"Pessoas do tipo: {_tiposPessoasComboBox.ComboBox.ItemSelecionado.Descricao}.";
        public bool Retrato => false;
        public string DescricaoDetalhada => "Relação de pessoas com filtro por Município e tipo de cadastro.";

        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // Publishes on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher()
                    .Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // Runs before any selection is read, so a missing municipality throws before the
            // service call is made.
            ValidarParametros();


            bool ativo = _ativo.ComboBox.ItemSelecionado.Codigo == 1;
            // The service takes the municipality code as an int, so this string is converted with
            // HelperString.ToInt in the call below.
            string codigoIbgeMunicipio = _municipio.Dto.Referencia;
            TipoPessoaCadastro tipoPessoa = (TipoPessoaCadastro)_tiposPessoasComboBox.ComboBox.ItemSelecionado.Codigo;

            var pessoas = await DadosSistema.GetService().Canal<IPessoaRelatorioModuleService, Task<IEnumerable<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaRelatorioDto>>>(service => service
                .ObterPessoasPorMunicipioETipoCadastro(tipoPessoa, HelperString.ToInt(codigoIbgeMunicipio), ativo));

            // Counted before binding and shown in the footer next to the "Quantidade de
            // registros:" caption.
            lblQuantidadeRegistros.Text = pessoas.Count().ToString();
            // Replaces bindingSource1, assigned in InitializeComponent, with the result ordered
            // alphabetically by Nome.
            DataSource = pessoas.OrderBy(x => x.Nome);

            return this;
        }

        private void ValidarParametros()
        {
            // An empty or whitespace-only reference counts as not informed.
            if (string.IsNullOrWhiteSpace(_municipio.Referencia))
            {
                throw new System.Exception("O município deve ser informado.");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components exists only after InitializeComponent has run, hence the null check.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes are in tenths of a millimetre at 254 dpi on a custom 2770 × 2159 landscape page.
        /// Detail labels bind by property name to PessoaRelatorioDto fields in four rows below a
        /// separator line. The group footer holds the count label.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DetailBand();
            this.xrLabel23 = new XRLabel();
            this.xrLabel20 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrLine1 = new XRLine();
            this.xrLabel21 = new XRLabel();
            this.xrLabel22 = new XRLabel();
            this.xrLabel122 = new XRLabel();
            this.xrLabel121 = new XRLabel();
            this.xrLabel25 = new XRLabel();
            this.xrLabel24 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.GroupFooter1 = new GroupFooterBand();
            this.lblQuantidadeRegistros = new XRLabel();
            this.xrLabel26 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel23,
            this.xrLabel20,
            this.xrLabel10,
            this.xrLabel18,
            this.xrLabel9,
            this.xrLabel16,
            this.xrLabel13,
            this.xrLabel3,
            this.xrLabel19,
            this.xrLabel6,
            this.xrLabel17,
            this.xrLabel5,
            this.xrLabel15,
            this.xrLabel4,
            this.xrLabel12,
            this.xrLabel2,
            this.xrLabel14,
            this.xrLabel7,
            this.xrLabel11,
            this.xrLabel1,
            this.xrLine1,
            this.xrLabel21,
            this.xrLabel22,
            this.xrLabel122,
            this.xrLabel121,
            this.xrLabel25,
            this.xrLabel24,
            this.xrLabel8});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.Detail.HeightF = 242.8346F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel23
            // 
            this.xrLabel23.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Rg")});
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel23.LocationFloat = new PointFloat(2379.368F, 9.154601F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new System.Drawing.SizeF(390.6317F, 58.42F);
            this.xrLabel23.StylePriority.UseFont = false;
            // 
            // xrLabel20
            // 
            this.xrLabel20.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Telefone")});
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel20.LocationFloat = new PointFloat(2208.667F, 67.57456F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel20.SizeF = new System.Drawing.SizeF(561.3328F, 58.42002F);
            this.xrLabel20.StylePriority.UseFont = false;
            // 
            // xrLabel10
            // 
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel10.LocationFloat = new PointFloat(2007.584F, 67.57461F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(201.0831F, 58.42001F);
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.Text = "Telefone:";
            // 
            // xrLabel18
            // 
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Celular")});
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel18.LocationFloat = new PointFloat(1629.231F, 67.57456F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new System.Drawing.SizeF(378.3535F, 58.42001F);
            this.xrLabel18.StylePriority.UseFont = false;
            // 
            // xrLabel9
            // 
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel9.LocationFloat = new PointFloat(1465.189F, 67.57461F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(164.0416F, 58.42001F);
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.Text = "Celular:";
            // 
            // xrLabel16
            // 
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Uf")});
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel16.LocationFloat = new PointFloat(2628.75F, 125.9946F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new System.Drawing.SizeF(141.2498F, 58.42001F);
            this.xrLabel16.StylePriority.UseFont = false;
            // 
            // xrLabel13
            // 
            this.xrLabel13.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Complemento")});
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel13.LocationFloat = new PointFloat(1426.104F, 184.4146F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(420.6865F, 58.42001F);
            this.xrLabel13.StylePriority.UseFont = false;
            // 
            // xrLabel3
            // 
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel3.LocationFloat = new PointFloat(1121.833F, 184.4146F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(304.2708F, 58.42001F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.Text = "Complemento:";
            // 
            // xrLabel19
            // 
            this.xrLabel19.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Municipio")});
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel19.LocationFloat = new PointFloat(1695.377F, 125.9946F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new System.Drawing.SizeF(856.644F, 58.42F);
            this.xrLabel19.StylePriority.UseFont = false;
            // 
            // xrLabel6
            // 
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel6.LocationFloat = new PointFloat(1465.189F, 125.9946F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(230.1876F, 58.42F);
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.Text = "Município:";
            // 
            // xrLabel17
            // 
            this.xrLabel17.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Bairro")});
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel17.LocationFloat = new PointFloat(153.4585F, 184.4146F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new System.Drawing.SizeF(968.3749F, 58.42003F);
            this.xrLabel17.StylePriority.UseFont = false;
            // 
            // xrLabel5
            // 
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel5.LocationFloat = new PointFloat(2.646439F, 184.4146F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(150.812F, 58.42F);
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.Text = "Bairro:";
            // 
            // xrLabel15
            // 
            this.xrLabel15.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Numero")});
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel15.LocationFloat = new PointFloat(1228.063F, 125.9946F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new System.Drawing.SizeF(228.5624F, 58.42001F);
            this.xrLabel15.StylePriority.UseFont = false;
            // 
            // xrLabel4
            // 
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel4.LocationFloat = new PointFloat(1148.688F, 125.9946F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(79.375F, 58.42F);
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.Text = "Nº:";
            // 
            // xrLabel12
            // 
            this.xrLabel12.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Endereco")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel12.LocationFloat = new PointFloat(209.0208F, 125.9946F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(912.8126F, 58.42F);
            this.xrLabel12.StylePriority.UseFont = false;
            // 
            // xrLabel2
            // 
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel2.LocationFloat = new PointFloat(0F, 125.9946F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(209.0208F, 58.42F);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.Text = "Endereço:";
            // 
            // xrLabel14
            // 
            this.xrLabel14.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Email")});
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel14.LocationFloat = new PointFloat(153.4585F, 67.57461F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new System.Drawing.SizeF(1311.731F, 58.42F);
            this.xrLabel14.StylePriority.UseFont = false;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel7.LocationFloat = new PointFloat(2.645833F, 67.57461F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(150.8126F, 58.42F);
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.Text = "E-mail:";
            // 
            // xrLabel11
            // 
            this.xrLabel11.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Nome")});
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel11.LocationFloat = new PointFloat(153.4585F, 9.154601F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new System.Drawing.SizeF(1507.513F, 58.42F);
            this.xrLabel11.StylePriority.UseFont = false;
            // 
            // xrLabel1
            // 
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel1.LocationFloat = new PointFloat(2.645833F, 9.154601F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(150.8126F, 58.42F);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.Text = "Nome:";
            // 
            // xrLine1
            // 
            this.xrLine1.Dpi = 254F;
            this.xrLine1.LineWidth = 3;
            this.xrLine1.LocationFloat = new PointFloat(0F, 3.862934F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new System.Drawing.SizeF(2770F, 5.291667F);
            // 
            // xrLabel21
            // 
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel21.LocationFloat = new PointFloat(2116.063F, 184.4146F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel21.SizeF = new System.Drawing.SizeF(121.7083F, 58.42001F);
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.Text = "Cep:";
            // 
            // xrLabel22
            // 
            this.xrLabel22.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Cep")});
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel22.LocationFloat = new PointFloat(2237.772F, 184.4146F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel22.SizeF = new System.Drawing.SizeF(251.3543F, 58.42002F);
            this.xrLabel22.StylePriority.UseFont = false;
            // 
            // xrLabel122
            // 
            this.xrLabel122.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Ie")});
            this.xrLabel122.Dpi = 254F;
            this.xrLabel122.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel122.LocationFloat = new PointFloat(2379.368F, 9.154601F);
            this.xrLabel122.Name = "xrLabel122";
            this.xrLabel122.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel122.SizeF = new System.Drawing.SizeF(390.6317F, 58.42F);
            this.xrLabel122.StylePriority.UseFont = false;
            // 
            // xrLabel121
            // 
            this.xrLabel121.Dpi = 254F;
            this.xrLabel121.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel121.LocationFloat = new PointFloat(2237.772F, 9.154561F);
            this.xrLabel121.Name = "xrLabel121";
            this.xrLabel121.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel121.SizeF = new System.Drawing.SizeF(141.5959F, 58.42F);
            this.xrLabel121.StylePriority.UseFont = false;
            this.xrLabel121.Text = "IE/RG:";
            // 
            // xrLabel25
            // 
            this.xrLabel25.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CpfCnpj")});
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel25.LocationFloat = new PointFloat(1799.189F, 9.154601F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel25.SizeF = new System.Drawing.SizeF(438.5819F, 58.42F);
            this.xrLabel25.StylePriority.UseFont = false;
            // 
            // xrLabel24
            // 
            this.xrLabel24.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TituloCpfCnpj")});
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel24.LocationFloat = new PointFloat(1660.971F, 9.154601F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new System.Drawing.SizeF(138.2179F, 58.42F);
            this.xrLabel24.StylePriority.UseFont = false;
            // 
            // xrLabel8
            // 
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel8.LocationFloat = new PointFloat(2552.021F, 125.9946F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(76.729F, 58.42F);
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.Text = "UF:";
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 10.37162F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaRelatorioDto);
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.lblQuantidadeRegistros,
            this.xrLabel26});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.HeightF = 58.42F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // lblQuantidadeRegistros
            // 
            this.lblQuantidadeRegistros.Borders = ((BorderSide)((BorderSide.Top | BorderSide.Right) | BorderSide.Bottom));
            this.lblQuantidadeRegistros.Dpi = 254F;
            this.lblQuantidadeRegistros.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblQuantidadeRegistros.LocationFloat = new PointFloat(2545.105F, 0F);
            this.lblQuantidadeRegistros.Name = "lblQuantidadeRegistros";
            this.lblQuantidadeRegistros.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblQuantidadeRegistros.SizeF = new System.Drawing.SizeF(224.8953F, 58.42F);
            this.lblQuantidadeRegistros.StylePriority.UseBorders = false;
            this.lblQuantidadeRegistros.StylePriority.UseFont = false;
            this.lblQuantidadeRegistros.StylePriority.UseTextAlignment = false;
            this.lblQuantidadeRegistros.Text = "Quantidade de registros:";
            this.lblQuantidadeRegistros.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel26
            // 
            this.xrLabel26.Borders = BorderSide.All;
            this.xrLabel26.Dpi = 254F;
            this.xrLabel26.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel26.LocationFloat = new PointFloat(2015.938F, 0F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel26.SizeF = new System.Drawing.SizeF(529.1662F, 58.42F);
            this.xrLabel26.StylePriority.UseBorders = false;
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.Text = "Quantidade de registros:";
            // 
            // PessoasPorMunicipio
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupFooter1});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 10);
            this.PageHeight = 2159;
            this.PageWidth = 2770;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private XRLabel xrLabel20;
        private XRLabel xrLabel10;
        private XRLabel xrLabel18;
        private XRLabel xrLabel9;
        private XRLabel xrLabel16;
        private XRLabel xrLabel13;
        private XRLabel xrLabel3;
        private XRLabel xrLabel19;
        private XRLabel xrLabel6;
        private XRLabel xrLabel17;
        private XRLabel xrLabel5;
        private XRLabel xrLabel15;
        private XRLabel xrLabel4;
        private XRLabel xrLabel12;
        private XRLabel xrLabel2;
        private XRLabel xrLabel14;
        private XRLabel xrLabel7;
        private XRLabel xrLabel11;
        private XRLabel xrLabel1;
        private XRLine xrLine1;
        private XRLabel xrLabel21;
        private XRLabel xrLabel22;
        private XRLabel xrLabel122;
        private XRLabel xrLabel121;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private XRLabel xrLabel8;
        private XRLabel xrLabel23;
        private GroupFooterBand GroupFooter1;
        private XRLabel lblQuantidadeRegistros;
        private XRLabel xrLabel26;
    }
}
