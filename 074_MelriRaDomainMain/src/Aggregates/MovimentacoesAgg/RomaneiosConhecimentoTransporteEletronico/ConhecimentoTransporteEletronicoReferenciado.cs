/*
 * Holds a snapshot of a referenced electronic transport document: number, series, emission time,
 * the service taker's name, municipality and neighbourhood, an ObjectId reference and a total.
 * Every property has a protected setter, so outside code can fill it only through the
 * eight-argument constructor. ConhecimentoTransporteEletronicoReferenciadoFactory builds instances
 * this way. The parameterless constructor leaves every property at its type default.
 */
using System;
using System.Runtime.CompilerServices;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;


namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RomaneiosConhecimentoTransporteEletronico
{
    //------------------------------------------------------------------------------

    public class ConhecimentoTransporteEletronicoReferenciado
    {
        public virtual Int64 Numero { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        //------------------------------------------------------------------

        public virtual String Serie { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual DateTime DataHoraEmissao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        // Tomador de serviço

        public virtual String NomeTomador { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual String MunicipioTomador { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual String BairroTomador { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        //-------------------------------------------------------------------------------

        public virtual ObjectId ConhecimentoTransporteEletronicoReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual Decimal Total { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        //===============================================================================

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConhecimentoTransporteEletronicoReferenciado(Int64 numero, String serie, DateTime dataHoraEmissao, String nomeTomador, String municipioTomador, String bairroTomador, 
            ObjectId conhecimentoTransporteEletronicoReferencia, Decimal total)
        {
            // The arguments are copied without checks, so null strings, a zero total or a default
            // DateTime are stored exactly as given.
            this.Numero = numero;
            this.Serie = serie;
            this.DataHoraEmissao = dataHoraEmissao;
            this.NomeTomador = nomeTomador;
            this.MunicipioTomador = municipioTomador;
            this.BairroTomador = bairroTomador;
            this.ConhecimentoTransporteEletronicoReferencia = conhecimentoTransporteEletronicoReferencia;
            this.Total = total;
        }

        /// <summary>
        /// Sets nothing, so Numero and Total stay 0, the strings stay null and DataHoraEmissao
        /// stays DateTime.MinValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConhecimentoTransporteEletronicoReferenciado()
        {
        }
    }

    //------------------------------------------------------------------------------
}
