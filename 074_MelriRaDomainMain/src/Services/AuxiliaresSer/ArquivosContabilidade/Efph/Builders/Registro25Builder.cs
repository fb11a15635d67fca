/*
 * Builds the IPI summary record (Registro25) for a set of document items by summing their taxed
 * and untaxed IPI values. Start with Criar, set the items with ComItens, then call CriaRegistro25.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro25Builder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro25Builder()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Registro25Builder(IEnumerable<IItemDocumentoAuxiliarProduto> itens)
        {
            Itens = itens;
        }

        public virtual IEnumerable<IItemDocumentoAuxiliarProduto> Itens { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Registro25Builder Build()
        {
            // Returns a fresh builder holding the same item sequence, so the caller can chain from
            // either instance.
            return new Registro25Builder(Itens);
        }

        /// <summary>
        /// Cria uma instância da classe Registro25Builder.
        /// </summary>
        /// <returns>Instância da classe <see cref="Registro25Builder"/></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Registro25Builder Criar()
        {
            return new Registro25Builder();
        }

        /// <summary>
        /// Define os itens do documento fiscal
        /// </summary>
        /// <param name="itens">Itens.</param>
        /// <returns>
        /// Instância da classe <see cref="Registro25Builder"/>
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro25Builder ComItens(IEnumerable<IItemDocumentoAuxiliarProduto> itens)
        {
            // The items are stored on this instance as well as on the returned copy, so
            // CriaRegistro25 works on either; without this call Itens stays null and the LINQ sums
            // throw.
            Itens = itens;
            return Build();
        }

        /// <summary>
        /// Cria o registro25.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Registro25 CriaRegistro25()
        {
            // An item adds 0 when To gives null; e.g. two taxed items with bases 100 and 50 give
            // 150.
            var retorno = Registro25.Criar()
                                    .ComBaseCalculo(Itens.Sum(x => x.IPI.To<IIPITributado>()?.ValorBaseCalculo ?? 0));

            // The rate comes only from the first taxed item and is not averaged; it is 0 when no
            // item is taxed.
            var primeiroItemIpiTributado = Itens.FirstOrDefault(x => x.IPI.Is<IIPITributado>())?.IPI.To<IIPITributado>();

            // Untaxed items (IPINaoTributado) add their TotalLiquido to the exempt amount; Outras
            // is fixed at 0, and the IPI value and total IPI use the same sum.
            return retorno.ComAliquota(primeiroItemIpiTributado?.PercentualIpi ?? 0)
                          .ComValorIpi(Itens.Sum(x => x.IPI.To<IIPITributado>()?.Valor ?? 0))
                          .ComIsentas(Itens.Where(x => x.IPI.Is<IPINaoTributado>()).Sum(x => x.TotalLiquido))
                          .ComOutras(0)
                          .ComValorTotalIpi(Itens.Sum(x => x.IPI.To<IIPITributado>()?.Valor ?? 0));
        }
    }
}
