/*
 * Shows the tax rates registered in the fiscal printer service and lets the user add a new rate by
 * choosing ISS or ICMS and typing a percentage. Load rebuilds the field list each time the panel
 * opens, and UnLoad resets the inputs and clears the list. F2 sends the new rate to IEcfService on
 * a background task, then hides the loader and returns to the previous panel through a
 * continuation on the UI context, whether or not the call failed.
 */
using System;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelAliquota : PainelInteracao<PainelAliquota>
    {
        private readonly IEcfService _ecfService;
        /// <summary>
        /// The combo items are created once in the constructor and reused across loads; their Valor
        /// strings ("icms", "iss") are what CadastrarAliquota receives.
        /// </summary>
        private readonly ItemInteracaoComboBox _tipoAliquota;
        private readonly ItemInteracaoDecimalFocusable _percentualAliquota;

        public PainelAliquota()
        {
        }

        public PainelAliquota(IEcfService ecfService, Seletor<IPainel> seletor) : base(seletor)
        {
            _ecfService = ecfService;

            var icmsIss = ItemInteracaoTexto.Criar()
                .ComDescricao("ISS")
                .ComValor("iss")
                .Build();

            var icms = ItemInteracaoTexto.Criar()
                .ComDescricao("ICMS")
                .ComValor("icms")
                .Build();

            var itensTipoAliquota = new Lista<IItemInteracao>();

            // ICMS is added first, so it is the item PosicionarNoPrimeiro selects in UnLoad.
            itensTipoAliquota.Adicionar(icms, icmsIss);

            _tipoAliquota = ItemInteracaoComboBox.Criar()
                .ComDescricao("Tipo")
                .ComValor(itensTipoAliquota)
                .Build();

            _percentualAliquota = ItemInteracaoDecimalFocusable.Criar()
                .ComDescricao("Valor")
                .ComValor(0)
                .Build();
        }

        public override string Titulo => "Visualizar/Cadastrar alíquotas";

        public override string DescricaoDoBotao => "Incluir";

        protected override async void F2Method()
        {
            // The loader stays visible until the continuation hides it.
            LoaderProcessoService.MostrarLoader("Cadastrando alíquota...");

            await Task.Factory
                .StartNew(
                    () =>
                    {
                        // Reads the field values at the moment the task runs, not when F2 was
                        // pressed.
                        _ecfService.CadastrarAliquota(
                            _tipoAliquota.Valor.ItemSelecionado.To<ItemInteracaoTexto>().Valor,
                            _percentualAliquota.Valor);
                    })
                .ContinueWith(
                    task =>
                    {
                        // The continuation runs on the synchronization context captured when F2
                        // started, so hiding the loader, the error dialog and navigation all
                        // happen on that context.
                        LoaderProcessoService.EsconderLoader();

                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                        }

                        // Also runs after a failure, so the user leaves the panel even when
                        // registration failed.
                        Seletor.Voltar();
                    },
                    TaskScheduler.FromCurrentSynchronizationContext());
        }

        protected override bool CanF2Method()
        {
            // A percentage of 0 is the value after construction and after UnLoad, and it keeps the
            // button disabled until the user types a rate.
            return base.CanF2Method() && _percentualAliquota.Valor > 0;
        }

        public override void Load()
        {
            // Clearing first means repeated loads never duplicate the fields.
            Campos.Clear();

            // Called before Aliquotas is read, so the list is taken only after this call returns.
            _ecfService.AguardarEcfCarregado();

            var aliquotas = new Lista<Aliquota>();

            aliquotas.Adicionar(_ecfService.Aliquotas);

            // Fixed positions keep the read-only rate list on top, then the type, then the
            // percentage.
            Campos.Insert(
                0,
                ItemInteracaoListaAliquota.Criar()
                    .ComDescricao("Alíquotas cadastradas no ECF")
                    .ComValor(aliquotas)
                    .Build());

            Campos.Insert(
                1,
                _tipoAliquota);

            Campos.Insert(
                2,
                _percentualAliquota);
        }

        public override void UnLoad()
        {
            // Restores the defaults, ICMS and 0, for the next time the panel opens.
            _tipoAliquota.Valor.PosicionarNoPrimeiro();
            _percentualAliquota.Valor = 0;
            Campos.Clear();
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
