/*
 * Collects a vehicle's data through chained setter calls, each storing one value and returning the
 * same factory, then Criar passes every stored value to the Veiculo constructor in a single call.
 * Setters can run in any order and more than once, with the last value set kept. A field never set
 * reaches the constructor with its default, null for strings and zero for ints, except the
 * classification, which starts as Tracao. The stored values stay after Criar, so a second call
 * builds another Veiculo from the same data.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos
{
    public class VeiculoFactory
    {
        #region Propriedades

        private string PlacaVei;
        private string AnttVei;
        /// <summary>
        /// Filled by SetarUF and handed to Veiculo as the second argument, right after the plate.
        /// </summary>
        private UF ufRENAVAM;
        private string RenavamVei;
        private int TaraVei;
        private int CapacidadeKgVei;
        private int CapacidadeM3Vei;
        private TipoRodado TipoRodadoVei;
        private TipoCarroceria TipoCarroceriaVei;
        private string TermoAutorizacaoFretamentoVei;
        private string NumeroRegistroEstadualVei;
        /// <summary>
        /// Starts as Tracao, so a vehicle built without calling SetarClassificacaoVeiculo gets that
        /// classification.
        /// </summary>
        private ClassificacaoVeiculo ClassificacaoVeiculoVei = ClassificacaoVeiculo.Tracao;

        #endregion

        #region Factory
        /// <summary>
        /// Returning this allows chaining, e.g. new
        /// VeiculoFactory().SetarPlaca(p).SetarTara(t).Criar().
        /// </summary>
        public virtual VeiculoFactory SetarPlaca(string placa)
        {
            this.PlacaVei = placa;
            return this;
        }

        public virtual VeiculoFactory SetarAntt(string antt)
        {
            this.AnttVei = antt;
            return this;
        }

        public virtual VeiculoFactory SetarUF(UF uf)
        {
            this.ufRENAVAM = uf;
            return this;
        }

        public virtual VeiculoFactory SetarRenavam(string renavam)
        {
            this.RenavamVei = renavam;
            return this;
        }

        public virtual VeiculoFactory SetarTara(int tara)
        {
            this.TaraVei = tara;
            return this;
        }

        public virtual VeiculoFactory SetarCapacidadeKg(int capacidadeKg)
        {
            this.CapacidadeKgVei = capacidadeKg;
            return this;
        }

        public virtual VeiculoFactory SetarCapacidadeM3(int capacidadeM3)
        {
            this.CapacidadeM3Vei = capacidadeM3;
            return this;
        }

        public virtual VeiculoFactory SetarTipoRodado(TipoRodado tipoRodado)
        {
            this.TipoRodadoVei = tipoRodado;
            return this;
        }

        public virtual VeiculoFactory SetarTipoCarroceria(TipoCarroceria tipoCarroceria)
        {
            this.TipoCarroceriaVei = tipoCarroceria;
            return this;
        }

        public virtual VeiculoFactory SetarTermoAutorizacaoFretamento(string termoAutorizacaoFretamento)
        {
            this.TermoAutorizacaoFretamentoVei = termoAutorizacaoFretamento;
            return this;
        }

        public virtual VeiculoFactory SetarNumeroRegistroEstadual(string numeroRegistroEstadual)
        {
            this.NumeroRegistroEstadualVei = numeroRegistroEstadual;
            return this;
        }

        public virtual VeiculoFactory SetarClassificacaoVeiculo(ClassificacaoVeiculo classificacaoVeiculo)
        {
            this.ClassificacaoVeiculoVei = classificacaoVeiculo;
            return this;
        }

        /// <summary>
        /// The factory itself checks none of the values. The arguments follow the Veiculo
        /// constructor's order, where the UF comes before the Antt, unlike the field order here, so
        /// both lists must stay aligned if either changes.
        /// </summary>
        public virtual Veiculo Criar()
        {
              return new Veiculo
                (this.PlacaVei, this.ufRENAVAM,this.AnttVei, this.RenavamVei, this.TaraVei,this.CapacidadeKgVei,this.CapacidadeM3Vei,this.TipoRodadoVei,this.TipoCarroceriaVei,
                 this.TermoAutorizacaoFretamentoVei,this.NumeroRegistroEstadualVei,this.ClassificacaoVeiculoVei);
        }
        #endregion
    }
}
