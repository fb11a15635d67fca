/*
 * Serial-numbered object entity built on Objeto. The main constructor hands the shared fields to
 * the base constructor, checks that the serial has at least one character, stores it and registers
 * it as search information. SerialToText gives a display label.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos
{
    public class ObjetoSerial : Objeto
    {
        public ObjetoSerial(string descricao, string modelo, string marca, string serial, ObjectId pessoaReferencia, bool locacao, int quantidadeMesmoPeriodoLocacao,
                            string planoContaCodigoUnico, string centroCustoCodigoUnico, IEnumerable<ICampoPersonalizado> camposPersonalizado = null, bool ativo = true,
                            TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())

            : base(
                   descricao: descricao, modelo: modelo, marca: marca, pessoaReferencia: pessoaReferencia, locacao: locacao,
                   quantidadeMesmoPeriodoLocacao: quantidadeMesmoPeriodoLocacao, planoContaCodigoUnico: planoContaCodigoUnico, centroCustoReferencia: centroCustoCodigoUnico,
                   camposPersonalizado: camposPersonalizado, ativo: ativo, versao: versao, id: id)
        {
            // The message names the field and the runtime type, so a subclass reports its own type
            // name.
            AssertionConcern.AssertArgumentLength(value: serial, minimum: 1, maximum: int.MaxValue, message: String.Format(Messages.exception_Invalido, "serial", GetType().Name));

            Serial = serial;

            // This runs after Serial is set, so the base's search registration gets the stored
            // value.
            AdicionarInformacaoPesquisa(Serial);
        }

        #region Atributos

        public virtual string Serial { get; protected set; }
        /// <summary>
        /// For Serial "ABC123" this returns "Serial: ABC123". A null or empty Serial gives an empty
        /// string, never null.
        /// </summary>
        public virtual string SerialToText
        {
            get
            {
                if (!string.IsNullOrEmpty(Serial))
                    return string.Format("Serial: {0}", Serial);

                return string.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Skips the serial check and leaves Serial null, so SerialToText returns an empty string.
        /// </summary>
        public ObjetoSerial()
        {
        }
    }
}
