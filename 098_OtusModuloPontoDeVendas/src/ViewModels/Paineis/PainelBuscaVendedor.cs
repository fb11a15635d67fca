/*
 * Lets the operator pick a salesperson from the active vendors and assign it, through the shared
 * panel selector, to the fiscal document panel. Load fills the list from the person repository and
 * then moves the cursor to the first entry. Enter handles the selected entry in one of three ways.
 * A vendor with a PIN must be confirmed by typing it. The "none" entry needs an authorization,
 * which is recorded on the pre-document. Any other vendor is assigned at once. After a successful
 * assignment the selector steps back out of the search panels.
 */
using System;
using System.Collections.Generic;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Infra;
using Otus.Modulo.PontoDeVendas.Interfaces;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Icones;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaVendedor : PainelBuscaBase<PainelBuscaVendedor, VendedorLocal, InformacaoBuscaVendedor>,
        IAtalhos, IPainelBusca, IPainelBuscaService<VendedorLocal>, IPainelLista<VendedorLocal>, IItemMenuRibbon, ITitulo, IMenuRibbon
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public PainelBuscaVendedor()
        {
        }

        public PainelBuscaVendedor(
            IWService service,
            Seletor<IPainel> seletor,
            IPessoaRepositoryRead pessoaRepositoryRead) : base(seletor)
        {
            Service = service;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        public override string Titulo => "Buscar vendedor";

        /// <summary>
        /// Leaving without a selection is allowed only while the user holds
        /// PermitirIndicarGarcomNenhum for PontoDeVenda; EnterMethod repeats the same check when
        /// the PIN dialog is cancelled.
        /// </summary>
        public override bool PodeVoltar() => DadosSistema.VerificarPermissao<PontoDeVenda, PermitirIndicarGarcomNenhum>();

        public IReadOnlyCollection<string> Atalhos => new List<string> { "[ Enter ] Selecionar" };

        public override void Load()
        {
            base.Load();
            // Only people who match both the vendor specification and the active-person
            // specification are loaded.
            var vendedores = _pessoaRepositoryRead.Find(PessoaSpecifications.PorAtivo(PessoaSpecifications.Vendedores()));
            Informacao.CarregarVendedores(vendedores);
            // The move to the first entry is run through DormirAsync(200, …) instead of right
            // after CarregarVendedores.
            DormirAsync(200, x => { Lista.PosicionarNoPrimeiro(); });
        }

        public override void EnterMethod()
        {
            // With no selected entry, Enter does nothing and the panel stays open.
            if (!Lista.PossuiItemSelecionado) return;

            if (!string.IsNullOrEmpty(Lista.ItemSelecionado.Pin))
            {
                // The loop ends only when the typed PIN matches or the dialog is not confirmed
                // with OK; each wrong PIN shows a message and asks again.
                while (true)
                {
                    // The input is reset on every attempt, so a wrong PIN is not shown again in
                    // the dialog.
                    var mensagem = string.Empty;
                    if (DialogoFactory.MostrarDialogoEntradaString(ref mensagem, "Informe o PIN", "Informe o PIN para confirmar a seleção", new Informacao()) != System.Windows.MessageBoxResult.OK)
                    {
                        // On cancel, a user without the permission stays on this panel; a user
                        // with it leaves the search panels without any vendor being assigned.
                        if (!DadosSistema.VerificarPermissao<PontoDeVenda, PermitirIndicarGarcomNenhum>()) return;

                        Seletor.VoltarEnquanto<IPainelBusca>();
                        return;
                    }

                    // string.Equals is an ordinal, case-sensitive comparison, so "ab12" does not
                    // match "AB12".
                    if (mensagem != null && mensagem.Equals(Lista.ItemSelecionado.Pin)) break;

                    DialogoFactory.MostrarDialogoConfirma("PIN incorreto, tente novamente!", false);
                }

                Seletor.Get<PainelDocumentoFiscal>().IndicarVendedor(Lista.ItemSelecionado);
            }
            else if (Lista.ItemSelecionado.IsNenhum)
            {
                // The authentication service returns an authorization DTO, or null when the
                // permission is denied; on null nothing is assigned and the panel stays open.
                var autorizacaoDto = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<PontoDeVenda, PermitirIndicarGarcomNenhum>();
                if (autorizacaoDto != null)
                {
                    // The authorization is attached to the pre-document before the "none" entry is
                    // assigned, so the document carries who allowed it.
                    Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autorizacaoDto);
                    Seletor.Get<PainelDocumentoFiscal>().IndicarVendedor(Lista.ItemSelecionado);
                }
                else return;
            }
            else Seletor.Get<PainelDocumentoFiscal>().IndicarVendedor(Lista.ItemSelecionado);

            // Reached only after a vendor was assigned; VoltarEnquanto keeps going back while the
            // current panel is an IPainelBusca.
            Seletor.VoltarEnquanto<IPainelBusca>();
        }

        /// <summary>
        /// The Home key opens this panel from the ribbon menu.
        /// </summary>
        public KeyGestureCustom Key => new KeyGestureCustom(System.Windows.Input.Key.Home);
        public string ToolTip => Titulo;

        public IWService Service { get; protected set; }

        public IEnumerable<ItemMenuAtalho> MenuRibbon => new List<ItemMenuAtalho>();
    }
}
