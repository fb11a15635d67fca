/*
 * Collects a card payment made on a standalone POS terminal. SomarValor does not count the amount
 * itself. It keeps the amount in _valor, hands it to the card-administrator search panel and
 * brings that panel forward. When a network is then chosen, Adicionar applies the kept amount to
 * it and stores the result in Redes. Valor is always the sum over Redes, so the total grows only
 * after Adicionar has run. The With-methods set a field on this instance and return a new one that
 * carries the fields listed in its initializer.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class CartaoPosViewModel : ItemPagamentoViewModel, ICartaoPos
    {
        #region Static

        public static CartaoPosViewModel Criar()
        {
            return new CartaoPosViewModel();
        }

        #endregion

        #region Métodos para ViewModel

        public CartaoPosViewModel ComValor(decimal valor)
        {
            Valor = valor;
            return new CartaoPosViewModel { Seletor = Seletor, Valor = Valor };
        }

        public CartaoPosViewModel ComSeletor(Seletor<IPainel> seletor)
        {
            Seletor = seletor;
            return new CartaoPosViewModel { Seletor = seletor, Valor = Valor };
        }

        public CartaoPosViewModel ComEmissorService(IEmissorService emissorService)
        {
            EmissorService = emissorService;
            return new CartaoPosViewModel { Seletor = Seletor, Valor = Valor, EmissorService = emissorService };
        }

        #endregion

        #region Métodos

        private decimal _valor;
        /// <summary>
        /// Marks the operation as not a receipt (false) before selecting the panel, then raises a
        /// change for Valor so bound views re-read the sum over Redes.
        /// </summary>
        public override void SomarValor(decimal valor)
        {
            _valor = valor;
            Seletor.Get<PainelBuscaAdministradoraCartao>().SetarValor(_valor);
            Seletor.Get<PainelBuscaAdministradoraCartao>().SetarIsRecebimento(false);
            Seletor.Selecionar<PainelBuscaAdministradoraCartao, PainelTotalizacaoEmissorBase>();
            RaisePropertyChanged(() => Valor);
        }

        /// <summary>
        /// A null network is ignored. Otherwise the value returned by SomarValor on the network is
        /// stored, not the argument itself, and any stored restaurant callback receives the
        /// original argument.
        /// </summary>
        public void Adicionar(RedePosLocal redePosLocal)
        {
            if (redePosLocal == null) { return; }
            Redes.Add(redePosLocal.SomarValor(_valor));
            _callbackCartaoRestaurante?.Invoke(redePosLocal);
        }

        private System.Action<RedePosLocal> _callbackCartaoRestaurante;
        /// <summary>
        /// The callback stays stored after this call, so later plain Adicionar calls also invoke
        /// it.
        /// </summary>
        public void AdicionarCartaoPosRestaurante(RedePosLocal redePosLocal, System.Action<RedePosLocal> callback)
        {
            _callbackCartaoRestaurante = callback;
            Adicionar(redePosLocal);
        }

        #endregion

        #region EstruturaMVVM
        protected Seletor<IPainel> Seletor { get; set; }
        public IList<RedePosLocal> Redes { get; protected set; } = new List<RedePosLocal>();
        public IEmissorService EmissorService { get; protected set; }
        public override decimal Valor => Redes.Sum(x => x.Valor);
        public override string Especie => $"[ O ] {Descricao}";
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(7);
        public override int EspeciePagamentoPosicionar => 7;
        #endregion
        /// <summary>
        /// Resets each stored network before the base reset.
        /// </summary>
        public override void Zerar()
        {
            foreach (var redePosLocal in Redes)
            {
                redePosLocal.Zerar();
            }
            base.Zerar();
        }
    }
}
