/*
 * Picks the interstate ICMS rate for an item from its merchandise origin and the UF codes of the
 * issuing company and the recipient. It also maps a date's year to a sharing percentage.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public static class PercentualInterestadualService
    {
        /// <summary>
        /// A new list is built on every access.
        /// </summary>
        private static IEnumerable<int> UfsOrigemReducao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new List<int> { 43, 42, 41, 35, 31, 33 }; }
        }

        private static IEnumerable<int> UfsDestinoReducao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new List<int> { 32, 29, 28, 27, 26, 25, 24, 23, 22, 21, 13, 14, 16, 15, 17, 11, 51, 50, 52, 53, 12 }; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal ObterPercentualInterestadual(IItemDocumentoAuxiliarProduto item)
        {
            AssertionConcern.AssertArgumentNotNull(item, Messages.exception_NaoPodeSerNulo);

            // Foreign origin returns 4 before any address is read, so such items need no company
            // or recipient address.
            if (HelperObject.Is<IOrigemEstrangeira>(item.Percentual.OrigemMercadoria))
                return 4;

            var origem = item.Empresa.EnderecoPrincipal.Municipio.Uf.CodigoIbge;
            var destino = item.Destinatario.EnderecoPrincipal.Municipio.Uf.CodigoIbge;

            // Both conditions must hold. Origin code 35 with destination 29 gives 7, and origin 29
            // gives 12 whatever the destination.
            if (UfsOrigemReducao.Any(x => x == origem) && UfsDestinoReducao.Any(y => y == destino))
                return 7;
          
            return 12;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal ObterPercentualPartilha(DateTime data) {

            // Only the year counts. The three listed years give 40, 60 and 80, and any other year,
            // earlier or later, gives 100.
            switch (data.Year)
            {
                case 2016:
                    return 40;
                case 2017:
                    return 60;
                case 2018:
                    return 80;
                default:
                    return 100; 
            }
            
        }
    }
}
