/*
 * Lists external requisitions in a search panel and, on Enter, turns the selected one into a
 * fiscal receipt. EnterMethod checks the selected row, shows a dialog when the requisition is
 * refused or already has a receipt, and checks whether the fiscal document panel can open. If all
 * checks pass, it hands the requisition's movement data to that panel through the shared Seletor.
 * The panel is reached with Ctrl+J, and its tooltip repeats the title.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelModuloRequisicoesExternas
        : PainelBuscaBase<PainelModuloRequisicoesExternas, RequisicaoExternaLocal, InformacaoBuscaRequisicaoExterna>,
            IAtalhos,
            IPainelBusca,
            IPainelBuscaService<RequisicaoExternaLocal>,
            IPainelLista<RequisicaoExternaLocal>,
            IItemMenuRibbon,
            ITitulo
    {
        public PainelModuloRequisicoesExternas()
        {
        }

        public PainelModuloRequisicoesExternas(IWService service, Seletor<IPainel> seletor)
            : base(seletor)
        {
            Service = service;

            // Only this constructor sets Service and the list header; the parameterless one leaves
            // both unset.
            Lista.SetarCabecalho(Cabecalho<CabecalhoRequisicaoExterna>.Criar());
        }

        public IWService Service { get; protected set; }

        public override string Titulo
        {
            get { return "MRE-Requisições Externas"; }
        }

        public override void EnterMethod()
        {
            // When no row is selected or the movement is the null-object type, the method returns
            // before Seletor.Voltar, so the panel stays open.
            if (!Lista.PossuiItemSelecionado ||
            HelperObject.Is<MovimentacaoDtoNull>(Lista.ItemSelecionado.RequisicaoExterna.MovimentacaoDto))
            {
                return;
            }

            var requisicaoExterna = Lista.ItemSelecionado;

            // The status is matched by exact, case-sensitive string comparison against "Denegada".
            if (requisicaoExterna.Status.Equals("Denegada"))
            {
                DialogoFactory.MostrarDialogoConfirma(
                    string.Format("Não é possível emitir o cupom fiscal para requisição externa denegada!"),
                    alignment: HorizontalAlignment.Center);
            }
            else if (requisicaoExterna.EmitiuCupomFiscal)
            {
                DialogoFactory.MostrarDialogoConfirma(
                    string.Format(
                        "Já foi emitido cupom fiscal {0} para a requisição externa {1}!",
                        requisicaoExterna.Ccf,
                        requisicaoExterna.Numero),
                    alignment: HorizontalAlignment.Center);
            }
            else if (!Seletor.Get<PainelDocumentoFiscal>().PodeAbrir())
            {
                DialogoFactory.MostrarDialogoConfirma(
                    string.Format("{0}", Seletor.Get<PainelDocumentoFiscal>().Estado.MensagemOperador),
                    alignment: HorizontalAlignment.Center);
            }
            else
            {
                Seletor.Get<PainelDocumentoFiscal>().EmitirDocumentoFiscal(requisicaoExterna.RequisicaoExterna.MovimentacaoDto);
            }

            // This runs after every branch, including the refusal dialogs, so the operator always
            // returns to the previous panel once a valid row was chosen.
            Seletor.Voltar();
        }

        public IReadOnlyCollection<string> Atalhos
        {
            // A new list is built on each read, so callers can't alter a shared instance.
            get { return new List<string> { "[ Enter ] Importar DAV para Cupom Fiscal" }; }
        }

        public KeyGestureCustom Key
        {
            get { return new KeyGestureCustom(System.Windows.Input.Key.J, ModifierKeys.Control); }
        }

        public string ToolTip
        {
            get { return Titulo; }
        }
    }
}
