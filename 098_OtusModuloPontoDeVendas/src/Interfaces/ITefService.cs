using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    /// <summary>
    /// Interface responsável por funcionalidades TEF dentro do Ponto de Venda.
    /// </summary>
    public interface ITefService
    {

        /// <summary>
        /// TEF settings used by the service.
        /// </summary>
        MelriRa.Infrastructure.Crosscutting.Config.ConfiguracaoTef ConfiguracaoTef { get; }

        /// <summary>
        ///     Método responsável por setar o modo de funcionamento na utilização do ITef.
        /// </summary>
        /// <param name="modoFuncionamento">Modo de funcionamento.</param>
        void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento);

        /// <summary>
        /// Método responsável por inicializar a utilização do ITef.
        /// </summary>
        void Inicializar(MelriRa.Infrastructure.Crosscutting.Tef.Classes.Tef tef);

        /// <summary>
        ///     Método responsável por terminal a utilização do ITef.
        /// </summary>
        void Terminar();

        /// <summary>
        ///     Método responsável por abrir as configurações do ITef.
        /// </summary>
        void Adm();

        /// <summary>
        /// Método responsável por realizar a operação CRT em uma função do ITef.
        /// </summary>
        /// <param name="valor">Valor.</param>
        /// <param name="subTotal">Subtotal</param>
        /// <param name="totalPagamentos">Total de pagamentos.</param>
        /// <param name="possuiAcrescimoDesconto">Flag que indica se possui acréscimo ou desconto.</param>
        /// <param name="indiceEspecieEcf">Índice da espécie.</param>
        /// <param name="isRecebimentoPdv">Flag que indica se será para recebimento</param>
        void Crt(decimal valor, decimal subTotal, decimal totalPagamentos, bool possuiAcrescimoDesconto, int indiceEspecieEcf, bool isRecebimentoPdv = false, IEnumerable<TefCombustivel> tefCombustiveis = null, bool isMesaContaCreditoCliente = false);

        /// <summary>
        /// Método responsável por realizar operação CNC em uma função do ITef.
        /// </summary>
        /// <param name="rede">Rede.</param>
        /// <param name="nsu">Nsu.</param>
        /// <param name="dataHoraTransacao">Data hora da transação.</param>
        /// <param name="valor">Valor.</param>
        /// <returns>Flag que indica se cancelou a operação.</returns>
        bool Cnc(string rede, string nsu, DateTime dataHoraTransacao, decimal valor, bool forcarCancelamento);

        /// <summary>
        /// Método responsável por realizar operação CNC em uma função do ITef.
        /// </summary>
        void Cancelar();

        /// <summary>
        ///     Método que realizar a impressão de relatório.
        /// </summary>
        void Imprimir();

        /// <summary>
        /// Método que desassina os eventos
        /// </summary>
        void DesassinarEventos();

        /// <summary>
        /// Método responsável por imprimir uma nota manual.
        /// </summary>
        void ImprimirNotaManual();

        /// <summary>
        /// Método responsável por realizar a operação de CartDigital em uma função do ITef.
        /// </summary>
        /// <param name="valor">Valor.</param>
        /// <param name="subTotal">Subtotal</param>
        /// <param name="totalPagamentos">Total de pagamentos.</param>
        /// <param name="possuiAcrescimoDesconto">Flag que indica se possui acréscimo ou desconto.</param>
        /// <param name="indiceEspecieEcf">Índice da espécie.</param>
        /// <param name="isRecebimentoPdv">Flag que indica se será para recebimento</param>
        void CartDigi(decimal valor, decimal subTotal, decimal totalPagamentos, bool possuiAcrescimoDesconto, int indiceEspecieEcf, bool isRecebimentoPdv = false);

        /// <summary>
        /// True while a TEF transaction is running, so new operations should wait until it is
        /// false. Crt carries fuel data for fuel sales and a flag for crediting a client's table or
        /// account; both default to not being used. Cnc identifies the transaction to reverse by
        /// network, NSU, date and amount, and forcarCancelamento forces the cancellation. It
        /// returns true only when the cancellation took place.
        /// </summary>
        bool TransacaoEmAndamento { get; }
    }
}
