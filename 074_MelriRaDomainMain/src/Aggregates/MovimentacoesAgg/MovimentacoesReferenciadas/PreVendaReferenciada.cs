using System;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Remessas;
using MelriRa.Infrastructure.Crosscutting.Core;
using MelriRa.Infrastructure.Crosscutting.DFe.Registros;
using MelriRa.Infrastructure.Crosscutting.DFe.Registros.Nfce;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    /// <summary>
    ///     Representa uma Movimentação Referenciada de Pre Venda,
    /// 
    ///     por não calcular impostos esse movimento se torna derivado e
    ///     manual, por tanto este movimento somente pede por ser vinculado
    ///     a um outro, por tanto não será mostrado na consulta de movimentos
    ///     
    /// </summary>
    public class PreVendaReferenciada : MovimentacaoReferenciada, IDocumentoAuxiliarReferenciadoFaturado, IMovimentacaoSaidaReferenciada
    {

        /// <summary>
        /// Same argument order as the purchase order constructor, handed straight to the base; the
        /// pre-sale adds no data of its own.
        /// </summary>
        public PreVendaReferenciada(long numero, DateTime dataHoraEmissao, string nomePessoa, string municipioPessoa, string bairroPessoa, ObjectId movimentacaoReferencia, decimal total,string tipoMovimentacao)
            : base(numero, dataHoraEmissao, nomePessoa, municipioPessoa,bairroPessoa, movimentacaoReferencia, total,tipoMovimentacao)
        {

        }

        /// <summary>
        /// Builds an empty instance with default values, as for deserialization; number, date and
        /// reference id stay unset.
        /// </summary>
        public PreVendaReferenciada()
        {

        }

        /// <summary>
        /// Always false: a pre-sale never produces the fiscal report document, even though it is
        /// linked to a sale.
        /// </summary>
        public override bool PodeGerarDfr


        {
            get { return false; }

        }
    }
}
