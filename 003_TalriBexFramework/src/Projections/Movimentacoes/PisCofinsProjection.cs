/*
 * Maps a framework PIS/COFINS tax line, entry or exit, to a domain IPISCOFINS. The
 * calculadoPeloSistema flag chooses between two results. The system-calculated result holds CST,
 * rate, base percentage, unit value and revenue-nature code. The typed result also copies the base
 * and tax amounts plus the ST base and the ST amount. Both paths cast the item to an entry first,
 * then to an exit, and read the same properties from either.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Federais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class PisCofinsProjection
    {
        /// <summary>
        /// Example: with false and an entry item whose ValorBaseCalculoSt is 50 and whose ValorSt
        /// is 5, the result keeps both values. With true, all four typed amounts are dropped and
        /// only codes and rates remain.
        /// </summary>
        public static IPISCOFINS Morfar(this IPisCofinsItem pisCofinsItem, bool calculadoPeloSistema)
        {
            if (!calculadoPeloSistema)
            {
                return MorfarDigitado(pisCofinsItem);
            }

            return MorfarCalculadoPeloSistema(pisCofinsItem);
        }
        
        private static IPISCOFINS MorfarCalculadoPeloSistema(IPisCofinsItem pisCofinsItem)
        {
            var pisCofinsItemEnc = pisCofinsItem as PisCofinsItemEntrada;
            var pisCofinsItemSaida = pisCofinsItem as PisCofinsItemSaida;

            if (pisCofinsItemEnc != null)
            {
                return SetarCalculadoPeloSistema(pisCofinsItemEnc.CodigoCst, pisCofinsItemEnc.Percentual, pisCofinsItemEnc.PercentualBaseCalculo, pisCofinsItemEnc.ValorUnidade, pisCofinsItemEnc.CodigoNaturezaReceita);
            }
            else if (pisCofinsItemSaida != null)
            {
                return SetarCalculadoPeloSistema(pisCofinsItemSaida.CodigoCst, pisCofinsItemSaida.Percentual, pisCofinsItemSaida.PercentualBaseCalculo, pisCofinsItemSaida.ValorUnidade, pisCofinsItemSaida.CodigoNaturezaReceita);
            }
            // An item of any other IPisCofinsItem implementation yields null, and Morfar passes
            // that null on to its caller.
            return null;
        }

        /// <summary>
        /// Unlike the IPI projection, the typed path here is declared directly as IPISCOFINS, so
        /// both paths share one return type.
        /// </summary>
        private static IPISCOFINS MorfarDigitado(IPisCofinsItem pisCofinsItem)
        {
            var pisCofinsItemEnc = pisCofinsItem as PisCofinsItemEntrada;
            var pisCofinsItemSaida = pisCofinsItem as PisCofinsItemSaida;

            if (pisCofinsItemEnc != null)
            {
                return SetarDigitado(pisCofinsItemEnc.CodigoCst, pisCofinsItemEnc.Percentual, pisCofinsItemEnc.PercentualBaseCalculo, pisCofinsItemEnc.ValorUnidade, pisCofinsItemEnc.CodigoNaturezaReceita, pisCofinsItemEnc.ValorBaseCalculo, pisCofinsItemEnc.Valor, pisCofinsItemEnc.ValorBaseCalculoSt, pisCofinsItemEnc.ValorSt);
            }
            else if (pisCofinsItemSaida != null)
            {
                return SetarDigitado(pisCofinsItemSaida.CodigoCst, pisCofinsItemSaida.Percentual, pisCofinsItemSaida.PercentualBaseCalculo, pisCofinsItemSaida.ValorUnidade, pisCofinsItemSaida.CodigoNaturezaReceita, pisCofinsItemSaida.ValorBaseCalculo, pisCofinsItemSaida.Valor, pisCofinsItemSaida.ValorBaseCalculoSt, pisCofinsItemSaida.ValorSt);
            }
            return null;
        }
        
        /// <summary>
        /// The rate comes before the base percentage here, the reverse of the IPI projection. The
        /// callers above pass Percentual and then PercentualBaseCalculo to match this order.
        /// </summary>
        private static IPISCOFINS SetarCalculadoPeloSistema(int codigoCst, decimal percentual, decimal percentualBaseCalculo, decimal valorUnidade, int codigoNaturezaReceita)
            => FluentFactory<PISCOFINSFactory>.Init()
                .SetarCodigoCSTPISCOFINS(codigoCst)
                .SetarPercentual(percentual)
                .SetarPercentualBaseCalculo(percentualBaseCalculo)
                .SetarValorUnidade(valorUnidade)
                .SetarCodigoNaturezaReceita(codigoNaturezaReceita)
                .Criar();

        /// <summary>
        /// The nine arguments are the five system-calculated values followed by base, value, ST
        /// base and ST value, in that order. Swapping any two decimals would still compile but
        /// would store the amounts in the wrong fields.
        /// </summary>
        private static IPISCOFINS SetarDigitado(int codigoCst, decimal percentual, decimal percentualBaseCalculo, decimal valorUnidade, int codigoNaturezaReceita, decimal valorBaseCalculo, decimal valor, decimal valorBaseCalculoSt, decimal valorSt)
            => FluentFactory<PISCOFINSDigitadoFactory>.Init()
                .SetarCodigoCSTPISCOFINS(codigoCst)
                .SetarPercentual(percentual)
                .SetarPercentualBaseCalculo(percentualBaseCalculo)
                .SetarValorUnidade(valorUnidade)
                .SetarCodigoNaturezaReceita(codigoNaturezaReceita)
                .SetarValorBaseCalculoPisCofins(valorBaseCalculo)
                .SetarValorPisCofins(valor)
                .SetarValorBaseCalculoPisCofinsST(valorBaseCalculoSt)
                .SetarValorPisCofinsST(valorSt)
                .Criar();
    }
}
