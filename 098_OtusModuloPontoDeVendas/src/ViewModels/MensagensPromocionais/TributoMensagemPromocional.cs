/*
 * Builds the approximate-tax line of the receipt from the fiscal document items, with index 7. The
 * public constructor stores the items and adds one line composed from the federal, state and
 * municipal totals and from the NCM key source of the first item.
 */
using Otus.Modulo.PontoDeVendas.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    public class TributoMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        private readonly IEnumerable<ItemDocumentoFiscal> _itens;

        private TributoMensagemPromocional()
        {
            // Construtor privado
        }

        /// <summary>
        /// _itens is assigned inside the argument so that the total properties read by
        /// MontarMensagem already see the items.
        /// </summary>
        public TributoMensagemPromocional(IEnumerable<ItemDocumentoFiscal> itens) =>
            AdicionarLinha(MontarMensagem(_itens = itens));

        public int Indice => 7;

        public decimal TotalTributos => _itens.Sum(x => x.TotalTributos);

        public decimal TotalTributosMunicipais => _itens.Sum(x => x.TotalTributosMunicipais);

        public decimal TotalTributosEstaduais => _itens.Sum(x => x.TotalTributosEstaduais);

        public string FonteChaveNcm => _itens.FirstOrDefault()?.FonteNcm;

        public static TributoMensagemPromocional Criar() => new TributoMensagemPromocional();

        public TributoMensagemPromocional ComItensDocumentoFiscal(IEnumerable<ItemDocumentoFiscal> itens) => new TributoMensagemPromocional(itens);

        private string MontarMensagem(IEnumerable<ItemDocumentoFiscal> itens)
        {
            var mensagem = $"Trib Aprox {CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol}: ";

            // Zero totals are left out: with Fed 1.50, Est 0 and Mun 0.30 the line reads "Trib
            // Aprox ", the currency symbol, ": Fed 1.50 Mun 0.30 F:" and then the source, in the
            // current culture's number format.
            if (TotalTributos > 0)
                mensagem += $"Fed {TotalTributos:n2} ";

            if (TotalTributosEstaduais > 0)
                mensagem += $"Est {TotalTributosEstaduais:n2} ";

            if (TotalTributosMunicipais > 0)
                mensagem += $"Mun {TotalTributosMunicipais:n2} ";

            // Needs at least one item whose FonteNcm is not null, since TrimEnd is called on it.
            mensagem += $"F:{FonteChaveNcm.TrimEnd()}";

            return mensagem;
        }
    }
}
