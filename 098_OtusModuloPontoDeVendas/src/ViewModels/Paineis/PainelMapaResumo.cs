/*
 * Lets the operator pick a start date and an end date, then search the stored MapaResumoLocal
 * records for the current fiscal printer's manufacturing number in that range. The results are
 * listed on screen, and a printable report of them can be previewed. The constructor builds the
 * two date fields, a search button bound to F3Command and a result list, and puts them at the head
 * of Campos. Pesquisar fills the private _mapas and rebuilds the visible list from it. F2Method
 * later reads that same _mapas, so the report shows the last search and not whatever dates are
 * typed now.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Reports;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelMapaResumo : PainelInteracao<PainelMapaResumo>
    {
        private readonly IRepositoryRead<MapaResumoLocal> _mapaResumoRepositoryRead;
        private readonly ISessaoService _sessaoService;
        private readonly IEcfService _ecfService;
        private readonly ItemInteracaoDataFocusable _dataInicial;
        private readonly ItemInteracaoData _dataFinal;
        private readonly ItemInteracaoListaMapaResumo _listaMapaResumo;
        /// <summary>
        /// Holds the last search result, which both the on-screen list and the report read. It
        /// starts as an empty list so that CanF2Method and ToArray work before any search has run.
        /// </summary>
        private IEnumerable<MapaResumoLocal> _mapas = new List<MapaResumoLocal>();

        /// <summary>
        /// Parameterless constructor: the services and field items stay null and nothing is added
        /// to Campos. Only _mapas is set.
        /// </summary>
        public PainelMapaResumo()
        {
        }

        public PainelMapaResumo(IRepositoryRead<MapaResumoLocal> mapaResumoRepositoryRead,
                                ISessaoService sessaoService,
                                IEcfService ecfService,
            Seletor<IPainel> seletor)
            : base(seletor)
        {
            _mapaResumoRepositoryRead = mapaResumoRepositoryRead;
            _sessaoService = sessaoService;
            _ecfService = ecfService;
            // Both dates start at the current moment, so a first search with no edits covers only
            // today.
            _dataInicial = ItemInteracaoBase<ItemInteracaoDataFocusable, DateTime>.Criar()
                                                                                  .ComDescricao("Data inicial")
                                                                                  .ComValor(DateTime.Now)
                                                                                  .Build();
            _dataFinal = ItemInteracaoBase<ItemInteracaoData, DateTime>.Criar()
                                                                       .ComDescricao("Data final")
                                                                       .ComValor(DateTime.Now)
                                                                       .Build();
            // The command must exist before the button at index 2 is built, because the button
            // copies F3Command into its Command property when it is created.
            F3Command = new DelegateCommand(Pesquisar,
                                            PodePesquisar);

            _listaMapaResumo = ItemInteracaoBase<ItemInteracaoListaMapaResumo, Lista<ItemMapaResumo>>.Criar()
                                                                                                      .ComValor(new Lista<ItemMapaResumo>())
                                                                                                      .Build();
            // Inserting at indexes 0 to 3 puts these four fields, in this order, ahead of anything
            // already in Campos.
            Campos.Insert(0,
                          _dataInicial);
            Campos.Insert(1,
                          _dataFinal);
            Campos.Insert(2,
                          ItemInteracaoBase<ItemInteracaoButton, Button>.Criar()
                          .ComValor(new Button
                                        {
                                            Content = "Pesquisar",
                                            Tag = "F3",
                                            HorizontalAlignment = HorizontalAlignment.Left,
                                            Command = F3Command
                                        })
                                                                        .Build());
            Campos.Insert(3,
                          _listaMapaResumo);
        }

        private void Pesquisar()
        {
            // The specification starts from All and narrows to the printer's manufacturing number.
            // It then keeps DataMovimento from the start date at midnight up to the end date
            // extended by ToFinalDia, so picking the same day twice covers that whole day. The ??
            // turns a null result into an empty list, so the Select below and Any in CanF2Method
            // never see null.
            _mapas = _mapaResumoRepositoryRead.Find(MapaResumoLocalSpecifications.PorNumeroFabricacao(MapaResumoLocalSpecifications.All(),
                                                                                                      _ecfService.NumeroFabricacao)
                                                                                 .PorDataMovimentoMaiorIgual(_dataInicial.Valor.Date)
                                                                                 .PorDataMovimentoMenorIgual(_dataFinal.Valor.Date.ToFinalDia())) ?? new List<MapaResumoLocal>();
            // Clearing first makes each search replace the list instead of appending to the
            // previous results.
            _listaMapaResumo.Valor.Limpar();
            // Each record becomes one row carrying its movement date, ContadorReducaoZ as the CRZ
            // value and its gross sales.
            _listaMapaResumo.Valor.Adicionar(_mapas.Select(mapa => ItemMapaResumo.Criar()
                                                                                 .ComData(mapa.DataMovimento)
                                                                                 .ComCrz(mapa.ContadorReducaoZ)
                                                                                 .ComVendaBruta(mapa.VendaBruta)));
        }

        private bool PodePesquisar()
        {
            // Only the date parts are compared, so equal days are allowed. A start day later than
            // the end day disables F3 and the Pesquisar button.
            return _dataInicial.Valor.Date <= _dataFinal.Valor.Date;
        }

        public override String Titulo => "Visualizar mapa resumo";
        public override String DescricaoDoBotao => "Visualizar";

        public ICommand F3Command { get; set; }

        protected override void F2Method()
        {
            try
            {
                // The CNPJ and company name come from the company of the currently selected
                // session profile. The array is a snapshot of _mapas at click time. Any exception
                // while building or previewing is shown to the user and not rethrown.
                RelatorioMapaResumo.Criar()
                                   .ComCnpj(_sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.CpfCnpjFormatado)
                                   .ComRazaoSocial(_sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Nome)
                                   .ComMapasResumo(_mapas.ToArray())
                                   .Processar()
                                   .ShowPreviewDialog();
            }
            catch (Exception ex)
            {
                ex.ShowLastException("");
            }
        }

        protected override bool CanF2Method()
        {
            // F2 is enabled only after a search has returned at least one record.
            return _mapas.Any();
        }

        /// <summary>
        /// No load work is needed: the fields are built in the constructor, and results stay until
        /// the next search.
        /// </summary>
        public override void Load()
        {
        }

        public override void UnLoad()
        {
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }
    }
}
