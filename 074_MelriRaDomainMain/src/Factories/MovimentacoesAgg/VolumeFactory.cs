/*
 * Builds a Volume step by step through chained setters, then creates it with Criar. Each setter
 * stores one value in a private field and returns the same factory, so calls can be chained in any
 * order. Any value left unset reaches Volume as 0 or null.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;

namespace MelriRa.Domain.Main.Factories.MovimentacoesAgg
{
    public class VolumeFactory
    {
        private string _Especie;
        private string _Marca;
        private string _Numeracao;
        private decimal _PesoBruto;
        private decimal _PesoLiquido;
        private int _Quantidade;

        public virtual VolumeFactory SetarQuantidade(int quantidade)
        {
            _Quantidade = quantidade;
            return this;
        }
        public virtual VolumeFactory SetarEspecie(string especie)
        {
            _Especie = especie;
            return this;
        }
        public virtual VolumeFactory SetarMarca(string marca)
        {
            _Marca = marca;
            return this;
        }
        public virtual VolumeFactory SetarNumeracao(string numeracao)
        {
            _Numeracao = numeracao;
            return this;
        }
        public virtual VolumeFactory SetarPesoLiquido(decimal pesoLiquido)
        {
            _PesoLiquido = pesoLiquido;
            return this;
        }
        public virtual VolumeFactory SetarPesoBruto(decimal pesoBruto)
        {
            _PesoBruto = pesoBruto;
            return this;
        }

        /// <summary>
        /// Fields are not reset afterwards, so calling Criar again builds another Volume with the
        /// same values. Weights are passed net first and gross second, matching the constructor's
        /// order.
        /// </summary>
        public virtual Volume Criar()
        {
            return new Volume(_Quantidade, _Especie, _Marca, _Numeracao, _PesoLiquido, _PesoBruto);
        }
    }
}
