/*
 * Holds one transport unit's type code, identifier, seal list, cargo units and prorated quantity,
 * and doubles as its own fluent builder. Criar returns an empty instance, each Com method sets one
 * property on that same instance and returns it so calls can chain, and Build copies the current
 * values into a new instance through the private constructor. The setters are protected, so
 * outside code changes values only through the Com methods. The sequences are stored by reference,
 * not copied.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal 
{
    using MelriRa.Domain.Main.Factories.Movimentacoes;
    using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;
    using System.Collections.Generic;

    public class UnidadeTransporte
    {
        /// <summary>
        /// Any int is accepted as the type code; no range is checked here.
        /// </summary>
        public virtual int TipoUnidadeTransporte { get; protected set; }
        public virtual string IdentificacaoUnidadeTransporte { get; protected set; }
        /// <summary>
        /// Keeps the caller's sequence; a lazy sequence is enumerated again each time this property
        /// is read.
        /// </summary>
        public virtual IEnumerable<string> LacresUnidadeTransporte { get; protected set; }
        public virtual IEnumerable<UnidadeCarga> UnidadesCarga { get; protected set; }

        public virtual decimal QuantidadeRateadaUnidadeTransporte { get; protected set; }

        public static UnidadeTransporte Criar()
        {
            return new UnidadeTransporte();
        }

        public virtual UnidadeTransporte ComTipoUnidadeTransporte(int tipounidadetransporte)
        {
            this.TipoUnidadeTransporte = tipounidadetransporte;

            return this;
        }

        public virtual UnidadeTransporte ComIdentificacaoUnidadeTransporte(string identificacaounidadetransporte)
        {
            this.IdentificacaoUnidadeTransporte = identificacaounidadetransporte;

            return this;
        }

        public virtual UnidadeTransporte ComLacresUnidadeTransporte(IEnumerable<string> lacresunidadetransporte)
        {
            LacresUnidadeTransporte = lacresunidadetransporte;

            return this;
        }

        public virtual UnidadeTransporte ComUnidadesCarga(IEnumerable<UnidadeCarga> unidadescarga)
        {
            UnidadesCarga = unidadescarga;

            return this;
        }

        public virtual UnidadeTransporte ComQuantidadeRateadaUnidadeTransporte(decimal quantidaderateadaunidadetransporte)
        {
            this.QuantidadeRateadaUnidadeTransporte = quantidaderateadaunidadetransporte;

            return this;
        }

        /// <summary>
        /// The result is a separate object, so later Com calls on the builder leave it unchanged,
        /// though both still share the same seal and cargo sequences.
        /// </summary>
        public virtual UnidadeTransporte Build()
        {
            return new UnidadeTransporte(TipoUnidadeTransporte, IdentificacaoUnidadeTransporte, LacresUnidadeTransporte, UnidadesCarga, QuantidadeRateadaUnidadeTransporte);
        }

        /// <summary>
        /// Reached only through Criar, which gives all defaults: type 0, null identifier and
        /// sequences, quantity 0.
        /// </summary>
        private UnidadeTransporte()
        {
        }

        private UnidadeTransporte(int tipounidadetransporte, string identificacaounidadetransporte, IEnumerable<string> lacresunidadetransporte, IEnumerable<UnidadeCarga> unidadescarga, decimal quantidaderateadaunidadetransporte)
        {
            this.TipoUnidadeTransporte = tipounidadetransporte;
            this.IdentificacaoUnidadeTransporte = identificacaounidadetransporte;
            this.LacresUnidadeTransporte = lacresunidadetransporte;
            this.UnidadesCarga = unidadescarga;
            this.QuantidadeRateadaUnidadeTransporte = quantidaderateadaunidadetransporte;
        }
    }
}
