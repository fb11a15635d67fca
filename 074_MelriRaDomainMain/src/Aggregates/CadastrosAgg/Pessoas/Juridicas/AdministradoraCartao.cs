/*
 * Holds a card administrator's networks, POS serial and establishment code, and looks up a fee by
 * network name. The constructor keeps the upper-cased network names in Redes and the supplied Rede
 * objects in _redesTaxas. RedesTaxas rebuilds one Rede per name from that stored list, and both
 * fee lookups search those rebuilt entries. The card and digital-wallet views copy entries
 * straight from _redesTaxas, so they need it set first.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas
{
    public class AdministradoraCartao
    {
        private IEnumerable<Rede> _redesTaxas;

        public AdministradoraCartao(IEnumerable<Rede> redes, string serialPos, string codigoEstabelecimento)
        {
            var listaRedes = redes.ToListEmptyWhenNull();
            // An empty network list is rejected here, before any property is set.
            AssertionConcern.AssertArgumentFalse(!listaRedes.Any(), string.Format(Messages.exception_Invalido, "Redes", GetType().Name));

            // Select is deferred, so the names are upper-cased again on each enumeration of Redes.
            Redes = listaRedes.Select(i => i.Descricao.ToUpper());
            RedesTaxas = listaRedes;
            SerialPos = serialPos.IsEmptyUseNull();
            CodigoEstabelecimento = codigoEstabelecimento.IsEmptyUseNull();
        }

        /// <summary>
        /// Leaves every property and _redesTaxas null until they are set.
        /// </summary>
        public AdministradoraCartao()
        {
        }

        public virtual IEnumerable<string> Redes { get; protected set; }

        public virtual IEnumerable<Rede> RedesTaxas
        {
            // Driven by Redes, not by _redesTaxas: an entry stored under a name missing from Redes
            // never appears here.
            get { return Redes.Select(ObterRede); }
            protected set { _redesTaxas = value; }
        }

        public virtual IEnumerable<Rede> RedesTaxasCartoes
        {
            get
            {
                var redesResult = new List<Rede>();

                foreach (var rede in _redesTaxas.Where(rede => !rede.CarteiraDigital))
                {
                    // Each copy keeps description, fees and the credit and debit flags; the wallet
                    // flag is not carried over.
                    redesResult.Add(Rede.Criar().ComDescricao(rede.Descricao).ComTaxas(rede.Taxas).ComIsCredito(rede.IsCredito).ComIsDebito(rede.IsDebito));
                }

                return redesResult;
            }
        }

        public virtual IEnumerable<Rede> RedesTaxasCarteirasDigitais
        {
            get
            {
                var redesResult = new List<Rede>();

                foreach (var rede in _redesTaxas.Where(rede => rede.CarteiraDigital))
                {
                    redesResult.Add(Rede.Criar().ComDescricao(rede.Descricao).ComTaxas(rede.Taxas).ComIsCredito(rede.IsCredito).ComIsDebito(rede.IsDebito));
                }

                return redesResult;
            }
        }

        public virtual string SerialPos { get; protected set; }

        public virtual string CodigoEstabelecimento { get; protected set; }

        /// <summary>
        /// Builds a fresh history snapshot on each read.
        /// </summary>
        public virtual AdministradoraCartaoHistorico AdministradoraCartaoHistorico => AdministradoraCartaoHistorico.Criar().ComCodigoEstabelecimento(CodigoEstabelecimento).ComSerialPos(SerialPos);

        public virtual Taxa ObterTaxa(string rede, bool debitoOuCarteiraDigital, int numeroParcelas)
        {
            // Substring match on the upper-cased descriptions, and the first hit wins: "visa"
            // becomes "VISA" and would also match "VISA ELECTRON". Returns null when no network
            // matches.
            var redeResult = RedesTaxas.FirstOrDefault(x => x.Descricao.Contains(rede.ToUpper()));
            return redeResult?.ObterTaxa(debitoOuCarteiraDigital, numeroParcelas);
        }

        public virtual Taxa ObterTaxa(string rede)
        {
            var redeResult = RedesTaxas.FirstOrDefault(x => x.Descricao.Contains(rede.ToUpper()));

            return redeResult?.ObterTaxa();
        }

        /// <summary>
        /// Replaces only the stored Rede list; Redes keeps the names from construction.
        /// </summary>
        public virtual void SetarRedesTaxas(IEnumerable<Rede> redesTaxas)
        {
            var redes = redesTaxas.ToListEmptyWhenNull();
            RedesTaxas = redes;
        }

        private Rede ObterRede(string rede)
        {
            // Fees come from the stored entry whose description equals the name exactly, or are
            // empty when there is none. The three flags come from the first entry matching while
            // ignoring case, or are false when there is none.
            var taxas = _redesTaxas?.FirstOrDefault(x => x.Descricao.Equals(rede))?.Taxas ?? Enumerable.Empty<Taxa>();
            return Rede.Criar().ComDescricao(rede).ComTaxas(taxas).ComCarteiraDigital(_redesTaxas?.FirstOrDefault(x => x.Descricao.ToUpper().Equals(rede.ToUpper()))?.CarteiraDigital ?? false).ComIsCredito(_redesTaxas?.FirstOrDefault(x => x.Descricao.ToUpper().Equals(rede.ToUpper()))?.IsCredito ?? false).ComIsDebito(_redesTaxas?.FirstOrDefault(x => x.Descricao.ToUpper().Equals(rede.ToUpper()))?.IsDebito ?? false);
        }
    }
}
