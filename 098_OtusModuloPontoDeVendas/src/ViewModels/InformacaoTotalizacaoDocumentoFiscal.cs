/*
 * A payment-totalization panel model that supplies fixed left and right captions; the left caption
 * is a bindable property and can change at runtime.
 */
using Otus.Modulo.PontoDeVendas.Interfaces;
using System.Linq.Expressions;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class InformacaoTotalizacaoDocumentoFiscal : InformacaoDocumentoFiscalBase<ItemPagamentoViewModel>
    {
        public InformacaoTotalizacaoDocumentoFiscal(IPainelLista<ItemPagamentoViewModel> painel) : base(painel)
        {
            // Assigned after the base constructor runs, so this value replaces whatever the base
            // may have set.
            DescricaoEsquerda = "Valor -/+ (Desconto/Acréscimo)";
        }

        /// <summary>
        /// Overridden with GetProperty/SetProperty so bindings are notified when the caption is
        /// reassigned.
        /// </summary>
        public override string DescricaoEsquerda
        {
            get => GetProperty(() => DescricaoEsquerda);
            set => SetProperty(() => DescricaoEsquerda, value);
        }

        public override string DescricaoDireita => "Valor + [ Atalho ]";
    }
}
