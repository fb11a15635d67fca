#region

using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Itens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Report;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Properties;
using Otus.Modulo.PontoDeVendas.Reports;

#endregion

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaCupomFiscal :
        PainelBuscaBase<PainelBuscaCupomFiscal, DocumentoFiscalEletronicoLocal, InformacaoBuscaCupomFiscal>, IPainelBusca
    {
        #region Construtores

        /// <summary>
        /// Sets neither EcfService nor CtrlICommand, so MenuRibbon, which reads
        /// CtrlICommand.KeyGesture, and the ticket command depend on the two-argument constructor.
        /// </summary>
        public PainelBuscaCupomFiscal()
        {
        }

        public PainelBuscaCupomFiscal(IEcfService ecfService, Seletor<IPainel> seletor)
            : base(seletor)
        {
            EcfService = ecfService;
            CtrlICommand = new CustomDelegateCommand(
                new KeyGestureControl(System.Windows.Input.Key.I),
                ImprimirTicketTroca,
                PodeImprimirTicketTroca);

            // The list columns come from the CabecalhoDocumentoFiscalEletronico header definition,
            // which the electronic coupon panel also uses.
            Lista.SetarCabecalho(Cabecalho<CabecalhoDocumentoFiscalEletronico>.Criar());
        }

        #endregion

        #region Overrides

        protected override void ListaOnAlterouItemSelecionadoEvent(object sender, DocumentoFiscalEletronicoLocal item)
        {
            base.ListaOnAlterouItemSelecionadoEvent(sender, item);
            // RecuperarFoco runs after the base handler has processed the newly selected item.
            RecuperarFoco();
        }

        #endregion

        #region Métodos Privados

        private bool PodeImprimirTicketTroca()
        {
            // Short-circuit evaluation means ItemSelecionado is read only when
            // PossuiItemSelecionado is true, so an empty selection disables the command instead of
            // throwing.
            return Lista.PossuiItemSelecionado && Lista.ItemSelecionado.Movimentacao.Situacao.Codigo == 2;
        }

        private void ImprimirTicketTroca()
        {
            try
            {
                var movimentacao = Lista.ItemSelecionado.Movimentacao;

                // The ticket is sent as a list of text lines; any exception from building or
                // printing is shown by HelperException instead of propagating.
                EcfService.ImprimirRelatorioGerencialTicketTroca(GerarImpressoTicketTroca(movimentacao));
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                // Being in finally, Limpar clears the panel after both a successful print and a
                // failure.
                Limpar();
            }
        }

        private IEnumerable<string> GerarImpressoTicketTroca(MovimentacaoDto movimentacao)
        {
            var impresso = new List<string>();

            impresso.Add("                                       ");
            impresso.Add(DadosSistema.EmpresaLogada.Nome);
            impresso.Add($"CNPJ: {DadosSistema.EmpresaLogada.CpfCnpjFormatado}");
            impresso.Add($"IE: {DadosSistema.EmpresaLogada.Ie }");
            impresso.Add($"Telefone: {DadosSistema.EmpresaLogada.Telefone }");
            impresso.Add($"End.: {DadosSistema.EmpresaLogada.EnderecoToText }");
            impresso.Add("                                       ");
            impresso.Add("-----------TICKET DE TROCA ------------");
            impresso.Add("                                       ");
            impresso.Add(
                "Para efetuar trocas de mercadorias é necessário apresentar este ticket ou o documento original de venda.");
            impresso.Add("                                       ");
            impresso.Add("Dados da venda:                        ");
            impresso.Add($"{movimentacao.Tipo.RetornarDescricao()}");
            impresso.Add($"Nº: {movimentacao.Numero}");
            // Only the date is printed, as day/month/four-digit year; the time of issue is
            // dropped.
            impresso.Add($"Emissão: {movimentacao.DataHoraEmissao:dd/MM/yyyy}");

            // Items whose VendedorResponsavel is a PessoaDtoNull are skipped and the rest are
            // grouped by seller name. GroupBy keeps the order in which names first appear, so
            // items sold by A, B, A give groups A and B, and only A is printed below.
            var agruparVendedores =
                movimentacao.Itens.Where(x => x.VendedorResponsavel.IsNot<PessoaDtoNull>())
                    .GroupBy(x => x.VendedorResponsavel.Nome)
                    .ToListEmptyWhenNull();

            // When no item carries a real seller, the group list is empty and the Vendedor line is
            // omitted.
            if (agruparVendedores.Count > 0)
                impresso.Add(
                    $"Vendedor: {agruparVendedores.FirstOrDefault()?.Key}");

            // The footer message comes from the output configuration and is added only when it is
            // non-empty.
            if (!string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeTicketTroca.Valor))
                impresso.Add(
                    $"{DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeTicketTroca.Valor}");
            impresso.Add("                                       ");

            return impresso;
        }

        #endregion

        #region InterfaceImplements

        public IEcfService EcfService { get; protected set; }

        public override string Titulo => "Abrir Cupom fiscal";
        public override void EnterMethod()
        {
        }

        public CustomDelegateCommand CtrlICommand { get; set; }

        #endregion

        #region Implements IItemMenuRibbon

        public KeyGestureCustom Key => new KeyGestureCustom(System.Windows.Input.Key.F9);
        public string ToolTip => Titulo;

        public IEnumerable<ItemMenuAtalho> MenuRibbon => new List<ItemMenuAtalho>
        {
            new ItemMenuAtalho(CtrlICommand.KeyGesture.Descricao, "Imprimir ticket de troca", CtrlICommand,
                "Imprimir ticket de troca com dados do cupom fiscal original")
        };

        #endregion

        #region Implements IAtalhos

        /// <summary>
        /// No extra shortcut descriptions are listed for this panel.
        /// </summary>
        public IReadOnlyCollection<string> Atalhos => new List<string>
        {
        };

        #endregion

        #region Load

        public override void Load()
        {
            base.Load();
            // When enabled in the system data, the list is filled at load with the last
            // QuantidadeRegistrosCarregarBuscaMovimentacoes records.
            if (DadosSistema.CarregarQuantidadeRegistrosBuscaMovimentacao)
                Informacao.PesquisarUltimosRegistros(DadosSistema.QuantidadeRegistrosCarregarBuscaMovimentacoes);
        }

        #endregion
    }
}
