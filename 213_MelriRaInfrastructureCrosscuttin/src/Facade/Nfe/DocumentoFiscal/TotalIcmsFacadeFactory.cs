/*
 * Collects the monetary and quantity totals of an invoice's tax total group through chained
 * setters, then hands them all to a new TotalIcmsFacade in Criar. Each Setar method overwrites one
 * private field and returns the same factory, so calls can be chained in any order and a repeated
 * call keeps only the last value. Fields never set stay at decimal zero. Criar reads the fields
 * without clearing them, so one factory can produce several facades, each reflecting the values
 * set up to that call.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// No value is validated: negative, zero or very large decimals pass through to the facade
    /// unchanged.
    /// </summary>
    public class TotalIcmsFacadeFactory
    {
        /// <summary>
        /// Fields are declared in the same order Criar passes them, which keeps the positional
        /// argument list easy to check against this list.
        /// </summary>
        private Decimal _valorBaseCalculo;
        private Decimal _valorBaseCalculoSt;
        private Decimal _valorCofins;
        private Decimal _valorDesconto;
        private Decimal _valorFrete;
        private Decimal _valorFundoCombatePobrezaUfDestinatario;
        private Decimal _valorIcms;
        private Decimal _valorIcmsDesonerado;
        private Decimal _valorIcmsUfDestinatario;
        private Decimal _valorImpostoImportacao;
        private Decimal _valorIcmsUfRemetente;
        private Decimal _valorIpi;
        private Decimal _valorNotaFiscal;
        private Decimal _valorOutrasDespesas;
        private Decimal _valorPis;
        private Decimal _valorProdutos;
        private Decimal _valorSt;
        private Decimal _valorSeguro;
        private Decimal _valorTotalTributos;
        private Decimal _valorFundoCombatePobreza;
        private Decimal _valorFundoCombatePobrezaST;
        private Decimal _valorFundoCombatePobrezaSTRetido;
        private Decimal _valorIpiDevolvido;
        private Decimal _valorMonofasico;
        private Decimal _valorMonofasicoRetido;
        private Decimal _valorMonofasicoRetidoAnteriormente;
        /// <summary>
        /// The three quantity fields hold amounts rather than money, but they share the decimal
        /// type and the same zero default as the values above.
        /// </summary>
        private Decimal _quantidadeTributada;
        private Decimal _quantidadeTributadaRetidaAnteriormente;
        private Decimal _quantidadeTributadaRetida;

        /// <summary>
        /// Assigns and returns this; like every setter below, it does no rounding, so the precision
        /// given here is the precision handed to the facade.
        /// </summary>
        public TotalIcmsFacadeFactory SetarValorBaseCalculo(Decimal valorBaseCalculo)
        {
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorBaseCalculoSt(Decimal valorBaseCalculoSt)
        {
            _valorBaseCalculoSt = valorBaseCalculoSt;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorCofins(Decimal valorCofins)
        {
            _valorCofins = valorCofins;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorDesconto(Decimal valorDesconto)
        {
            _valorDesconto = valorDesconto;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorFrete(Decimal valorFrete)
        {
            _valorFrete = valorFrete;
            return this;
        }

        /// <summary>
        /// Stored independently of SetarValorFundoCombatePobreza and its ST variants; each of these
        /// four setters fills its own field.
        /// </summary>
        public TotalIcmsFacadeFactory SetarValorFundoCombatePobrezaUfDestinatario(Decimal valorFundoCombatePobrezaUfDestinatario)
        {
            _valorFundoCombatePobrezaUfDestinatario = valorFundoCombatePobrezaUfDestinatario;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorIcms(Decimal valorIcms)
        {
            _valorIcms = valorIcms;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorIcmsDesonerado(Decimal valorIcmsDesonerado)
        {
            _valorIcmsDesonerado = valorIcmsDesonerado;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorIcmsUfDestinatario(Decimal valorIcmsUfDestinatario)
        {
            _valorIcmsUfDestinatario = valorIcmsUfDestinatario;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorImpostoImportacao(Decimal valorImpostoImportacao)
        {
            _valorImpostoImportacao = valorImpostoImportacao;
            return this;
        }

        /// <summary>
        /// Writes a field separate from the destination value set above; setting one leaves the
        /// other at its previous value, zero if never set.
        /// </summary>
        public TotalIcmsFacadeFactory SetarValorIcmsUfRemetente(Decimal valorIcmsUfRemetente)
        {
            _valorIcmsUfRemetente = valorIcmsUfRemetente;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorIpi(Decimal valorIpi)
        {
            _valorIpi = valorIpi;
            return this;
        }

        /// <summary>
        /// The invoice total is stored as given: nothing in this factory adds up products, freight,
        /// insurance, discounts or taxes from the other setters, so a caller that changes any of
        /// those must set this again.
        /// </summary>
        public TotalIcmsFacadeFactory SetarValorNotaFiscal(Decimal valorNotaFiscal)
        {
            _valorNotaFiscal = valorNotaFiscal;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorOutrasDespesas(Decimal valorOutrasDespesas)
        {
            _valorOutrasDespesas = valorOutrasDespesas;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorPis(Decimal valorPis)
        {
            _valorPis = valorPis;
            return this;
        }

        /// <summary>
        /// Like the invoice total, the products value is not derived from item data here; it is
        /// whatever the last call passed.
        /// </summary>
        public TotalIcmsFacadeFactory SetarValorProdutos(Decimal valorProdutos)
        {
            _valorProdutos = valorProdutos;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorSt(Decimal valorSt)
        {
            _valorSt = valorSt;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorSeguro(Decimal valorSeguro)
        {
            _valorSeguro = valorSeguro;
            return this;
        }

        /// <summary>
        /// Also taken as given rather than summed from the individual tax fields.
        /// </summary>
        public TotalIcmsFacadeFactory SetarValorTotalTributos(Decimal valorTotalTributos)
        {
            _valorTotalTributos = valorTotalTributos;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorFundoCombatePobreza(Decimal valorFundoCombatePobreza)
        {
            _valorFundoCombatePobreza = valorFundoCombatePobreza;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorFundoCombatePobrezaST(Decimal valorFundoCombatePobrezaST)
        {
            _valorFundoCombatePobrezaST = valorFundoCombatePobrezaST;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorFundoCombatePobrezaSTRetido(Decimal valorFundoCombatePobrezaSTRetido)
        {
            _valorFundoCombatePobrezaSTRetido = valorFundoCombatePobrezaSTRetido;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorIpiDevolvido(Decimal valorIpiDevolvido)
        {
            _valorIpiDevolvido = valorIpiDevolvido;
            return this;
        }

        /// <summary>
        /// The three monofasico values and the three quantities below are plain overwrites too; a
        /// facade created before they are set carries zeros for them.
        /// </summary>
        public TotalIcmsFacadeFactory SetarValorMonofasico(Decimal valorMonofasico)
        {
            _valorMonofasico = valorMonofasico;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorMonofasicoRetido(Decimal valorMonofasicoRetido)
        {
            _valorMonofasicoRetido = valorMonofasicoRetido;
            return this;
        }

        public TotalIcmsFacadeFactory SetarValorMonofasicoRetidoAnteriormente(Decimal valorMonofasicoRetidoAnteriormente)
        {
            _valorMonofasicoRetidoAnteriormente = valorMonofasicoRetidoAnteriormente;
            return this;
        }

        /// <summary>
        /// Quantities default to zero like the values; nothing here ties them to the monofasico
        /// amounts above.
        /// </summary>
        public TotalIcmsFacadeFactory SetarQuantidadeTributada(Decimal quantidadeTributada)
        {
            _quantidadeTributada = quantidadeTributada;
            return this;
        }

        public TotalIcmsFacadeFactory SetarQuantidadeTributadaRetidaAnteriormente(Decimal quantidadeTributadaRetidaAnteriormente)
        {
            _quantidadeTributadaRetidaAnteriormente = quantidadeTributadaRetidaAnteriormente;
            return this;
        }

        public TotalIcmsFacadeFactory SetarQuantidadeTributadaRetida(Decimal quantidadeTributadaRetida)
        {
            _quantidadeTributadaRetida = quantidadeTributadaRetida;
            return this;
        }

        /// <summary>
        /// All 29 values are passed positionally and every one is a decimal, so swapping two
        /// arguments here would still compile and silently move one total into another's slot. Each
        /// call creates a new facade, and the factory's fields are left untouched.
        /// </summary>
        public ITotalICMSFacade Criar()
        {
            return new TotalIcmsFacade(
                _valorBaseCalculo, _valorBaseCalculoSt, _valorCofins, _valorDesconto, _valorFrete, _valorFundoCombatePobrezaUfDestinatario,
                _valorIcms, _valorIcmsDesonerado, _valorIcmsUfDestinatario, _valorImpostoImportacao, _valorIcmsUfRemetente, _valorIpi,
                _valorNotaFiscal, _valorOutrasDespesas, _valorPis, _valorProdutos, _valorSt, _valorSeguro, _valorTotalTributos,
                _valorFundoCombatePobreza, _valorFundoCombatePobrezaST, _valorFundoCombatePobrezaSTRetido, _valorIpiDevolvido,
                _valorMonofasico, _valorMonofasicoRetido, _valorMonofasicoRetidoAnteriormente,
                _quantidadeTributada, _quantidadeTributadaRetidaAnteriormente, _quantidadeTributadaRetida);
        }
    }
}
