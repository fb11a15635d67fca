/*
 * Veiculo holds a vehicle's registration and capacity data and is mapped through the MongoDB BSON
 * serializer. The full constructor checks the plate length and a non-null UF, then copies the
 * remaining arguments onto properties that have no public setters. Values change only through the
 * constructors or derived types. The empty constructor leaves the three enum properties to their
 * BsonDefaultValue attributes when a stored document lacks them.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos
{
    public class Veiculo
    {
        public Veiculo()
        {
            //Tipo de rodado e Tipo de carroceria são preenchidos como padrão pelo atributo BsonDefaultValue
            //devido a coleção não permitir valor nullable
        }

        /// <summary>
        /// When no classification is passed, ALM is used, the same value the BSON default below
        /// supplies for documents without one.
        /// </summary>
        public Veiculo(string placa, MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs.UF uf, string antt, string renavam, int tara,
            int capacidadeKg, int capacidadeM3, TipoRodado tipoRodado, TipoCarroceria tipoCarroceria,
            string termoAutorizacaoFretamento, string numeroRegistroEstadual, ClassificacaoVeiculo classificacaoVeiculo = ClassificacaoVeiculo.ALM)
        {
            // The plate must be 1 to 8 characters long; outside that range the assertion fails
            // with the invalid message naming Placa and this type.
            AssertionConcern.AssertArgumentLength(placa, 1, 8, String.Format(Resources.Messages.exception_Invalido, "Placa", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(uf, String.Format(Resources.Messages.exception_NaoPodeSerNulo, "Uf", GetType().Name));

            Placa = placa;
            Uf = uf;
            // Only Antt and Renavam pass through HelperString.IsEmptyUseNull; the authorization
            // term and state registration number are stored exactly as given.
            Antt = HelperString.IsEmptyUseNull(antt);
            Renavam = HelperString.IsEmptyUseNull(renavam);
            Tara = tara;
            CapacidadeKg = capacidadeKg;
            CapacidadeM3 = capacidadeM3;
            TipoRodado = tipoRodado;
            TipoCarroceria = tipoCarroceria;
            TermoAutorizacaoFretamento = termoAutorizacaoFretamento;
            NumeroRegistroEstadual = numeroRegistroEstadual;
            ClassificacaoVeiculo = classificacaoVeiculo;
        }

        public virtual string Placa { get; protected set; }
        public virtual string Antt { get; protected set; }
        public virtual MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs.UF Uf { get; protected set; }
        public virtual string Renavam { get; protected set; }
        public virtual int Tara { get; protected set; }
        public virtual int CapacidadeKg { get; protected set; }
        public virtual int CapacidadeM3 { get; protected set; }
        public virtual string TermoAutorizacaoFretamento { get; protected set; }
        public virtual string NumeroRegistroEstadual { get; protected set; }
        /// <summary>
        /// The deserializer assigns Outros when the stored element is missing, instead of the
        /// enum's zero value.
        /// </summary>
        [BsonDefaultValue(TipoRodado.Outros)]
        public virtual TipoRodado TipoRodado { get; protected set; }
        [BsonDefaultValue(TipoCarroceria.Aberta)]
        public virtual TipoCarroceria TipoCarroceria { get; protected set; }
        [BsonDefaultValue(ClassificacaoVeiculo.ALM)]
        public virtual ClassificacaoVeiculo ClassificacaoVeiculo { get; protected set; }
    }
}
