/*
 * Lists Farmácia Popular entries under a Farmácia Popular column header and, on Enter, hands the
 * selected entry to the fiscal document panel so a fiscal document is emitted from it. Nothing
 * happens when the list has no selected row.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Farmacia;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Microsoft.Practices.Unity;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
	public class PainelBuscaFarmaciaPopular 
		: PainelBuscaBase<PainelBuscaFarmaciaPopular, FarmaciaPopularDto, InformacaoBuscaFarmaciaPopular>,
		IAtalhos
	{
		public PainelBuscaFarmaciaPopular()
		{
		}

	    /// <summary>
	    /// The column header is set only in this constructor, so an instance built with the
	    /// parameterless constructor shows the list without it.
	    /// </summary>
	    public PainelBuscaFarmaciaPopular(IWService service, Seletor<IPainel> seletor) : base(seletor)
	    {
	        Service = service;
	        Lista.SetarCabecalho(Cabecalho<CabecalhoFarmaciaPopular>.Criar());
        }

        public override void EnterMethod()
        {
            if (!Lista.PossuiItemSelecionado)
                return;

            // The selector steps back before the emission is requested; the entry passed on is the
            // one still selected in this panel's list.
            Seletor.Voltar();
            Seletor.Get<PainelDocumentoFiscal>().EmitirDocumentoFiscal(Lista.ItemSelecionado);
        }

        public override string Titulo => "Importar solicitação";
        public IReadOnlyCollection<string> Atalhos => new List<string>
                                                          {
                                                              "[ Enter ] Selecionar"
                                                          };
        public IWService Service { get; protected set; }
    }
}
