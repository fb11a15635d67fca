/*
 * Vehicle form of ObjetoConversao. It adds chassis, model, make, RENAVAM, year of manufacture,
 * colour and fuel type to the base object data.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Objetos;

namespace TalriBex.Framework.Models.Movimentacoes
{
    public class ObjetoVeiculoConversao : ObjetoConversao
    {
        public string Chassi { get; private set; }
        public string Modelo { get; private set; }
        public string Marca { get; private set; }
        public string Renavam { get; private set; }
        public int AnoFabricacao { get; private set; }
        public string Cor { get; private set; }
        public TipoCombustivel TipoCombustivel { get; private set; }

        public void SetarObjetoVeiculo(string chassi, string modelo, string marca, string renavam,int anoFabricacao, string cor, string tipoCombustivel)
        {
            Chassi = chassi;
            Modelo = modelo;
            Marca = marca;
            Renavam = renavam;
            AnoFabricacao = anoFabricacao;
            Cor = cor;
            // The fuel text is parsed into TipoCombustivel through StringToEnum. The other six
            // arguments are stored unchanged.
            TipoCombustivel = tipoCombustivel.StringToEnum<TipoCombustivel>();
        }
    }
}
