/*
 * A Registro47S variant that adds vehicle type, vessel identification, navigation type, a trip
 * number and four expense amounts to the fields its base holds. Each ComX call sets one field on
 * the current instance and then returns a new Registro47SAquaviario built by Build from all
 * current values. ObterLinha appends these fields in fixed widths to base.ObterLinha(), so the
 * order of the ComX calls has no effect on the output.
 */
using System.Collections.Generic;

using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro47SAquaviario : Registro47S<Registro47SAquaviario>
    {
        public Registro47SAquaviario()
        {
        }

        /// <summary>
        /// The own fields come before Registros48 and Registros49 here, the same order as
        /// Registro47SRodoviario but the reverse of Registro47SAereo and Registro47SMultimodal.
        /// Build matches this order positionally.
        /// </summary>
        public Registro47SAquaviario(
            TipoCte tipoCte,
            string chaveCteReferenciado,
            int codigoIbgeMunicipio, string placa, string ufPlaca,
            string cnpjCpfConsignatario, string cnpjCpfRedespachante, int indicadorRedespacho,
            string tipoVeiculo, string identificacaoEmbarcacaoIrimOuCpp, string tipoNavegacao, decimal despesasPortuarias, decimal despesasCargaDescarga, decimal outrosValoresAquaviario, decimal adicionalFreteMarinhaMercante,
            IEnumerable<Registro48> registros48, IEnumerable<Registro49> registros49)
            : base(tipoCte, chaveCteReferenciado, codigoIbgeMunicipio, placa, ufPlaca, cnpjCpfConsignatario, cnpjCpfRedespachante, indicadorRedespacho, registros48, registros49)
        {
            TipoVeiculo = tipoVeiculo;
            IdentificacaoEmbarcacaoIrimOuCpp = identificacaoEmbarcacaoIrimOuCpp;
            TipoNavegacao = tipoNavegacao;
            DespesasPortuarias = despesasPortuarias;
            DespesasCargaDescarga = despesasCargaDescarga;
            OutrosValoresAquaviario = outrosValoresAquaviario;
            AdicionalFreteMarinhaMercante = adicionalFreteMarinhaMercante;
        }

        public string TipoVeiculo { get; protected set; }

        public string IdentificacaoEmbarcacaoIrimOuCpp { get; protected set; }

        public string TipoNavegacao { get; protected set; }

        /// <summary>
        /// Read by ObterLinha, where it fills the 8-character field after TipoNavegacao.
        /// </summary>
        public string NumeroViagem { get; protected set; }

        public decimal DespesasPortuarias { get; protected set; }

        public decimal DespesasCargaDescarga { get; protected set; }

        public decimal OutrosValoresAquaviario { get; protected set; }

        public decimal AdicionalFreteMarinhaMercante { get; protected set; }

        /// <summary>
        /// Builds a copy from every value this instance currently holds. Any field that is missing
        /// here and from the constructor is lost on each ComX call, so new fields must be added in
        /// both places.
        /// </summary>
        protected override Registro47SAquaviario Build()
        {
            return new Registro47SAquaviario(
                TipoCte,
                ChaveCteReferenciado,
                CodigoIbgeMunicipio, Placa, UfPlaca,
                CnpjCpfConsignatario, CnpjCpfRedespachante, IndicadorRedespacho,
                TipoVeiculo, IdentificacaoEmbarcacaoIrimOuCpp, TipoNavegacao, DespesasPortuarias, DespesasCargaDescarga, OutrosValoresAquaviario, AdicionalFreteMarinhaMercante,
                Registros48, Registros49);
        }

        /// <summary>
        /// Sets the value on this instance, then returns the copy from Build. The object called on
        /// and the one returned agree until either changes again.
        /// </summary>
        public Registro47SAquaviario ComTipoVeiculo(string tipoVeiculo)
        {
            TipoVeiculo = tipoVeiculo;
            return Build();
        }

        public Registro47SAquaviario ComIdentificacaoEmbarcacaoIrimOuCpp(string identificacaoEmbarcacaoIrimOuCpp)
        {
            IdentificacaoEmbarcacaoIrimOuCpp = identificacaoEmbarcacaoIrimOuCpp;
            return Build();
        }

        public Registro47SAquaviario ComTipoNavegacao(string tipoNavegacao)
        {
            TipoNavegacao = tipoNavegacao;
            return Build();
        }

        public Registro47SAquaviario ComDespesasPortuarias(decimal despesasPortuarias)
        {
            DespesasPortuarias = despesasPortuarias;
            return Build();
        }

        public Registro47SAquaviario ComDespesasCargaDescarga(decimal despesasCargaDescarga)
        {
            DespesasCargaDescarga = despesasCargaDescarga;
            return Build();
        }

        public Registro47SAquaviario ComOutrosValoresAquaviario(decimal outrosValoresAquaviario)
        {
            OutrosValoresAquaviario = outrosValoresAquaviario;
            return Build();
        }

        public Registro47SAquaviario ComAdicionalFreteMarinhaMercante(decimal adicionalFreteMarinhaMercante)
        {
            AdicionalFreteMarinhaMercante = adicionalFreteMarinhaMercante;
            return Build();
        }

        /// <summary>
        /// After the base line come alphanumerics of widths 1, 16, 1 and 8 filled with ' '. Then
        /// come four FormatarNumerico calls with 2 and 12, and 47 blank characters to finish. If 12
        /// is the numeric width, the tail is 1+16+1+8+4×12+47 = 121 characters, matching the other
        /// Registro47S variants. A longer value in any field would shift every field after it
        /// unless the formatter cuts it to size.
        /// </summary>
        public override string ObterLinha()
        {
            return
                base.ObterLinha() +
                Formatos.FormatarAlfanumerico(TipoVeiculo, 1, true, ' ') +
                Formatos.FormatarAlfanumerico(IdentificacaoEmbarcacaoIrimOuCpp, 16, true, ' ') +
                Formatos.FormatarAlfanumerico(TipoNavegacao, 1, true, ' ') +
                Formatos.FormatarAlfanumerico(NumeroViagem, 8, true, ' ') +
                Formatos.FormatarNumerico(DespesasPortuarias, 2, 12) +
                Formatos.FormatarNumerico(DespesasCargaDescarga, 2, 12) +
                Formatos.FormatarNumerico(OutrosValoresAquaviario, 2, 12) +
                Formatos.FormatarNumerico(AdicionalFreteMarinhaMercante, 2, 12) +
                Formatos.FormatarAlfanumerico("", 47, true, ' ');
        }
    }
}
