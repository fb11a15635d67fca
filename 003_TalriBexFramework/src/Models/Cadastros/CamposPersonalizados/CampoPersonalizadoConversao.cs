/*
 * Converts a raw custom-field value into a typed, serializable record. SetarCampoPersonalizado
 * looks up the custom type by id in InformacaoPropriedade.TiposPersonalizados and wraps the found
 * record in TipoPesonalizado. SetarValor then parses the string according to that type's mask
 * code. Each call fills one of the value properties, and the others keep their defaults.
 */
using System;
using System.Runtime.Serialization;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.CamposPersonalizados.Objects;
using TalriBex.Framework.Models.Enums.CampoPersonalizado;
using TalriBex.Framework.Services.Dados;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.CamposPersonalizados
{
    [DataContract(Name = "valorpersonalizado")]
    public class CampoPersonalizadoConversao
    {
        [DataMember(Name = "valor", Order = 1)]
        public string ValorTexto { get; private set; }

        [DataMember(Name = "valor", Order = 1)]
        public DateTime ValorDataHora { get; private set; }

        [DataMember(Name = "valor", Order = 1)]
        public decimal ValorNumerico { get; private set; }

        [DataMember(Name = "valorinteiro", Order = 2)]
        public int ValorInteiro { get; private set; }

        [DataMember(Name = "imprimir", Order = 3)]
        public bool ExibirImpressao { get; private set; }

        [DataMember(Name = "campopersonalizado", Order = 5)]
        public TipoPesonalizado TipoPesonalizado { get; private set; } = new TipoPersonalizadoNull();

        public void SetarCampoPersonalizado(int idTipoPersonalizado, string valor, bool exibirImpressao)
        {
            // SingleOrDefault yields null when no record matches the id, and throws
            // InvalidOperationException if more than one does.
            var tipoPesonalizadoDb = InformacaoPropriedade.TiposPersonalizados[idTipoPersonalizado].SingleOrDefault();

            if (tipoPesonalizadoDb == null)
            {
                // With no type found, the record keeps TipoPersonalizadoNull and stores no value.
                return;
            }

            TipoPesonalizado = new TipoPesonalizado(tipoPesonalizadoDb);

            ExibirImpressao = true;

            // The stored mask code is cast straight to TipoMascara, so a code with no matching
            // enum member reaches the default text branch in SetarValor.
            SetarValor(valor, (TipoMascara)tipoPesonalizadoDb.CodigoMascara);
        }

        private void SetarValor(string valor, TipoMascara mascara)
        {
            switch (mascara)
            {
                case TipoMascara.DataHora:
                    ValorDataHora = valor.ToDateTime();
                    return;
                case TipoMascara.Inteiro:
                    ValorInteiro = valor.ToInt();
                    return;
                case TipoMascara.Numerico:
                    ValorNumerico = valor.ToDecimal();
                    return;
                // Every mask other than date-time, integer and numeric stores the value as text
                // through RemoverEspacosInicioFim.
                default:
                    ValorTexto = valor.RemoverEspacosInicioFim();
                    return;
            }
        }
    }
}
