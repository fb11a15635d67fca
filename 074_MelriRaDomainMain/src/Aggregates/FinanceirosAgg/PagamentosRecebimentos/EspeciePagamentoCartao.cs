/*
 * Card payment kind that stores the card type, the network name in Rede, the authorization code
 * and the administrator or bank as a Pessoa, and derives from them the values used in fiscal
 * documents and reports. ObterCodigoTipoBandeiraNfe turns the free-text Rede into a numeric brand
 * code by removing every space, lowercasing and testing keywords in a fixed order, where the first
 * match wins and 99 is the fallback. AdministradoraReferencia exposes the Pessoa id as text.
 * DescricaoRelatorio and TipoRelatorio build report labels from TipoCartao, Rede and the inherited
 * Codigo.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MongoDB.Bson;
using System;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public class EspeciePagamentoCartao : EspeciePagamento, IEspecieAdministradoraCartao
    {
        #region Virtual attributes

        /// <summary>
        /// Only the Debito value is labelled "débito" by DescricaoRelatorio; every other value is
        /// reported as credit.
        /// </summary>
        public virtual TipoCartao TipoCartao { get; protected set; }

        /// <summary>
        /// 01 - visa
        /// 02 - master card
        /// 03 - american express
        /// 04 - sorocred
        /// 05 - dinners club
        /// 06 - elo
        /// 07 - hipecard
        /// 08 - aura
        /// 09 – cabal
        /// 99 - outros
        /// </summary>
        public virtual string Rede { get; protected set; }

        /// <summary>
        /// Código de autorização da transação TEF
        /// </summary>
        public virtual string CodigoAutorizacaoTransacao { get; protected set; }

        /// <summary>
        /// Administradora ou banco
        /// </summary>
        public virtual CadastrosAgg.Pessoas.Pessoa Pessoa { get; protected set; }

        /// <summary>
        /// Identificação da administradora de cartao
        /// A RF irá criar um código pande cada administradora de cartão
        /// </summary>
        public virtual String AdministradoraReferencia
        {
            // Both branches give a non-null string: a missing Pessoa yields an empty string, and a
            // null from the helper is turned into an empty string by the ?? operator.
            get { return (Pessoa == null) ? String.Empty : HelperObjectId.ToStringEmptyWhenDefault(Pessoa.Id) ?? String.Empty; }
        }

        #endregion

        #region Virtual methods

        /// <summary>
        /// O código da bandeira do cartão (RS) é dada pelo código 
        /// na escriturção fiscal digital de acordo com a Instrução Normativa 81/2016 da RS
        /// </summary>
        /// <returns></returns>
        public virtual int ObterCodigoTipoBandeiraNfe()
        {
            // 99 is returned when Rede matches none of the keywords below.
            int bandeiraCartao = 99;
            // Each test uses the same normalized text, so "Diners Club" becomes "dinersclub" and
            // "Rede Compras" becomes "redecompras" before matching. Because Contains tests
            // substrings, the order of the branches decides the result.
            if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("visa"))
            {
                bandeiraCartao = 1;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("master"))
            {
                bandeiraCartao = 2;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("sorocred"))
            {
                bandeiraCartao = 4;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("dinersclub"))
            {
                bandeiraCartao = 5;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("elo")
                && !HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("alelo"))
            {
                // "alelo" contains "elo", so those names are excluded here and fall through to
                // code 10. For example, "Alelo Refeicao" becomes "alelorefeicao", which skips this
                // branch and returns 10.
                bandeiraCartao = 6;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("hipercard"))
            {
                // "hipercard" is tested before the shorter "hiper", so "Hipercard" gets 7. A name
                // containing only "hiper" gets 17.
                bandeiraCartao = 7;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("aura"))
            {
                bandeiraCartao = 8;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("cabal"))
            {
                bandeiraCartao = 9;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("alelo"))
            {
                bandeiraCartao = 10;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("banescard"))
            {
                bandeiraCartao = 11;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("calcard"))
            {
                bandeiraCartao = 12;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("credz"))
            {
                bandeiraCartao = 13;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("discover"))
            {
                bandeiraCartao = 14;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("goodcard"))
            {
                bandeiraCartao = 15;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("greencard"))
            {
                bandeiraCartao = 16;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("hiper"))
            {
                bandeiraCartao = 17;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("jcb"))
            {
                bandeiraCartao = 18;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("mais"))
            {
                bandeiraCartao = 19;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("maxvan"))
            {
                bandeiraCartao = 20;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("policard"))
            {
                bandeiraCartao = 21;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("redecompras"))
            {
                bandeiraCartao = 22;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("sodexo"))
            {
                bandeiraCartao = 23;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("valecard"))
            {
                bandeiraCartao = 24;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("verocheque"))
            {
                bandeiraCartao = 25;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("vr"))
            {
                // Any name still unmatched that contains the letters "vr" anywhere gets 26.
                bandeiraCartao = 26;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("ticket"))
            {
                bandeiraCartao = 27;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("american"))
            {
                // American Express is tested last under two spellings, both giving 3. A name that
                // also contains an earlier keyword gets that earlier code. "American Express"
                // becomes "americanexpress", matches nothing earlier, and returns 3.
                bandeiraCartao = 3;
            }
            else if (HelperString.LimparTodosOsEspacos(Rede).ToLower().Contains("amex"))
            {
                bandeiraCartao = 3;
            }

            return bandeiraCartao;
        }

        #endregion

        #region Virtual attributes

        public virtual string DescricaoRelatorio
        {
            get
            {
                // For example, Rede "Visa" gives "Visa crédito" unless TipoCartao is Debito, in
                // which case it gives "Visa débito".
                return TipoCartao != TipoCartao.Debito ?
                    string.Format("{0} crédito", Rede) : string.Format("{0} débito", Rede);
            }
        }

        public virtual string TipoRelatorio
        {
            get
            {
                // Codigo comes from the base class. Only the value 7 gives the POS label.
                return Codigo == 7 ? "Cartão POS" : "Cartão";
            }
        }

        #endregion
    }
}
