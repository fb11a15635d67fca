/*
 * Runs the panel that collects NFC-e intermediary and delivery data. A combo box of
 * IndicadorIntermediador values decides which extra fields sit in Campos: Marketplace adds an
 * intermediary CNPJ and an identifier, PagamentoIntegrado adds a delivery-person CPF and name, and
 * any other choice removes them. Load fills the fields from the pre-document held by
 * PainelDocumentoFiscal. F2 writes them back and returns through the selector. Limpar resets the
 * panel to OperacaoPresencial, and Dispose ends the selection subscription.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using ItemInteracaoText = Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTexto;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelInformacoesNfce : PainelInteracao<PainelInformacoesNfce>, IItemMenuRibbon, ITitulo
    {
        private ItemInteracaoComboBoxFocusable _indicadorIntermediadorTransacao;
        private ItemInteracaoCnpj _itemInteracaoCnpjIntermediador;
        /// <summary>
        /// These four fields stay null until a matching indicator is selected, so every use of them
        /// checks for null or runs after that selection.
        /// </summary>
        private ItemInteracaoTextoRequired _itemInteracaoIdentificadorIntermediador;
        private ItemInteracaoCpf _itemInteracaoCpfEntregador;
        private ItemInteracaoTextoRequired _itemInteracaoNomeEntregador;
        private Lista<IItemInteracao> _listaIndicadoresIntermediadorTransacao;
        /// <summary>
        /// Holds the selection-change subscription so that Dispose can end it.
        /// </summary>
        private IDisposable _dispose;
        private readonly Seletor<IPainel> _seletor;

        /// <summary>
        /// Builds no combo box, so the list and every field stay null; Limpar checks for that.
        /// </summary>
        public PainelInformacoesNfce()
        {
        }

        public PainelInformacoesNfce(Seletor<IPainel> seletor) : base(seletor)
        {
            _seletor = seletor;
            AdicionarCampoIndicadorIntermediadorTransacao();
        }

        private void AdicionarCampoIndicadorIntermediadorTransacao()
        {
            // One combo entry per IndicadorIntermediador pair, with the pair key as Valor and the
            // enum description as Descricao.
            _listaIndicadoresIntermediadorTransacao = new Lista<IItemInteracao>(HelperEnum.ObterParDeValores<IndicadorIntermediador>().Select(item =>
                    ItemInteracaoText.Criar()
                        .ComValor(item.Key)
                        .ComDescricao(HelperEnum.RetornarDescricao(item.Value))));
            // Each selection builds new field instances, so values typed before switching
            // indicators are not carried over.
            _dispose = _listaIndicadoresIntermediadorTransacao.WhenAlterouItemSelecionado.Subscribe(itemSelecionado =>
            {
                // The selected indicator is recognised by comparing its displayed description with
                // the enum's description, not by its key.
                if (((ItemInteracaoText)itemSelecionado).Descricao.Equals(HelperEnum.RetornarDescricao(IndicadorIntermediador.Marketplace)))
                {
                    _itemInteracaoCnpjIntermediador =
                        ItemInteracaoCnpj.Criar().ComDescricao("CNPJ do intermediador da transação").Build();
                    _itemInteracaoIdentificadorIntermediador =
                        ItemInteracaoTextoRequired.Criar().ComDescricao("Identificador cadastrado no intermediador").Build();
                    RemoverCampos();
                    Campos.Add(_itemInteracaoCnpjIntermediador);
                    Campos.Add(_itemInteracaoIdentificadorIntermediador);
                }
                else if (((ItemInteracaoText)itemSelecionado).Descricao.Equals(HelperEnum.RetornarDescricao(IndicadorIntermediador.PagamentoIntegrado)))
                {
                    _itemInteracaoCpfEntregador = ItemInteracaoCpf.Criar().ComDescricao("CPF do entregador").Build();
                    _itemInteracaoNomeEntregador = ItemInteracaoTextoRequired.Criar().ComDescricao("Nome do entregador").Build();
                    RemoverCampos();
                    Campos.Add(_itemInteracaoCpfEntregador);
                    Campos.Add(_itemInteracaoNomeEntregador);
                }
                else
                {
                    RemoverCampos();
                }
            });
            _indicadorIntermediadorTransacao = ItemInteracaoComboBoxFocusable.Criar()
                .ComValor(_listaIndicadoresIntermediadorTransacao)
                .ComDescricao("Indicador de presença do comprador")
                .Build();

            Campos.Add(_indicadorIntermediadorTransacao);
        }

        /// <summary>
        /// RemoveIfExists is called with the current field references, including null ones when a
        /// field has never been built.
        /// </summary>
        public void RemoverCampos()
        {
            Campos.RemoveIfExists(_itemInteracaoCnpjIntermediador);
            Campos.RemoveIfExists(_itemInteracaoIdentificadorIntermediador);
            Campos.RemoveIfExists(_itemInteracaoCpfEntregador);
            Campos.RemoveIfExists(_itemInteracaoNomeEntregador);
        }

        public override string Titulo => "Informações da NFC-e";

        protected override void F2Method()
        {
            var itemIndicadorIntermediador = _listaIndicadoresIntermediadorTransacao.ItemSelecionado;
            // Only Marketplace and PagamentoIntegrado write data to the pre-document; any other
            // indicator writes nothing and just navigates back.
            if (((ItemInteracaoText)itemIndicadorIntermediador).Descricao.Equals(HelperEnum.RetornarDescricao(IndicadorIntermediador.Marketplace)))
            {
                // The enum value is recovered from the combo item's Valor through
                // RetornarValorPelaDescription; when the pre-document is null, the call is
                // skipped.
                Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal?.SetarDadosIntermediadorTransacao(
                    HelperEnum.RetornarValorPelaDescription<IndicadorIntermediador>(((ItemInteracaoText) _indicadorIntermediadorTransacao.Valor.ItemSelecionado).Valor),
                    _itemInteracaoCnpjIntermediador?.Valor.Numero,
                    _itemInteracaoIdentificadorIntermediador?.Valor);
            }
            if (((ItemInteracaoText)itemIndicadorIntermediador).Descricao.Equals(HelperEnum.RetornarDescricao(IndicadorIntermediador.PagamentoIntegrado)))
            {
                Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal?.SetarDadosEntregador(
                   HelperEnum.RetornarValorPelaDescription<IndicadorIntermediador>(((ItemInteracaoText)_indicadorIntermediadorTransacao.Valor.ItemSelecionado).Valor),
                   _itemInteracaoCpfEntregador?.Valor.Numero, _itemInteracaoNomeEntregador?.Valor, null);
            }

            Seletor.Voltar();
        }

        /// <summary>
        /// With no Validation fields, F2 is allowed; otherwise every validated field must be Valid.
        /// </summary>
        protected override bool CanF2Method()
        {
            if (Campos.All(campo => !(campo is Validation)))
                return true;

            return Campos.OfType<Validation>().All(campo => campo.Valid);
        }

        public override void Load()
        {
            var preDocumentoFiscal = _seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal;
            // Delivery takes precedence: a pre-document with home delivery selects
            // PagamentoIntegrado even if it also names Marketplace as intermediary.
            if (preDocumentoFiscal?.PossuiEntregaDomicilio == true)
            {
                // The next lines write into fields that only the selection subscription creates,
                // so they depend on this positioning raising the selection change first.
                _listaIndicadoresIntermediadorTransacao.Posicionar(x =>
                    ((ItemInteracaoText)x).Valor.Equals(HelperEnum.RetornarDescricao(IndicadorIntermediador.PagamentoIntegrado)));
                // Null CPF or name values are replaced with empty strings before being shown.
                _itemInteracaoCpfEntregador.Valor.Numero = preDocumentoFiscal.OperacaoComEntregaDomicilio.Cpf ?? string.Empty;
                _itemInteracaoNomeEntregador.Valor = preDocumentoFiscal.OperacaoComEntregaDomicilio.NomeEntregador ?? string.Empty;
            }
            else if (preDocumentoFiscal != null && preDocumentoFiscal.IndicadorIntermediadorTransacao == IndicadorIntermediador.Marketplace)
            {
                _listaIndicadoresIntermediadorTransacao.Posicionar(x =>
                    ((ItemInteracaoText)x).Valor.Equals(HelperEnum.RetornarDescricao(IndicadorIntermediador.Marketplace)));
                _itemInteracaoCnpjIntermediador.Valor.Numero = preDocumentoFiscal.CnpjIntermediadorTransacao ?? string.Empty;
                _itemInteracaoIdentificadorIntermediador.Valor = preDocumentoFiscal.IdentificaoIntermediadorTransacao ?? string.Empty;
            }
        }

        public override void UnLoad()
        {
        }

        public override bool PodeVoltar()
        {
            // Leaving the panel is blocked by the same validation as F2, so the user cannot
            // navigate away with invalid fields.
            return CanF2Method();
        }

        /// <summary>
        /// Opens the panel with the B key, labelled with the panel title.
        /// </summary>
        public KeyGestureCustom Key => new KeyGestureControl(System.Windows.Input.Key.B, Titulo);
        public string ToolTip => Titulo;

        protected override void Limpar()
        {
            if (HelperObject.IsNotNull(_itemInteracaoCnpjIntermediador))
                _itemInteracaoCnpjIntermediador.Valor.Numero = null;
            if (HelperObject.IsNotNull(_itemInteracaoIdentificadorIntermediador))
                _itemInteracaoIdentificadorIntermediador.Valor = null;
            if (HelperObject.IsNotNull(_itemInteracaoCpfEntregador))
                _itemInteracaoCpfEntregador.Valor.Numero = null;
            if (HelperObject.IsNotNull(_itemInteracaoNomeEntregador))
                _itemInteracaoNomeEntregador.Valor = null;
            // Selecting OperacaoPresencial goes through the subscription's last branch, which
            // removes the intermediary and delivery fields from Campos.
            if (HelperObject.IsNotNull(_listaIndicadoresIntermediadorTransacao))
                _listaIndicadoresIntermediadorTransacao.Posicionar(x =>
                    ((ItemInteracaoText)x).Valor.Equals(HelperEnum.RetornarDescricao(IndicadorIntermediador.OperacaoPresencial)));

            // Runs after the panel's own fields are cleared.
            base.Limpar();
        }

        public void Reiniciar()
        {
            Limpar();
        }

        public override void Dispose()
        {
            _dispose?.Dispose();
        }
    }
}
