/*
 * Declares the contract of one fueling taken from a controller. It has settable identification,
 * amounts, meter readings and station marks, plus read-only values and operations whose results
 * come from the implementing class. Nothing is computed here; the behavior behind the Setar,
 * Atualizar and Gerar methods lives in the implementation.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces
{
    /// <summary>
    /// A fueling read from a controller: nozzle, product, amounts, meter readings and the marks the
    /// station sets on it while it is stored and printed.
    /// </summary>
    public interface IAbastecimento
    {
        string Id { get; set; }
        string IdBico { get; set; }
        string IdProduto { get; set; }
        string DescricaoProduto { get; set; }
        int NumeroDoBicoNoSoftware { get; set; }
        /// <summary>
        /// Get-only in the contract, so code that holds only an IAbastecimento can read this number
        /// but cannot assign it.
        /// </summary>
        string NumeroDoBicoNoConcentrador { get; }
        DateTime DataHora { get; set; }
        DateTime DataInclusao { get; set; }
        TimeSpan TempoAbastecimento { get; set; }
        decimal PrecoUnitario { get; set; }
        decimal Litros { get; set; }
        decimal ValorTotal { get; set; }
        decimal EncerranteInicial { get; set; }
        decimal EncerranteFinal { get; set; }
        string Cliente { get; set; }
        string Frentista { get; set; }
        string CaminhoImpressoraPista { get; set; }
        string CodigoReferencia { get; set; }
        string NumeroDoTanque { get; set; }
        decimal CapacidadeDoTanque { get; set; }
        int NumeroDaBomba { get; set; }
        string NumeroDoSlave { get; set; }
        bool InseridoNaBase { get; set; }
        bool Manual { get; set; }
        bool TemEstoque { get; set; }
        bool ImpressoComprovantePista { get; set; }
        /// <summary>
        /// Get-only, like Valido below: both are answers the implementation gives, not values a
        /// caller stores.
        /// </summary>
        bool PossuiViradaMilhao { get; }
        bool Valido { get; }

        void SetarPrecoUnitario(decimal preco);

        void SetarTemEstoque(decimal quantidadeEstoque);

        /// <summary>
        /// Takes the last stored fueling and hands back an IAbastecimento; the returned object is
        /// the method's only output, so callers must keep it.
        /// </summary>
        IAbastecimento GerarAbastecimentoViradaMilhao(IAbastecimento ultimoAbastecimento);

        void AtualizarEncerrantes();

        void AtualizarEncerranteInicial(decimal ultimoEncerranteFinal);

        void PreencherNomeFrensita(string nomeFrentista);

        void SetarImpressoComprovantePista();
    }
}
