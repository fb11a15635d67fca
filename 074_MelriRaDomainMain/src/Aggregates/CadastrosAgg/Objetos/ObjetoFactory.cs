/*
 * Collects the values for a registered object through chained setters and turns them into one of
 * three entity types when Criar is called. Each Setar method stores its argument in a private
 * field and returns the same instance, so calls can be chained in any order and a later call
 * overwrites an earlier one. Two setters convert on the way in: the fuel-type code is looked up,
 * and the person reference string is parsed into an ObjectId. Criar reads the fields only at the
 * end, so any field never set reaches the constructors at its default value.
 */
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposCombustivel;
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos
{
    /// <summary>
    /// The fields are per-instance state shared by all setters and Criar, so reusing one factory
    /// for a second object carries over every value not set again.
    /// </summary>
    public class ObjetoFactory : FactoryEntityBase<ObjetoFactory>
    {
        private string Descricao;
        private string Serial;
        private string Placa;
        private IEnumerable<ICampoPersonalizado> CampoPersonalizado;
        private string Chassi;
        private string Modelo;
        private string Marca;
        private string Renavam;
        /// <summary>
        /// Left unset, the year stays 0 and is passed to the vehicle constructor unchanged.
        /// </summary>
        private int AnoFabricacao;
        private string Cor;
        private TipoCombustivel TipoCombustivel;
        private ObjectId PessoaReferencia;
        private bool Locacao;
        private int QuantidadeLocacaoMesmoPeriodo;
        /// <summary>
        /// Holds the value given to SetarPlanoContaCodigoUnico and is passed in the position where
        /// the constructors take the plan code.
        /// </summary>
        private string PlanoContaReferencia;
        private string CentroCustoCodigoUnico;
        private string Cilindrada;
        private string Potencia;
        private string Motor;
        private string Segmento;
        /// <summary>
        /// When true, Criar takes the vehicle branch ahead of any serial.
        /// </summary>
        private bool Veiculo;

        /// <summary>
        /// Every setter and Criar are virtual and marked NoInlining, so the JIT keeps each one as a
        /// separate call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarVeiculo(bool veiculo)
        {
            Veiculo = veiculo;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarSerial(string serial)
        {
            Serial = serial;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarPlaca(string placa)
        {
            Placa = placa;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarCampoPersonalizado(IEnumerable<ICampoPersonalizado> campoPersonalizado)
        {
            CampoPersonalizado = campoPersonalizado;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarChassi(string chassi)
        {
            Chassi = chassi;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarModelo(string modelo)
        {
            Modelo = modelo;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarMarca(string marca)
        {
            Marca = marca;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarRenavam(string renavam)
        {
            Renavam = renavam;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarAnoFabricacao(int anoFabricacao)
        {
            AnoFabricacao = anoFabricacao;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarCor(string cor)
        {
            Cor = cor;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarTipoCombustivel(int codigoTipoCombustivel)
        {
            // The lookup happens here, at set time, not in Criar; the field keeps whatever the
            // service returns for the code.
            TipoCombustivel = TipoCombustivelValueObjectService.ObterPorCodigo(codigoTipoCombustivel);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarPessoaReferencia(string pessoaReferencia)
        {
            // The string is parsed now; if the result is the default ObjectId, the Objeto
            // constructor adds no search term for the reference.
            PessoaReferencia = HelperObjectId.TryParseReferencia(pessoaReferencia);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarLocacao(bool locacao)
        {
            Locacao = locacao;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarQuantidadeLocacaoMesmoPeriodo(int quantidadeLocacaoMesmoPeriodo)
        {
            QuantidadeLocacaoMesmoPeriodo = quantidadeLocacaoMesmoPeriodo;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarPlanoContaCodigoUnico(string planoContaReferencia)
        {
            PlanoContaReferencia = planoContaReferencia;

            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarCentroCustoCodigoUnico(string centroCustoCodigoUnico)
        {
            CentroCustoCodigoUnico = centroCustoCodigoUnico;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarCilindrada(string cilindrada)
        {
            Cilindrada = cilindrada;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarPotencia(string potencia)
        {
            Potencia = potencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarMotor(string motor)
        {
            Motor = motor;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFactory SetarSegmento(string segmento)
        {
            Segmento = segmento;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Objeto Criar()
        {
            // Veiculo is checked first, so a vehicle ignores any serial that was set, and plate,
            // chassis, renavam, color, year, fuel, displacement, power, engine and segment reach
            // only this branch.
            if (Veiculo)
            {
                // Ativo, Versao and Id are not declared here; they come from FactoryEntityBase and
                // are passed to every branch.
                return new ObjetoVeiculo(Descricao, Placa, Chassi, Modelo, Marca, Renavam, Cor, AnoFabricacao, TipoCombustivel, PessoaReferencia, Locacao, QuantidadeLocacaoMesmoPeriodo, PlanoContaReferencia, CentroCustoCodigoUnico, Cilindrada, Potencia, Motor, Segmento, CampoPersonalizado, Ativo, Versao, Id);
            }
            // A null or empty serial falls through, e.g. SetarSerial("") without
            // SetarVeiculo(true) yields a plain Objeto.
            if (!string.IsNullOrEmpty(Serial))
            {
                return new ObjetoSerial(Descricao, Modelo, Marca, Serial, PessoaReferencia, Locacao, QuantidadeLocacaoMesmoPeriodo, PlanoContaReferencia, CentroCustoCodigoUnico, CampoPersonalizado, Ativo, Versao, Id);
            }
            // Default case: only description, model, brand, person reference, rental settings, the
            // two accounting codes and custom fields are used, and every vehicle and serial value
            // is dropped.
            return new Objeto(Descricao, Modelo, Marca, PessoaReferencia, Locacao, QuantidadeLocacaoMesmoPeriodo, PlanoContaReferencia, CentroCustoCodigoUnico, CampoPersonalizado, Ativo, Versao, Id);
        }
    }
}
