using DevExpress.XtraPrinting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Relatorios.Reports.Grupo {
    partial class VendasPorDiaSemanaSubgrupo {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary3 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary4 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary5 = new DevExpress.XtraReports.UI.XRSummary();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.lblDiaSemana = new DevExpress.XtraReports.UI.XRLabel();
            this.lblQuantidade = new DevExpress.XtraReports.UI.XRLabel();
            this.lblQuantidadeVendas = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.lblPercentualTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.lblOcorrenciasDia = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTotalMedioPorDia = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.lblGrupoSubgrupo = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCabecalhoDiaSemana = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCabecalhoQuantidade = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCabecalhoQuantidadeVendas = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCabecalhoTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCabecalhoPercentualTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCabecalhoOcorrenciasDia = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCabecalhoTotalMedioPorDia = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.lblMelhorDia = new DevExpress.XtraReports.UI.XRLabel();
            this.lblSomaQuantidade = new DevExpress.XtraReports.UI.XRLabel();
            this.lblSomaQuantidadeVendas = new DevExpress.XtraReports.UI.XRLabel();
            this.lblSomaTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.lblSomaPercentualTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.lblSomaOcorrenciasDia = new DevExpress.XtraReports.UI.XRLabel();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblDiaSemana,
            this.lblQuantidade,
            this.lblQuantidadeVendas,
            this.lblTotal,
            this.lblPercentualTotal,
            this.lblOcorrenciasDia,
            this.lblTotalMedioPorDia});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Detail.HeightF = 55;
            this.Detail.KeepTogether = true;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblDiaSemana
            // 
            this.lblDiaSemana.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.lblDiaSemana.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblDiaSemana.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DiaSemana")});
            this.lblDiaSemana.Dpi = 254F;
            this.lblDiaSemana.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F);
            this.lblDiaSemana.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblDiaSemana.Name = "lblDiaSemana";
            this.lblDiaSemana.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 5, 0, 0, 254F);
            this.lblDiaSemana.SizeF = new System.Drawing.SizeF(594.1666F, 55F);
            this.lblDiaSemana.StylePriority.UseBorderDashStyle = false;
            this.lblDiaSemana.StylePriority.UseBorders = false;
            this.lblDiaSemana.StylePriority.UseFont = false;
            this.lblDiaSemana.StylePriority.UsePadding = false;
            // 
            // lblQuantidade
            // 
            this.lblQuantidade.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.lblQuantidade.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblQuantidade.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Quantidade", "{0:n2}")});
            this.lblQuantidade.Dpi = 254F;
            this.lblQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(594.1666F, 0F);
            this.lblQuantidade.Name = "lblQuantidade";
            this.lblQuantidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblQuantidade.SizeF = new System.Drawing.SizeF(405.8334F, 55F);
            this.lblQuantidade.StylePriority.UseBorderDashStyle = false;
            this.lblQuantidade.StylePriority.UseBorders = false;
            this.lblQuantidade.StylePriority.UseTextAlignment = false;
            this.lblQuantidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblQuantidadeVendas
            // 
            this.lblQuantidadeVendas.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.lblQuantidadeVendas.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblQuantidadeVendas.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuantidadeVendas", "{0:n0}")});
            this.lblQuantidadeVendas.Dpi = 254F;
            this.lblQuantidadeVendas.LocationFloat = new DevExpress.Utils.PointFloat(1000F, 0F);
            this.lblQuantidadeVendas.Name = "lblQuantidadeVendas";
            this.lblQuantidadeVendas.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblQuantidadeVendas.SizeF = new System.Drawing.SizeF(280F, 55F);
            this.lblQuantidadeVendas.StylePriority.UseBorderDashStyle = false;
            this.lblQuantidadeVendas.StylePriority.UseBorders = false;
            this.lblQuantidadeVendas.StylePriority.UseTextAlignment = false;
            this.lblQuantidadeVendas.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblTotal
            // 
            this.lblTotal.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.lblTotal.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Total", "{0:n2}")});
            this.lblTotal.Dpi = 254F;
            this.lblTotal.LocationFloat = new DevExpress.Utils.PointFloat(1280F, 0F);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTotal.SizeF = new System.Drawing.SizeF(380F, 55F);
            this.lblTotal.StylePriority.UseBorderDashStyle = false;
            this.lblTotal.StylePriority.UseBorders = false;
            this.lblTotal.StylePriority.UseTextAlignment = false;
            this.lblTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblPercentualTotal
            // 
            this.lblPercentualTotal.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.lblPercentualTotal.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblPercentualTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PercentualTotal", "{0:n2}")});
            this.lblPercentualTotal.Dpi = 254F;
            this.lblPercentualTotal.LocationFloat = new DevExpress.Utils.PointFloat(1660F, 0F);
            this.lblPercentualTotal.Name = "lblPercentualTotal";
            this.lblPercentualTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblPercentualTotal.SizeF = new System.Drawing.SizeF(290F, 55F);
            this.lblPercentualTotal.StylePriority.UseBorderDashStyle = false;
            this.lblPercentualTotal.StylePriority.UseBorders = false;
            this.lblPercentualTotal.StylePriority.UseTextAlignment = false;
            this.lblPercentualTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblOcorrenciasDia
            // 
            this.lblOcorrenciasDia.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.lblOcorrenciasDia.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblOcorrenciasDia.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "OcorrenciasDia", "{0:n0}")});
            this.lblOcorrenciasDia.Dpi = 254F;
            this.lblOcorrenciasDia.LocationFloat = new DevExpress.Utils.PointFloat(1950F, 0F);
            this.lblOcorrenciasDia.Name = "lblOcorrenciasDia";
            this.lblOcorrenciasDia.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblOcorrenciasDia.SizeF = new System.Drawing.SizeF(330F, 55F);
            this.lblOcorrenciasDia.StylePriority.UseBorderDashStyle = false;
            this.lblOcorrenciasDia.StylePriority.UseBorders = false;
            this.lblOcorrenciasDia.StylePriority.UseTextAlignment = false;
            this.lblOcorrenciasDia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblTotalMedioPorDia
            // 
            this.lblTotalMedioPorDia.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.lblTotalMedioPorDia.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblTotalMedioPorDia.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "TotalMedioPorDia", "{0:n2}")});
            this.lblTotalMedioPorDia.Dpi = 254F;
            this.lblTotalMedioPorDia.LocationFloat = new DevExpress.Utils.PointFloat(2280F, 0F);
            this.lblTotalMedioPorDia.Name = "lblTotalMedioPorDia";
            this.lblTotalMedioPorDia.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTotalMedioPorDia.SizeF = new System.Drawing.SizeF(490F, 55F);
            this.lblTotalMedioPorDia.StylePriority.UseBorderDashStyle = false;
            this.lblTotalMedioPorDia.StylePriority.UseBorders = false;
            this.lblTotalMedioPorDia.StylePriority.UseTextAlignment = false;
            this.lblTotalMedioPorDia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 39.6875F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblGrupoSubgrupo,
            this.lblCabecalhoDiaSemana,
            this.lblCabecalhoQuantidade,
            this.lblCabecalhoQuantidadeVendas,
            this.lblCabecalhoTotal,
            this.lblCabecalhoPercentualTotal,
            this.lblCabecalhoOcorrenciasDia,
            this.lblCabecalhoTotalMedioPorDia,
            this.lblMelhorDia});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.GroupHeader1.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("Grupo", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("Subgrupo", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.GroupHeader1.HeightF = 182.4233F;
            this.GroupHeader1.KeepTogether = true;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            this.GroupHeader1.StylePriority.UseFont = false;
            // 
            // lblGrupoSubgrupo
            // 
            this.lblGrupoSubgrupo.BackColor = System.Drawing.Color.Gainsboro;
            this.lblGrupoSubgrupo.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right)));
            this.lblGrupoSubgrupo.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "GrupoSubgrupo")});
            this.lblGrupoSubgrupo.Dpi = 254F;
            this.lblGrupoSubgrupo.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblGrupoSubgrupo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblGrupoSubgrupo.Name = "lblGrupoSubgrupo";
            this.lblGrupoSubgrupo.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 5, 0, 0, 254F);
            this.lblGrupoSubgrupo.SizeF = new System.Drawing.SizeF(2770F, 58.42F);
            this.lblGrupoSubgrupo.StylePriority.UseBackColor = false;
            this.lblGrupoSubgrupo.StylePriority.UseBorders = false;
            this.lblGrupoSubgrupo.StylePriority.UseFont = false;
            this.lblGrupoSubgrupo.StylePriority.UsePadding = false;
            // 
            // lblCabecalhoDiaSemana
            // 
            this.lblCabecalhoDiaSemana.BackColor = System.Drawing.Color.Gainsboro;
            this.lblCabecalhoDiaSemana.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblCabecalhoDiaSemana.Dpi = 254F;
            this.lblCabecalhoDiaSemana.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.lblCabecalhoDiaSemana.LocationFloat = new DevExpress.Utils.PointFloat(0F, 124.0033F);
            this.lblCabecalhoDiaSemana.Name = "lblCabecalhoDiaSemana";
            this.lblCabecalhoDiaSemana.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 5, 0, 0, 254F);
            this.lblCabecalhoDiaSemana.SizeF = new System.Drawing.SizeF(594.1666F, 58.42001F);
            this.lblCabecalhoDiaSemana.StylePriority.UseBackColor = false;
            this.lblCabecalhoDiaSemana.StylePriority.UseBorders = false;
            this.lblCabecalhoDiaSemana.StylePriority.UseFont = false;
            this.lblCabecalhoDiaSemana.StylePriority.UsePadding = false;
            this.lblCabecalhoDiaSemana.Text = "Dia da semana";
            // 
            // lblCabecalhoQuantidade
            // 
            this.lblCabecalhoQuantidade.BackColor = System.Drawing.Color.Gainsboro;
            this.lblCabecalhoQuantidade.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.lblCabecalhoQuantidade.Dpi = 254F;
            this.lblCabecalhoQuantidade.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.lblCabecalhoQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(594.1666F, 124.0033F);
            this.lblCabecalhoQuantidade.Name = "lblCabecalhoQuantidade";
            this.lblCabecalhoQuantidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblCabecalhoQuantidade.SizeF = new System.Drawing.SizeF(405.8334F, 58.42001F);
            this.lblCabecalhoQuantidade.StylePriority.UseBackColor = false;
            this.lblCabecalhoQuantidade.StylePriority.UseBorders = false;
            this.lblCabecalhoQuantidade.StylePriority.UseFont = false;
            this.lblCabecalhoQuantidade.StylePriority.UseTextAlignment = false;
            this.lblCabecalhoQuantidade.Text = "Quantidade itens";
            this.lblCabecalhoQuantidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblCabecalhoQuantidadeVendas
            // 
            this.lblCabecalhoQuantidadeVendas.BackColor = System.Drawing.Color.Gainsboro;
            this.lblCabecalhoQuantidadeVendas.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblCabecalhoQuantidadeVendas.Dpi = 254F;
            this.lblCabecalhoQuantidadeVendas.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.lblCabecalhoQuantidadeVendas.LocationFloat = new DevExpress.Utils.PointFloat(1000F, 124.0033F);
            this.lblCabecalhoQuantidadeVendas.Name = "lblCabecalhoQuantidadeVendas";
            this.lblCabecalhoQuantidadeVendas.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblCabecalhoQuantidadeVendas.SizeF = new System.Drawing.SizeF(280F, 58.42F);
            this.lblCabecalhoQuantidadeVendas.StylePriority.UseBackColor = false;
            this.lblCabecalhoQuantidadeVendas.StylePriority.UseBorders = false;
            this.lblCabecalhoQuantidadeVendas.StylePriority.UseFont = false;
            this.lblCabecalhoQuantidadeVendas.StylePriority.UseTextAlignment = false;
            this.lblCabecalhoQuantidadeVendas.Text = "Vendas";
            this.lblCabecalhoQuantidadeVendas.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblCabecalhoTotal
            // 
            this.lblCabecalhoTotal.BackColor = System.Drawing.Color.Gainsboro;
            this.lblCabecalhoTotal.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblCabecalhoTotal.Dpi = 254F;
            this.lblCabecalhoTotal.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.lblCabecalhoTotal.LocationFloat = new DevExpress.Utils.PointFloat(1280F, 124.0033F);
            this.lblCabecalhoTotal.Name = "lblCabecalhoTotal";
            this.lblCabecalhoTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblCabecalhoTotal.SizeF = new System.Drawing.SizeF(380F, 58.42F);
            this.lblCabecalhoTotal.StylePriority.UseBackColor = false;
            this.lblCabecalhoTotal.StylePriority.UseBorders = false;
            this.lblCabecalhoTotal.StylePriority.UseFont = false;
            this.lblCabecalhoTotal.StylePriority.UseTextAlignment = false;
            this.lblCabecalhoTotal.Text = "Total";
            this.lblCabecalhoTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblCabecalhoPercentualTotal
            // 
            this.lblCabecalhoPercentualTotal.BackColor = System.Drawing.Color.Gainsboro;
            this.lblCabecalhoPercentualTotal.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblCabecalhoPercentualTotal.Dpi = 254F;
            this.lblCabecalhoPercentualTotal.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.lblCabecalhoPercentualTotal.LocationFloat = new DevExpress.Utils.PointFloat(1660F, 124.0033F);
            this.lblCabecalhoPercentualTotal.Name = "lblCabecalhoPercentualTotal";
            this.lblCabecalhoPercentualTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblCabecalhoPercentualTotal.SizeF = new System.Drawing.SizeF(290F, 58.42F);
            this.lblCabecalhoPercentualTotal.StylePriority.UseBackColor = false;
            this.lblCabecalhoPercentualTotal.StylePriority.UseBorders = false;
            this.lblCabecalhoPercentualTotal.StylePriority.UseFont = false;
            this.lblCabecalhoPercentualTotal.StylePriority.UseTextAlignment = false;
            this.lblCabecalhoPercentualTotal.Text = "% Subgrupo";
            this.lblCabecalhoPercentualTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblCabecalhoOcorrenciasDia
            // 
            this.lblCabecalhoOcorrenciasDia.BackColor = System.Drawing.Color.Gainsboro;
            this.lblCabecalhoOcorrenciasDia.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblCabecalhoOcorrenciasDia.Dpi = 254F;
            this.lblCabecalhoOcorrenciasDia.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.lblCabecalhoOcorrenciasDia.LocationFloat = new DevExpress.Utils.PointFloat(1950F, 124.0033F);
            this.lblCabecalhoOcorrenciasDia.Name = "lblCabecalhoOcorrenciasDia";
            this.lblCabecalhoOcorrenciasDia.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblCabecalhoOcorrenciasDia.SizeF = new System.Drawing.SizeF(330F, 58.42F);
            this.lblCabecalhoOcorrenciasDia.StylePriority.UseBackColor = false;
            this.lblCabecalhoOcorrenciasDia.StylePriority.UseBorders = false;
            this.lblCabecalhoOcorrenciasDia.StylePriority.UseFont = false;
            this.lblCabecalhoOcorrenciasDia.StylePriority.UseTextAlignment = false;
            this.lblCabecalhoOcorrenciasDia.Text = "Ocorrências";
            this.lblCabecalhoOcorrenciasDia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblCabecalhoTotalMedioPorDia
            // 
            this.lblCabecalhoTotalMedioPorDia.BackColor = System.Drawing.Color.Gainsboro;
            this.lblCabecalhoTotalMedioPorDia.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblCabecalhoTotalMedioPorDia.Dpi = 254F;
            this.lblCabecalhoTotalMedioPorDia.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.lblCabecalhoTotalMedioPorDia.LocationFloat = new DevExpress.Utils.PointFloat(2280F, 124.0033F);
            this.lblCabecalhoTotalMedioPorDia.Name = "lblCabecalhoTotalMedioPorDia";
            this.lblCabecalhoTotalMedioPorDia.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblCabecalhoTotalMedioPorDia.SizeF = new System.Drawing.SizeF(490F, 58.42F);
            this.lblCabecalhoTotalMedioPorDia.StylePriority.UseBackColor = false;
            this.lblCabecalhoTotalMedioPorDia.StylePriority.UseBorders = false;
            this.lblCabecalhoTotalMedioPorDia.StylePriority.UseFont = false;
            this.lblCabecalhoTotalMedioPorDia.StylePriority.UseTextAlignment = false;
            this.lblCabecalhoTotalMedioPorDia.Text = "Média por dia";
            this.lblCabecalhoTotalMedioPorDia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblSomaQuantidade,
            this.lblSomaQuantidadeVendas,
            this.lblSomaTotal,
            this.lblSomaPercentualTotal,
            this.lblSomaOcorrenciasDia});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.GroupFooter1.HeightF = 104.8126F;
            this.GroupFooter1.KeepTogether = true;
            this.GroupFooter1.Name = "GroupFooter1";
            this.GroupFooter1.StylePriority.UseFont = false;
            // 
            // lblMelhorDia
            // 
            this.lblMelhorDia.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right)));
            this.lblMelhorDia.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "MelhorDia", "MELHOR DIA: {0}")});
            this.lblMelhorDia.Dpi = 254F;
            this.lblMelhorDia.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblMelhorDia.LocationFloat = new DevExpress.Utils.PointFloat(0F, 58.42001F);
            this.lblMelhorDia.Name = "lblMelhorDia";
            this.lblMelhorDia.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 5, 0, 0, 254F);
            this.lblMelhorDia.SizeF = new System.Drawing.SizeF(2770F, 65.58333F);
            this.lblMelhorDia.StylePriority.UseBorders = false;
            this.lblMelhorDia.StylePriority.UseFont = false;
            this.lblMelhorDia.StylePriority.UsePadding = false;
            // 
            // lblSomaQuantidade
            // 
            this.lblSomaQuantidade.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.lblSomaQuantidade.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Quantidade")});
            this.lblSomaQuantidade.Dpi = 254F;
            this.lblSomaQuantidade.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.lblSomaQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(594.1666F, 0F);
            this.lblSomaQuantidade.Name = "lblSomaQuantidade";
            this.lblSomaQuantidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblSomaQuantidade.SizeF = new System.Drawing.SizeF(405.8334F, 65.58333F);
            this.lblSomaQuantidade.StylePriority.UseBorders = false;
            this.lblSomaQuantidade.StylePriority.UseFont = false;
            this.lblSomaQuantidade.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.lblSomaQuantidade.Summary = xrSummary1;
            this.lblSomaQuantidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblSomaQuantidadeVendas
            // 
            this.lblSomaQuantidadeVendas.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblSomaQuantidadeVendas.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuantidadeVendas")});
            this.lblSomaQuantidadeVendas.Dpi = 254F;
            this.lblSomaQuantidadeVendas.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.lblSomaQuantidadeVendas.LocationFloat = new DevExpress.Utils.PointFloat(1000F, 0F);
            this.lblSomaQuantidadeVendas.Name = "lblSomaQuantidadeVendas";
            this.lblSomaQuantidadeVendas.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblSomaQuantidadeVendas.SizeF = new System.Drawing.SizeF(280F, 65.58333F);
            this.lblSomaQuantidadeVendas.StylePriority.UseBorders = false;
            this.lblSomaQuantidadeVendas.StylePriority.UseFont = false;
            this.lblSomaQuantidadeVendas.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n0}";
            xrSummary2.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.lblSomaQuantidadeVendas.Summary = xrSummary2;
            this.lblSomaQuantidadeVendas.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblSomaTotal
            // 
            this.lblSomaTotal.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblSomaTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Total")});
            this.lblSomaTotal.Dpi = 254F;
            this.lblSomaTotal.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.lblSomaTotal.LocationFloat = new DevExpress.Utils.PointFloat(1280F, 0F);
            this.lblSomaTotal.Name = "lblSomaTotal";
            this.lblSomaTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblSomaTotal.SizeF = new System.Drawing.SizeF(380F, 65.58333F);
            this.lblSomaTotal.StylePriority.UseBorders = false;
            this.lblSomaTotal.StylePriority.UseFont = false;
            this.lblSomaTotal.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.lblSomaTotal.Summary = xrSummary3;
            this.lblSomaTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblSomaPercentualTotal
            // 
            this.lblSomaPercentualTotal.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblSomaPercentualTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PercentualTotal")});
            this.lblSomaPercentualTotal.Dpi = 254F;
            this.lblSomaPercentualTotal.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.lblSomaPercentualTotal.LocationFloat = new DevExpress.Utils.PointFloat(1660F, 0F);
            this.lblSomaPercentualTotal.Name = "lblSomaPercentualTotal";
            this.lblSomaPercentualTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblSomaPercentualTotal.SizeF = new System.Drawing.SizeF(290F, 65.58333F);
            this.lblSomaPercentualTotal.StylePriority.UseBorders = false;
            this.lblSomaPercentualTotal.StylePriority.UseFont = false;
            this.lblSomaPercentualTotal.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:n2}";
            xrSummary4.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.lblSomaPercentualTotal.Summary = xrSummary4;
            this.lblSomaPercentualTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblSomaOcorrenciasDia
            // 
            this.lblSomaOcorrenciasDia.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.lblSomaOcorrenciasDia.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "OcorrenciasDia")});
            this.lblSomaOcorrenciasDia.Dpi = 254F;
            this.lblSomaOcorrenciasDia.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.lblSomaOcorrenciasDia.LocationFloat = new DevExpress.Utils.PointFloat(1950F, 0F);
            this.lblSomaOcorrenciasDia.Name = "lblSomaOcorrenciasDia";
            this.lblSomaOcorrenciasDia.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblSomaOcorrenciasDia.SizeF = new System.Drawing.SizeF(330F, 65.58333F);
            this.lblSomaOcorrenciasDia.StylePriority.UseBorders = false;
            this.lblSomaOcorrenciasDia.StylePriority.UseFont = false;
            this.lblSomaOcorrenciasDia.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:n0}";
            xrSummary5.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.lblSomaOcorrenciasDia.Summary = xrSummary5;
            this.lblSomaOcorrenciasDia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.VendasPorDiaSemanaSubgrupoDto);
            // 
            // VendasPorDiaSemanaSubgrupo
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1,
            this.GroupFooter1});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 40);
            this.PageHeight = 2159;
            this.PageWidth = 2770;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraReports.UI.XRLabel lblDiaSemana;
        private DevExpress.XtraReports.UI.XRLabel lblQuantidade;
        private DevExpress.XtraReports.UI.XRLabel lblQuantidadeVendas;
        private DevExpress.XtraReports.UI.XRLabel lblTotal;
        private DevExpress.XtraReports.UI.XRLabel lblPercentualTotal;
        private DevExpress.XtraReports.UI.XRLabel lblOcorrenciasDia;
        private DevExpress.XtraReports.UI.XRLabel lblTotalMedioPorDia;
        private DevExpress.XtraReports.UI.XRLabel lblGrupoSubgrupo;
        private DevExpress.XtraReports.UI.XRLabel lblCabecalhoDiaSemana;
        private DevExpress.XtraReports.UI.XRLabel lblCabecalhoQuantidade;
        private DevExpress.XtraReports.UI.XRLabel lblCabecalhoQuantidadeVendas;
        private DevExpress.XtraReports.UI.XRLabel lblCabecalhoTotal;
        private DevExpress.XtraReports.UI.XRLabel lblCabecalhoPercentualTotal;
        private DevExpress.XtraReports.UI.XRLabel lblCabecalhoOcorrenciasDia;
        private DevExpress.XtraReports.UI.XRLabel lblCabecalhoTotalMedioPorDia;
        private DevExpress.XtraReports.UI.XRLabel lblMelhorDia;
        private DevExpress.XtraReports.UI.XRLabel lblSomaQuantidade;
        private DevExpress.XtraReports.UI.XRLabel lblSomaQuantidadeVendas;
        private DevExpress.XtraReports.UI.XRLabel lblSomaTotal;
        private DevExpress.XtraReports.UI.XRLabel lblSomaPercentualTotal;
        private DevExpress.XtraReports.UI.XRLabel lblSomaOcorrenciasDia;
    }

    public partial class VendasPorDiaSemanaSubgrupo : XtraReport, IRelatorioParametros {
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly SelecaoViewModel<SubGrupoDto> _subGrupo;
        private readonly BoleanoViewModel _consolidado;
        private readonly ComboBoxViewModel _ordenacoesComboBox;

        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public VendasPorDiaSemanaSubgrupo() {
            InitializeComponent();

            _consolidado = new BoleanoViewModel(new BoleanoDto { Titulo = "Consolidado", Valor = false }, "");
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz) {
                Parametros.Add(_consolidado);
            }

            _subGrupo = new SelecaoViewModel<SubGrupoDto>(new SelecaoDto { Titulo = "Subgrupo" }, "ProdutoServicoSubGrupoListaView", true);
            Parametros.Add(_subGrupo);

            _dataInicial = new DataHoraViewModel(new TipoDto { Titulo = "Data inicial" }) { DataHora = DateTime.Now.Date.AddDays(-30) };
            Parametros.Add(_dataInicial);

            _dataFinal = new DataHoraViewModel(new TipoDto { Titulo = "Data final" }) { DataHora = DateTime.Now.ToFinalDia() };
            Parametros.Add(_dataFinal);

            var dsOrdem = new List<CodigoDescricaoDto> { new CodigoDescricaoDto { Codigo = 1, Descricao = "Dia da semana (segunda a domingo)" }, new CodigoDescricaoDto { Codigo = 2, Descricao = "Total vendido (decrescente)" }, new CodigoDescricaoDto { Codigo = 3, Descricao = "Total vendido (crescente)" }, new CodigoDescricaoDto { Codigo = 4, Descricao = "Quantidade (decrescente)" } };
            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = dsOrdem }, "");
            Parametros.Add(_ordenacoesComboBox);
        }

        public string TituloRelatorio => "Vendas por dia da semana e subgrupo";

        public string SubTituloRelatorio => $"Subgrupo: {(_subGrupo.DescricaoReferencia.IsNullOrEmpty() ? "Todos" : _subGrupo.DescricaoReferencia)}. De {_dataInicial.DataHora:dd/MM/yyyy HH:mm} até {_dataFinal.DataHora:dd/MM/yyyy HH:mm}";

        public bool Retrato => false;

        public string DescricaoDetalhada => "Total vendido em cada dia da semana por subgrupo, com média por ocorrência do dia no período e destaque do dia de maior venda.";

        private bool _favorito;
        public bool Favorito {
            get => _favorito;
            set {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio() {
            var ds = await DadosSistema.GetService().Canal((IGrupoRelatorioModuleService service) => service.ObterVendasPorDiaSemanaSubgrupo(_dataInicial.DataHora, _dataFinal.DataHora, _subGrupo.Referencia, _consolidado.Valor));

            switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo) {
                //dia semana
                case 1: {
                    ds = ds.OrderBy(x => x.DiaSemanaOrdem);
                    break;
                }
                //total decrescente
                case 2: {
                    ds = ds.OrderByDescending(x => x.Total);
                    break;
                }
                //total crescente
                case 3: {
                    ds = ds.OrderBy(x => x.Total);
                    break;
                }
                //quantidade decrescente
                case 4: {
                    ds = ds.OrderByDescending(x => x.Quantidade);
                    break;
                }
            }
            DataSource = ds;

            return this;
        }
    }
}
