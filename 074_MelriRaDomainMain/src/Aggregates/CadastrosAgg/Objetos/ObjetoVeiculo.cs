/*
 * Vehicle entity built on Objeto. The main constructor passes the shared fields to the base
 * constructor and checks that the plate has at least one character. It then stores the
 * vehicle-specific fields and registers both plate and chassis as search information. PlacaToText
 * gives a display label.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposCombustivel;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos
{
    public class ObjetoVeiculo : Objeto
    {
        public ObjetoVeiculo(string descricao, string placa, string chassi, string modelo, string marca, string renavam, string cor, int anoFabricacao, TipoCombustivel tipoCombustivel, ObjectId pessoaReferencia, bool locacao, int quantidadeMesmoPeriodoLocacao,
                            string planoContaCodigoUnico, string centroCustoCodigoUnico, string cilindrada, string potencia, string motor, string segmento, IEnumerable<ICampoPersonalizado> camposPersonalizado = null, bool ativo = true,
                            TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())

            : base(
                   descricao: descricao, modelo: modelo, marca: marca, pessoaReferencia: pessoaReferencia, locacao: locacao,
                   quantidadeMesmoPeriodoLocacao: quantidadeMesmoPeriodoLocacao, planoContaCodigoUnico: planoContaCodigoUnico, centroCustoReferencia: centroCustoCodigoUnico,
                   camposPersonalizado: camposPersonalizado, ativo: ativo, versao: versao, id: id)
        {
            // Only placa is checked. Chassi, renavam, cor, the engine fields and segmento are
            // stored as given, null included, and anoFabricacao has no range check.
            AssertionConcern.AssertArgumentLength(value: placa, minimum: 1, maximum: int.MaxValue, message: String.Format(Messages.exception_Invalido, "placa", GetType().Name));

            Placa = placa;
            Chassi = chassi;
            Renavam = renavam;
            Cor = cor;
            AnoFabricacao = anoFabricacao;
            TipoCombustivel = tipoCombustivel;
            Cilindrada = cilindrada;
            Potencia = potencia;
            Motor = motor;
            Segmento = segmento;

            // Plate and chassis are added in this order, after assignment. A null chassi is passed
            // through unchanged.
            AdicionarInformacaoPesquisa(Placa);
            AdicionarInformacaoPesquisa(Chassi);
        }

        #region Atributos

        /// <summary>
        /// Unlike the other vehicle fields, Placa has a public setter, so it can be changed after
        /// construction without the length check.
        /// </summary>
        public virtual string Placa { get; set; }
        /// <summary>
        /// For Placa "ABC1D23" this returns "Placa: ABC1D23". A null or empty Placa gives an empty
        /// string.
        /// </summary>
        public virtual string PlacaToText
        {
            get
            {
                if (!string.IsNullOrEmpty(Placa))
                    return string.Format("Placa: {0}", Placa);

                return string.Empty;
            }
        }
        public virtual string Chassi { get; protected set; }
        public virtual string Renavam { get; protected set; }
        public virtual string Cor { get; protected set; }
        public virtual int AnoFabricacao { get; protected set; }
        public virtual TipoCombustivel TipoCombustivel { get; protected set; }
        public virtual string Cilindrada { get; protected set; }
        public virtual string Potencia { get; protected set; }
        public virtual string Motor { get; protected set; }
        public virtual string Segmento { get; protected set; }

        #endregion

        /// <summary>
        /// Skips every check and registration: string fields stay null, AnoFabricacao stays 0 and
        /// TipoCombustivel keeps its default.
        /// </summary>
        public ObjetoVeiculo()
        {
        }
    }
}
