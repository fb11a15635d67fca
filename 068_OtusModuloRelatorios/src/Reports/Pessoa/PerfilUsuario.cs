/*
 * Builds a DevExpress report of one user's profiles, each profile's restrictions by module, and
 * the rights under each restriction. The constructor registers a single user-selection parameter.
 * ObterRelatorio checks that parameter, fetches the user by name from the user module service on a
 * background task, and sets the report's data source. Nested detail report bands then walk Perfis,
 * Perfis.Perfil.Restricoes and Perfis.Perfil.Restricoes.Direitos.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading.Tasks;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Report.Events;

namespace Otus.Modulo.Relatorios.Reports.Pessoa
{
    public class PerfilUsuario : XtraReport, IRelatorioParametros
    {
        /// <summary>
        /// The host reads this list to show the report's inputs; the constructor adds the user
        /// selection to it.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        private readonly SelecaoViewModel<UsuarioDto> _usuario;
        private bool _favorito;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private CalculatedField nascimento;
        private DetailReportBand DetailReport1;
        private DetailBand Detail3;
        private XRLabel xrLabel2;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel3;
        private DetailReportBand DetailReport2;
        private DetailBand Detail2;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel1;
        private GroupHeaderBand GroupHeader1;


        public PerfilUsuario()
        {
            InitializeComponent();
            _usuario = new SelecaoViewModel<UsuarioDto>(new SelecaoDto { Titulo = "Usuário" }, "UsuarioListaView", true);
            Parametros.Add(_usuario);
        }

        public string TituloRelatorio { get { return "Perfil do usuário"; } }

        public string SubTituloRelatorio
        {
            get
            {
                // The subtitle shows the same DescricaoReferencia that ObterRelatorio passes to
                // the service lookup.
                return $"Usuário: {_usuario.DescricaoReferencia}.";
            }
        }

        public bool Retrato { get { return true; } }

        public string DescricaoDetalhada
        {
            get
            {
                return "Perfil do usuário com suas restrições.";
            }
        }

        public bool Favorito
        {
            get
            {
                return _favorito;
            }
            set
            {
                _favorito = value;
                // The event is published on every assignment, including when the value is
                // unchanged.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }


        public async Task<XtraReport> ObterRelatorio()
        {
            // Validation runs first, so an empty selection throws before any service request is
            // made.
            ValidarParametros();

            var dados = await Task.Factory.StartNew(() => DadosSistema.GetService().Canal<IUsuarioModuleService, UsuarioDto>(service =>
            {
                return service.ObterUsuarioPeloNome(_usuario.DescricaoReferencia);
            }));

            // Wrapping the single user in a list gives the report one root row, so the Perfis band
            // prints once.
            DataSource = new List<UsuarioDto>() { dados };

            return this;
        }

        private void ValidarParametros()
        {
            // A null, empty or whitespace-only Referencia counts as no selection.
            if (string.IsNullOrWhiteSpace(_usuario.Referencia))
            {
                throw new Exception("Selecione um usuário.");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The nascimento field shows an empty string when DataNascimento equals DateTime.MinValue.
        /// GroupHeader1 prints the "Acessos disponíveis" heading above each restriction's list of
        /// rights.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            nascimento = new CalculatedField();
            DetailReport1 = new DetailReportBand();
            Detail3 = new DetailBand();
            xrLabel5 = new XRLabel();
            xrLabel2 = new XRLabel();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel6 = new XRLabel();
            xrLabel3 = new XRLabel();
            DetailReport2 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel4 = new XRLabel();
            xrLabel1 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Dpi = 100F;
            Detail.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 100F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 100F;
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(UsuarioDto);
            // 
            // nascimento
            // 
            nascimento.Expression = "Iif([DataNascimento] == '01/01/0001 00:00:00', '', [DataNascimento])";
            nascimento.Name = "nascimento";
            // 
            // DetailReport1
            // 
            DetailReport1.Bands.AddRange(new Band[] { Detail3, DetailReport });
            DetailReport1.DataMember = "Perfis";
            DetailReport1.DataSource = bindingSource1;
            DetailReport1.Dpi = 100F;
            DetailReport1.Level = 0;
            DetailReport1.Name = "DetailReport1";
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new XRControl[] { xrLabel5, xrLabel2 });
            Detail3.Dpi = 100F;
            Detail3.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Detail3.HeightF = 23F;
            Detail3.Name = "Detail3";
            Detail3.StylePriority.UseFont = false;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = BorderSide.All;
            xrLabel5.Dpi = 100F;
            xrLabel5.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel5.LocationFloat = new PointFloat(35.41667F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel5.SizeF = new SizeF(59.375F, 23F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Perfil:";
            xrLabel5.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Perfis.Perfil.Descricao") });
            xrLabel2.Dpi = 100F;
            xrLabel2.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel2.LocationFloat = new PointFloat(94.79167F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.SizeF = new SizeF(732.2083F, 23F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "xrLabel2";
            xrLabel2.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] { Detail1, DetailReport2 });
            DetailReport.DataMember = "Perfis.Perfil.Restricoes";
            DetailReport.Dpi = 100F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrLabel6, xrLabel3 });
            Detail1.Dpi = 100F;
            Detail1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Detail1.HeightF = 37.58335F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            // 
            // xrLabel6
            // 
            xrLabel6.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel6.Borders = BorderSide.Bottom;
            xrLabel6.Dpi = 100F;
            xrLabel6.Font = new Font("Segoe UI Semibold", 12F);
            xrLabel6.LocationFloat = new PointFloat(69.37501F, 14.58335F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel6.SizeF = new SizeF(78.12499F, 23F);
            xrLabel6.StylePriority.UseBorderDashStyle = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Módulo:";
            xrLabel6.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel3
            // 
            xrLabel3.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel3.Borders = BorderSide.Bottom;
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Perfis.Perfil.Restricoes.Modulo.Descricao") });
            xrLabel3.Dpi = 100F;
            xrLabel3.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel3.LocationFloat = new PointFloat(147.5F, 14.58335F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel3.SizeF = new SizeF(679.5F, 23F);
            xrLabel3.StylePriority.UseBorderDashStyle = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "xrLabel3";
            xrLabel3.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // DetailReport2
            // 
            DetailReport2.Bands.AddRange(new Band[] { Detail2, GroupHeader1 });
            DetailReport2.DataMember = "Perfis.Perfil.Restricoes.Direitos";
            DetailReport2.Dpi = 100F;
            DetailReport2.Level = 0;
            DetailReport2.Name = "DetailReport2";
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new XRControl[] { xrLabel4 });
            Detail2.Dpi = 100F;
            Detail2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Detail2.HeightF = 23F;
            Detail2.Name = "Detail2";
            Detail2.StylePriority.UseFont = false;
            Detail2.StylePriority.UseTextAlignment = false;
            Detail2.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel4
            // 
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Perfis.Perfil.Restricoes.Direitos.Descricao") });
            xrLabel4.Dpi = 100F;
            xrLabel4.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel4.LocationFloat = new PointFloat(123.9583F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel4.SizeF = new SizeF(703.0417F, 23F);
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.Text = "xrLabel4";
            // 
            // xrLabel1
            // 
            xrLabel1.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel1.Borders = BorderSide.Bottom;
            xrLabel1.Dpi = 100F;
            xrLabel1.Font = new Font("Segoe UI Semibold", 10F);
            xrLabel1.LocationFloat = new PointFloat(123.9583F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.SizeF = new SizeF(703.0417F, 23F);
            xrLabel1.StylePriority.UseBorderDashStyle = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Acessos disponíveis";
            xrLabel1.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel1 });
            GroupHeader1.Dpi = 100F;
            GroupHeader1.HeightF = 23F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // PerfilUsuario
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetailReport1 });
            CalculatedFields.AddRange(new CalculatedField[] { nascimento });
            DataSource = bindingSource1;
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 1169;
            PageWidth = 827;
            PaperKind = PaperKind.A4;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
