/*
 * Sums the interstate ICMS percentages found on a NotaFiscal's product items into a Registro2050.
 * A caller gets a builder from Criar, sets the invoice with ComNotaFiscal and then calls
 * CriarRegistro2050, which returns either no record or exactly one.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro2050Builder
    {
        private Registro2050Builder()
        {
        }


        private Registro2050Builder(NotaFiscal notafiscal)
        {
            this.NotaFiscal = notafiscal;
        }

       
        /// <summary>
        /// Copies only NotaFiscal into a new builder, so ComNotaFiscal returns a fresh instance
        /// while the builder it was called on keeps the same invoice too.
        /// </summary>
        protected virtual Registro2050Builder Build()
        {
            return new Registro2050Builder(this.NotaFiscal);
        }

        public static Registro2050Builder Criar()
        {
            return new Registro2050Builder();
        }

        public virtual Registro2050Builder ComNotaFiscal(NotaFiscal notafiscal)
        {
            this.NotaFiscal = notafiscal;
            return this.Build();
        }

        public virtual NotaFiscal NotaFiscal { get; protected set; }

        /// <summary>
        /// NotaFiscal must be set before this runs. For example, two product items whose
        /// percentages carry sending-state ICMS of 10 and 5 give one record whose origin value is
        /// 15.
        /// </summary>
        public virtual IEnumerable<Registro2050> CriarRegistro2050()
        {
            // This is a deferred query, so Any and each of the three Sum calls walk the items
            // again.
            var percentuaisV = NotaFiscal.Itens.OfType<Aggregates.MovimentacoesAgg.Itens.IItemDocumentoFiscalProduto>().Select(item => item.Percentual)
                .OfType<Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces.IPercentualInterestadual>();

            if (percentuaisV.Any() == false)
                return Enumerable.Empty<Registro2050>();

            var lista = new List<Registro2050>();

            lista.Add(Registro2050.Criar()
                .ComValorUfOrigem(percentuaisV.Sum(p => p.ValorICMSUFRemetente))
                .ComValorUfDestino(percentuaisV.Sum(p => p.ValorBaseCalculoUFDestinatario))
                .ComValorFcp(percentuaisV.Sum(p => p.ValorICMSFundoCombatePobreza)));

            return lista;
        }
    }
}
