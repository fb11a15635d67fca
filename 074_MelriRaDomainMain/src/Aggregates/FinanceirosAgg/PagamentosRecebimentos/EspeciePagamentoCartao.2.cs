/*
 * A card payment kind that records the card type, the network name, the authorization code and a
 * linked person. It derives a numeric code and report labels from those values. The constructor
 * picks code 7 with "Cartão POS" when cartaoPos is true, and code 2 with "Cartão" otherwise;
 * TipoRelatorio reads that code back. ObterCodigoTipoBandeiraNfe maps the free-text Rede to a
 * number by substring matching. AdministradoraReferencia exposes the person's Id as text.
 */
using System;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using TipoCartaoEnum = MelriRa.Infrastructure.Crosscutting.Enum.TipoCartao;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public class EspeciePagamentoCartao : EspeciePagamento, IEspecieAdministradoraCartao
    {
        /// <summary>
        /// Both POS and non-POS cards pass a new Recebimentos Cartao value object, so only the code
        /// and description differ between them.
        /// </summary>
        public EspeciePagamentoCartao(
            bool cartaoPos,
            TipoCartaoEnum tipoCartao,
            string rede,
            string codigoAutorizacaoTransacao,
            Pessoa pessoa): base(new MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos.Cartao(), cartaoPos ? 7 : 2, cartaoPos ? "Cartão POS" : "Cartão",true)
        {
            TipoCartao = tipoCartao;
            Rede = rede;
            CodigoAutorizacaoTransacao = codigoAutorizacaoTransacao;
            Pessoa = pessoa;
        }

        public virtual TipoCartaoEnum TipoCartao { get; protected set; }
        public virtual string Rede { get; protected set; }
        public virtual string CodigoAutorizacaoTransacao { get; protected set; }
        public virtual Pessoa Pessoa { get; protected set; }

        public virtual string AdministradoraReferencia
        {
            get
            {
                // This returns an empty string when Pessoa is null or is not an EntityBase.
                // Otherwise it returns ToStringEmptyWhenDefault applied to its Id, and a null
                // result from that also becomes an empty string.
                return (Pessoa as EntityBase)?.Id.ToStringEmptyWhenDefault() ?? string.Empty;
            }
        }

        /// <summary>
        /// Each check runs on Rede with all spaces removed and lower-cased, in order, and the first
        /// match wins. For example, "Master Card" becomes "mastercard" and returns 2.
        /// </summary>
        public virtual int ObterCodigoTipoBandeiraNfe()
        {
            if (Rede.LimparTodosOsEspacos().ToLower().Contains("visa"))
                return 1;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("master"))
                return 2;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("sorocred"))
                return 4;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("dinersclub"))
                return 5;

            // "alelo" contains "elo", so it is excluded here and reaches the check that returns
            // 10.
            if (Rede.LimparTodosOsEspacos().ToLower().Contains("elo") &&
                !Rede.LimparTodosOsEspacos().ToLower().Contains("alelo"))
                return 6;

            // "hipercard" is tested before the shorter key "hiper", so "Hiper Card" returns 7
            // rather than 17.
            if (Rede.LimparTodosOsEspacos().ToLower().Contains("hipercard"))
                return 7;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("aura"))
                return 8;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("cabal"))
                return 9;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("alelo"))
                return 10;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("banescard"))
                return 11;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("calcard"))
                return 12;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("credz"))
                return 13;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("discover"))
                return 14;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("goodcard"))
                return 15;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("greencard"))
                return 16;

            // This is reached only when no earlier key matched. For example, "Hiper" returns 17.
            if (Rede.LimparTodosOsEspacos().ToLower().Contains("hiper"))
                return 17;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("jcb"))
                return 18;

            // Short keys like this one match anywhere in the cleaned name. For example, "Mais
            // Card" becomes "maiscard" and returns 19 if no earlier key matched.
            if (Rede.LimparTodosOsEspacos().ToLower().Contains("mais"))
                return 19;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("maxvan"))
                return 20;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("policard"))
                return 21;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("redecompras"))
                return 22;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("sodexo"))
                return 23;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("valecard"))
                return 24;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("verocheque"))
                return 25;

            // The two-letter key "vr" matches any remaining name that contains those letters in
            // sequence.
            if (Rede.LimparTodosOsEspacos().ToLower().Contains("vr"))
                return 26;

            if (Rede.LimparTodosOsEspacos().ToLower().Contains("ticket"))
                return 27;

            // "american" and "amex" are tested last, so a name that also contains an earlier key
            // gets that key's code. 99 means no key matched.
            return (Rede.LimparTodosOsEspacos().ToLower().Contains("american") || Rede.LimparTodosOsEspacos().ToLower().Contains("amex")) ? 3 : 99;
        }

        public virtual string DescricaoRelatorio
        {
            // Any TipoCartao other than Debito is labeled crédito. For example, Rede "RedeA" with
            // Debito gives "RedeA débito".
            get { return TipoCartao == TipoCartaoEnum.Debito ? Rede + " débito" : Rede + " crédito"; }
        }

        public virtual string TipoRelatorio
        {
            // This relies on the code chosen in the constructor, where 7 means POS.
            get { return base.Codigo == 7 ? "Cartão POS" : "Cartão"; }
        }
    }
}
