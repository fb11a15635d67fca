/*
 * Lists iFood orders and, on Enter, imports the selected order into a fiscal document, but only
 * when the fiscal emitter is loaded and ready. Otherwise the operator message from the fiscal
 * document panel's state is shown in a dialog. A ribbon entry opens the panel with Control+Y.
 */
using System.Collections.Generic;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Microsoft.Practices.Unity;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Windows.Input;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
	public class PainelBuscalPedidoIfood 
		: PainelBuscaBase<PainelBuscalPedidoIfood, PedidoIfoodLocal, InformacaoBuscaPedidoIfood>,
		IAtalhos, 
		IItemMenuRibbon
	{
		public PainelBuscalPedidoIfood()
		{
		}

	    public PainelBuscalPedidoIfood(IWService service, Seletor<IPainel> seletor) : base(seletor)
	    {
	        Service = service;
	        Lista.SetarCabecalho(Cabecalho<CabecalhoPedidoIfood>.Criar());
        }

	    public IWService Service { get; protected set; }

        public override string Titulo => "Pedidos iFood";

        public override void EnterMethod()
	    {
	        // Rows holding a PedidoIfoodDtoNull placeholder are ignored just like having no
	        // selection.
	        if (!Lista.PossuiItemSelecionado || Lista.ItemSelecionado.PedidoIfood.Is<PedidoIfoodDtoNull>())
	            return;

	        // Checking readiness first keeps an order from being sent to an emitter that cannot
	        // issue it; the operator sees why instead.
	        if (!Seletor.Get<PainelDocumentoFiscal>().EmissorCarregadoEPronto())	        
	            DialogoFactory.MostrarDialogoConfirma($"{Seletor.Get<PainelDocumentoFiscal>().Estado.MensagemOperador}", false,
	                HorizontalAlignment.Center);
	        else	        
	            Seletor.Get<PainelDocumentoFiscal>().EmitirDocumentoFiscal(Lista.ItemSelecionado.PedidoIfood);
	        
	        // The panel returns in both branches, after the emission or after the warning, so the
	        // operator always leaves the search.
	        Seletor.Voltar();
        }

        public IReadOnlyCollection<string> Atalhos => new List<string>
                                                          {
                                                              "[ Enter ] Importar pedido para documento fiscal"
                                                          };

        public KeyGestureCustom Key => new KeyGestureCustom(System.Windows.Input.Key.Y, ModifierKeys.Control);

        public string ToolTip => Titulo;      
    }
}
