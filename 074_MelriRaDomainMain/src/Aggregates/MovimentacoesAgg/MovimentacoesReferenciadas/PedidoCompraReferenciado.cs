using System;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Core;
using MelriRa.Infrastructure.Crosscutting.DFe;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Registros;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca;
using MelriRa.Infrastructure.Crosscutting.Report;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    /// <summary>
    ///     Representa uma Movimentação Referenciada de Pedido de Compra,
    ///     este é usado para conerencia entre Pedido de Compra e Nota Fiscal de Entrada, 
    ///     com envele esse uso pode expandir e se tornar um movimento
    ///     independente, porém como o Projeto inica a partir da emissão
    ///     de cupons e notas fiscais, o pedido de compra é apenas um
    ///     mentor de entrada de notas/produtos
    /// </summary>
    public class PedidoCompraReferenciado : MovimentacaoReferenciada, IMovimentacaoEntradaReferenciada
    {

        /// <summary>
        /// All arguments pass unchanged to the base constructor, so any validation or defaulting of
        /// number, date, person data, reference id, total and movement type lives in
        /// MovimentacaoReferenciada, not here.
        /// </summary>
        public PedidoCompraReferenciado(long numero, DateTime dataHoraEmissao, string nomePessoa, string municipioPessoa,string bairroPessoa, ObjectId movimentacaoReferencia, decimal total,string tipoMovimentacao)
            : base(numero, dataHoraEmissao, nomePessoa, municipioPessoa,bairroPessoa, movimentacaoReferencia, total,tipoMovimentacao)
        {

        }

        /// <summary>
        /// Parameterless constructor leaves every field at its default; it lets the object be built
        /// empty, for example when read back from MongoDB, and callers must not rely on it for a
        /// valid document.
        /// </summary>
        public PedidoCompraReferenciado()
        {

        }

        /// <summary>
        /// Always false, so a purchase order reference can never produce the fiscal report
        /// document.
        /// </summary>
        public override bool PodeGerarDfr


        {
            get { return false; }

        }
    }
}
