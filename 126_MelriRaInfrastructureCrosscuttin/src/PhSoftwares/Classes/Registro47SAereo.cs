/*
 * A Registro47S variant that adds aircraft identification, flight number, tariff type, taxed
 * weight and four fee amounts to the fields its base holds. Every ComX call sets one field on the
 * current instance and then returns a new Registro47SAereo built from all current values, so both
 * the called object and the returned one hold the change. ObterLinha makes the record's text by
 * appending these fields in fixed widths after base.ObterLinha().
 */
using System.Collections.Generic;

using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro47SAereo : Registro47S<Registro47SAereo>
    {
        public Registro47SAereo()
        {
        }

        /// <summary>
        /// Registros48 and Registros49 come before the own fields here, as in Registro47SMultimodal
        /// but unlike Registro47SAquaviario and Registro47SRodoviario. Build must pass its
        /// arguments in this same order.
        /// </summary>
        public Registro47SAereo(
            TipoCte tipoCte,
            string chaveCteReferenciado,
            int codigoIbgeMunicipio, string placa, string ufPlaca,
            string cnpjCpfConsignatario, string cnpjCpfRedespachante, int indicadorRedespacho,
            IEnumerable<Registro48> registros48, IEnumerable<Registro49> registros49,
            string identificacaoAeronave, string numeroVoo, string tipoTarifa, decimal pesoTaxado, decimal taxaTerrestre, decimal taxaRedespacho, decimal outrosValores, decimal taxaAdValorem) 
            : base(tipoCte, chaveCteReferenciado, codigoIbgeMunicipio, placa, ufPlaca, cnpjCpfConsignatario, cnpjCpfRedespachante, indicadorRedespacho, registros48, registros49)
        {
            IdentificacaoAeronave = identificacaoAeronave;
            NumeroVoo = numeroVoo;
            TipoTarifa = tipoTarifa;
            PesoTaxado = pesoTaxado;
            TaxaTerrestre = taxaTerrestre;
            TaxaRedespacho = taxaRedespacho;
            OutrosValores = outrosValores;
            TaxaAdValorem = taxaAdValorem;
        }

        public string IdentificacaoAeronave { get; protected set; }

        public string NumeroVoo { get; protected set; }

        public string TipoTarifa { get; protected set; }

        public decimal PesoTaxado { get; protected set; }

        public decimal TaxaTerrestre { get; protected set; }

        public decimal TaxaRedespacho { get; protected set; }

        /// <summary>
        /// Unlike the other fields, this one has a public setter, so it can change without
        /// ComOutrosValores. Build and ObterLinha use whatever value it holds at that moment.
        /// </summary>
        public decimal OutrosValores { get; set; }

        public decimal TaxaAdValorem { get; protected set; }

        /// <summary>
        /// Copies every current value, both the base fields and its own, into a new object through
        /// the full constructor. A field added to this class must also be added to the constructor
        /// and here, or each ComX call drops it from the returned copy.
        /// </summary>
        protected override Registro47SAereo Build()
        {
            return new Registro47SAereo(
                TipoCte,
                ChaveCteReferenciado,
                CodigoIbgeMunicipio, Placa, UfPlaca,
                CnpjCpfConsignatario, CnpjCpfRedespachante, IndicadorRedespacho,
                Registros48, Registros49,
                IdentificacaoAeronave, NumeroVoo, TipoTarifa, PesoTaxado, TaxaTerrestre, TaxaRedespacho, OutrosValores, TaxaAdValorem);
        }

        /// <summary>
        /// Like the other ComX methods here, this one mutates this instance and returns a separate
        /// copy. Holding on to either object gives the same values until one of them changes again.
        /// </summary>
        public Registro47SAereo ComIdentificacaoAeronave(string identificacaoaeronave)
        {
            IdentificacaoAeronave = identificacaoaeronave;
            return Build();
        }

        public Registro47SAereo ComNumeroVoo(string numerovoo)
        {
            NumeroVoo = numerovoo;
            return Build();
        }

        public Registro47SAereo ComTipoTarifa(string tipotarifa)
        {
            TipoTarifa = tipotarifa;
            return Build();
        }

        public Registro47SAereo ComPesoTaxado(decimal pesotaxado)
        {
            PesoTaxado = pesotaxado;
            return Build();
        }

        public Registro47SAereo ComTaxaTerrestre(decimal taxaterrestre)
        {
            TaxaTerrestre = taxaterrestre;
            return Build();
        }

        public Registro47SAereo ComTaxaRedespacho(decimal taxaredespacho)
        {
            TaxaRedespacho = taxaredespacho;
            return Build();
        }

        public Registro47SAereo ComOutrosValores(decimal outrosvalores)
        {
            OutrosValores = outrosvalores;
            return Build();
        }

        public Registro47SAereo ComTaxaAdValorem(decimal taxaadvalorem)
        {
            TaxaAdValorem = taxaadvalorem;
            return Build();
        }

        /// <summary>
        /// Appends the fields in a fixed order. First come alphanumeric widths 30, 8 and 1 with ' '
        /// passed as the fill. Next come five FormatarNumerico calls, each with 2 and then 8, 12,
        /// 12, 12 and 12. Last come 26 characters of blank filler. If the last FormatarNumerico
        /// argument is the width, the tail is 30+8+1+8+4×12+26 = 121 characters, the same total the
        /// other Registro47S variants append.
        /// </summary>
        public override string ObterLinha()
        {
            return
                base.ObterLinha() +
                Formatos.FormatarAlfanumerico(IdentificacaoAeronave, 30, true, ' ') +
                Formatos.FormatarAlfanumerico(NumeroVoo, 8, true, ' ') +
                Formatos.FormatarAlfanumerico(TipoTarifa, 1, true, ' ') +
                Formatos.FormatarNumerico(PesoTaxado, 2, 8) +
                Formatos.FormatarNumerico(TaxaTerrestre, 2, 12) +
                Formatos.FormatarNumerico(TaxaRedespacho, 2, 12) +
                Formatos.FormatarNumerico(OutrosValores, 2, 12) +
                Formatos.FormatarNumerico(TaxaAdValorem, 2, 12) +
                Formatos.FormatarAlfanumerico("", 26, true, ' ');
        }
    }
}
