/*
 * Collects a free-text observation for the current sale in one input field. Pressing F2 stores the
 * text on the pre-document, adds it as a promotional message on the totalization panel, and steps
 * back.
 */
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelObservacao : PainelInteracao<PainelObservacao>, IPainelObservacao
    {
        /// <summary>
        /// Created only by the constructor that takes the Seletor; Reload, ResetToDefault and
        /// F2Method all read or write it.
        /// </summary>
        private readonly ItemInteracaoObservacao _observacao;
        public PainelObservacao():base()
        {
            
        }

        public PainelObservacao(Seletor<IPainel> seletor) : base(seletor)
        {
            _observacao = ItemInteracaoBase<ItemInteracaoObservacao,string>.Criar().ComDescricao("Observação").Build();
            Campos.Add(_observacao);

        }

        protected override void F2Method()
        {
            // The same text goes both to the pre-document and into the promotional message.
            Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.SetarObservacao(_observacao.Valor);
            Seletor.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(MensagensPromocionais.ObservacaoMensagemPromocional.Criar().ComObservacao(_observacao.Valor));
            Seletor.Voltar();
        }

        public override string Titulo => "Informe as observações";
        public override void Load()
        {
        }

        public override void UnLoad()
        {
            
        }

        /// <summary>
        /// Refills the field with an existing observation, for example when the sale already has
        /// one.
        /// </summary>
        public void Reload(string observacao)
        {
            _observacao.Valor = observacao;
        }

        public void ResetToDefault()
        {
            _observacao.Limpar();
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
