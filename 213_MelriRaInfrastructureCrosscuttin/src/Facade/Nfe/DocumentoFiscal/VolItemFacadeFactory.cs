/*
 * Chained builder for one volume: the text setters apply LimparEspacos when called, which
 * VolItemFacade applies again, numbers are stored raw with 0 as their default, and Criar makes a
 * new VolItemFacade from the current values.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class VolItemFacadeFactory
    {
        private int _quantidade;
        private decimal _pesoBruto;
        private decimal _pesoLiquido;
        private string _numeracao;
        private string _marca;
        private string _especie;

        /// <summary>
        /// Quantity and weights have no range checks; negatives pass through.
        /// </summary>
        public VolItemFacadeFactory SetarQuantidade(int quantidade)
        {
            _quantidade = quantidade;
            return this;
        }

        public VolItemFacadeFactory SetarPesoBruto(decimal pesoBruto)
        {
            _pesoBruto = pesoBruto;
            return this;
        }

        public VolItemFacadeFactory SetarPesoLiquido(decimal pesoLiquido)
        {
            _pesoLiquido = pesoLiquido;
            return this;
        }

        public VolItemFacadeFactory SetarNumeracao(string numeracao)
        {
            _numeracao = numeracao.LimparEspacos();
            return this;
        }

        public VolItemFacadeFactory SetarMarca(string marca)
        {
            _marca = marca.LimparEspacos();
            return this;
        }

        public VolItemFacadeFactory SetarEspecie(string especie)
        {
            _especie = especie.LimparEspacos();
            return this;
        }

        public IVolItemFacade Criar()
        {
            // The constructor takes pesoLiquido before pesoBruto, the reverse of the field order
            // here; both are decimal, so a swap would compile unnoticed.
            return new VolItemFacade(_quantidade, _especie, _marca, _numeracao, _pesoLiquido, _pesoBruto);
        }
    }
}
