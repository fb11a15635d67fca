/*
 * Lists the Farmácia Popular and PBM import options that the pharmacy configuration enables, then
 * opens the panel of the chosen one. The constructor reads the configuration once and sets the
 * list header, tooltip and title. When Portal da Drogaria is enabled, it also starts an
 * asynchronous subscription check and stores the outcome in _dadosPortalDrogaria. Load rebuilds
 * the list from the configuration and that flag. EnterMethod steps back in the selector and then
 * opens the selected item's panel.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Enumeradores;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.FarmaciaPopular;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo.Farmacia;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelPbm: PainelListaBase<PainelPbm, Pbm>,IAtalhos, IItemMenuRibbon, ITitulo
    {
        private readonly ConfiguracaoFarmacia _configuracaoFarmacia;
        /// <summary>
        /// Only the subscription-check continuation writes this flag, and it stays false until the
        /// check succeeds. A Load that runs before the reply arrives therefore leaves out the
        /// Portal da Drogaria entry.
        /// </summary>
        private bool _dadosPortalDrogaria;

        public PainelPbm()
        {

        }

        public PainelPbm(Seletor<IPainel> seletor) : base(seletor)
        {
            Lista.SetarCabecalho(Cabecalho<CabecalhoPbm>.Criar());

            _configuracaoFarmacia = DadosSistema.ObterConfiguracaoFarmacia();

            if (_configuracaoFarmacia.UtilizarPortalDrogaria)
            {
                var apiZenrizoService = new ApiZenrizoService(DadosSistema.ObterProxy());

                var dadosPortalDrogariaApi = DadosPortalDrogariaApi.Criar().ComCnpj(DadosSistema.EmpresaLogada.CpfCnpj);

                // The task is not awaited, so construction finishes at once and the continuation
                // runs later on its own.
                apiZenrizoService.PostAsync<string>(dadosPortalDrogariaApi)
                    .ContinueWith(task =>
                    {
                        // Only the exact reply "Assinatura - OK" from a non-faulted task counts as
                        // a valid subscription. Any other reply text is shown to the user.
                        if (!task.IsFaulted && task.Result.Equals("Assinatura - OK"))
                        {
                            _dadosPortalDrogaria = true;
                        }
                        else
                        {
                            // On a faulted task, reading task.Result throws, so the catch shows a
                            // generic validation error instead.
                            try
                            {
                                DialogoFactory.MostrarDialogoConfirma(
                                    $"Portal da Drogaria:{Environment.NewLine}{task.Result}", false);
                            }
                            catch (Exception)
                            {
                                DialogoFactory.MostrarDialogoConfirma(
                                    $"Portal da Drogaria:{Environment.NewLine}Erro ao consultar validação de assinatura!",
                                    false);
                            }
                            finally
                            {
                                // Runs on both failure paths: focus returns to the panel after the
                                // dialog, and the flag ends up false.
                                RecuperarFoco();
                                _dadosPortalDrogaria = false;
                            }
                        }

                    });
            }

            // The tooltip and title mention Farmácia Popular only when all three integrations are
            // off, because Farmácia Popular is then the only entry Load adds.
            ToolTip = !_configuracaoFarmacia.UtilizarEPharma && !_configuracaoFarmacia.UtilizarVidaLink && !_configuracaoFarmacia.UtilizarPortalDrogaria 
                ? "Importar solicitação Farmácia Popular" 
                : "Importar autorização PBM";

            Titulo = !_configuracaoFarmacia.UtilizarEPharma && !_configuracaoFarmacia.UtilizarVidaLink && !_configuracaoFarmacia.UtilizarPortalDrogaria 
                ? "Importar solicitação" 
                : "Importar autorização";
        }

        public override void Load()
        {
            Lista.Limpar();

            // Farmácia Popular is added first on every Load, whatever the configuration says.
            Lista.Adicionar(new Pbm("Farmácia Popular",Seletor));

            if (_configuracaoFarmacia.UtilizarEPharma)
            {
                Lista.Adicionar(new Pbm<PainelConsultaAutorizacaoPbm>(TipoPbm.EPharma, Seletor));
            }

            if (_configuracaoFarmacia.UtilizarVidaLink)
            {
                Lista.Adicionar(new Pbm<PainelConsultaAutorizacaoPbm>(TipoPbm.VidaLink, Seletor));
            }

            if (_configuracaoFarmacia.UtilizarPortalDrogaria)
            {
                // A Portal da Drogaria entry needs both the setting and a successful subscription
                // check.
                if (_dadosPortalDrogaria)
                {
                    Lista.Adicionar(new Pbm<PainelConsultaAutorizacaoPbm>(TipoPbm.PortalDrogaria, Seletor));
                }
            }

            Lista.PosicionarNoUltimo();

            // When Numero is 1, the user is not asked to choose. EnterMethod opens the selected
            // entry straight away.
            if (Lista.Numero == 1) 
                EnterMethod();
        }

        public override void EnterMethod()
        {
            // The selector steps back before SelecionarPainel, so this list panel is left before
            // the chosen entry's panel is opened.
            Seletor.Voltar();
            Lista.ItemSelecionado.SelecionarPainel();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public IReadOnlyCollection<string> Atalhos => new List<string> {"[ Enter ] Selecionar PBM"};
        public string Titulo { get; }

        public KeyGestureCustom Key => new KeyGestureCustom(System.Windows.Input.Key.I,
            System.Windows.Input.ModifierKeys.Control);

        public string ToolTip { get; }
    }
}
