/*
 * Wraps a bank with the optional codes its account sets, built through a chained factory. Each
 * Setar call stores one value, and Criar makes the bank from the stored code and copies the codes
 * onto a new BancoFacade.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Facade.Boleto;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Facade
{
    /// <summary>
    /// The bank of a slip with the codes its account sets: the kind of title, registration,
    /// collection, distribution, issue and transmission, and the bank's solution.
    /// </summary>
    public class BancoFacade : IBoletoCoreFacade
    {
        public BancoFacade(IBanco banco)
        {
            Banco = banco;
        }

        public IBanco Banco { get; }
        public int? CodigoEspecieDocumento { get; set; }
        public int? CodigoFormaCadastramento { get; set; }
        public int? CodigoTipoCobranca { get; set; }
        public int? CodigoTipoDistribuicao { get; set; }
        public int? CodigoTipoEmissao { get; set; }
        public int? CodigoTipoTransmissao { get; set; }
        public int? Solucao { get; set; }

        /// <summary>
        /// Gives the bank as T through an as cast, so it returns null when the bank is not a T
        /// rather than throwing.
        /// </summary>
        public T Obter<T>() where T : class => Banco as T;
    }

    public class BancoFacadeFactory
    {
        private int _codigo;
        /// <summary>
        /// Each stays null until its Setar call and is copied to the facade as it stands; _codigo
        /// stays 0 until SetarCodigo is called.
        /// </summary>
        private int? _especie, _forma, _cobranca, _distribuicao, _emissao, _transmissao, _solucao;

        /// <summary>
        /// Every Setar method stores its value and returns this factory, so calls chain in any
        /// order and the last call for a field wins.
        /// </summary>
        public BancoFacadeFactory SetarCodigo(int codigo) { _codigo = codigo; return this; }
        public BancoFacadeFactory SetarCodigoEspecieDocumento(int? codigo) { _especie = codigo; return this; }
        public BancoFacadeFactory SetarCodigoFormaCadastramento(int? codigo) { _forma = codigo; return this; }
        public BancoFacadeFactory SetarCodigoTipoCobranca(int? codigo) { _cobranca = codigo; return this; }
        public BancoFacadeFactory SetarCodigoTipoDistribuicao(int? codigo) { _distribuicao = codigo; return this; }
        public BancoFacadeFactory SetarCodigoTipoEmissao(int? codigo) { _emissao = codigo; return this; }
        public BancoFacadeFactory SetarCodigoTipoTransmissao(int? codigo) { _transmissao = codigo; return this; }
        public BancoFacadeFactory SetarSolucao(int? solucao) { _solucao = solucao; return this; }

        /// <summary>
        /// Each call builds a new bank and facade from the stored values, which the factory keeps,
        /// so a second call gives an equal facade.
        /// </summary>
        public BancoFacade Criar()
        {
            return new BancoFacade(new Banco.Banco(_codigo))
            {
                CodigoEspecieDocumento = _especie,
                CodigoFormaCadastramento = _forma,
                CodigoTipoCobranca = _cobranca,
                CodigoTipoDistribuicao = _distribuicao,
                CodigoTipoEmissao = _emissao,
                CodigoTipoTransmissao = _transmissao,
                Solucao = _solucao
            };
        }
    }
}
