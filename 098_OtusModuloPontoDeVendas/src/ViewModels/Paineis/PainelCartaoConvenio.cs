/*
 * Collects a convenio card's data in a single text field and stores it on the fiscal document's
 * pre-document. F2 is enabled only when the field is not empty. Pressing it saves the value, goes
 * back to the previous panel and then clears the field. Load, UnLoad and Dispose do nothing, and
 * going back is always allowed.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Infra;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelCartaoConvenio : PainelInteracao<PainelCartaoConvenio>
    {
        private readonly ItemInteracaoTextoFocusable _dadosCartaoConvenio;

        public PainelCartaoConvenio()
        {
        }

        public PainelCartaoConvenio(Seletor<IPainel> seletor) : base(seletor)
        {
            _dadosCartaoConvenio = ItemInteracaoBase<ItemInteracaoTextoFocusable, string>
                .Criar()
                .ComDescricao("Cartão")
                .Build();

            // Adding the field to Campos lets the base interaction panel show and handle it.
            Campos.Add(_dadosCartaoConvenio);
        }

        public override void Load()
        {
        }

        public override void UnLoad()
        {
        }

        protected override void Limpar()
        {
            _dadosCartaoConvenio.Valor = string.Empty;
            // The panel's own field is cleared first, then the base clears its shared state.
            base.Limpar();
        }

        public override bool PodeVoltar() => true;
        public override void Dispose()
        {
        }

        public override string Titulo => "Dados do cartão de convênio";

        protected override void F2Method()
        {
            Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.SetarDadosCartaoConvenio(_dadosCartaoConvenio.Valor);
            // Limpar runs only after the value has been handed to the pre-document, so clearing
            // cannot lose it.
            Seletor.Voltar();
            Limpar();
        }

        protected override bool CanF2Method()
        {
            return !string.IsNullOrEmpty(_dadosCartaoConvenio.Valor);
        }
    }
}
