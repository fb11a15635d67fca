namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using System.Collections.Generic;
    using FinanceirosAgg.PagamentosRecebimentos;
    using Infrastructure.Crosscutting.Enum;
    using Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using Infrastructure.Data.Core.Interfaces;
    using MovimentacoesReferenciadas;
    using PessoasHistorico;
    using System;
    using MongoDB.Bson;

    /// <summary>
    /// Interface de controle das movimentações para a efetivação das movimentações
    /// *ATENÇÃO, está interface é utilizada no processo de sincronismo entre a matriz e outra empresa (Ex: filial), ou outras empresas não específicamente que fazem parte da mesma matriz.
    /// Caso seja necessário está interface dar suporte a entidade de quantidades será necessário refatorar IMovimentacaoEfetivacaoRepositoryRead e IMovimentacaoEfetivacaoRepositoryWrite, pois temos um select * da entidade
    /// podendo acarretar erros na tela que busca as movimentações para sincronizar, pois por ser uma requisição demorada seria necessário fazer um select específico nessa busca.
    /// </summary>
    public interface IMovimentacaoEfetivacao :
        IEntityEmpresa, IMovimentacaoPagamentoRecebimento
    {
        /// <summary>
        /// Company history of the movement.
        /// </summary>
        EmpresaHistorico Empresa { get; }

        DateTime DataHoraEmissao { get; }

        decimal Total { get; }

        PessoaHistorico Pessoa { get; }

        IEnumerable<Itens.IItem> Itens { get; }

        long Numero { get; }

        TipoMovimentacao Tipo { get; }

        SituacaoMovimentacao Situacao { get; }

        Historico Historico { get; }

        IEnumerable<MovimentacaoReferenciada> MovimentacoesReferenciadas { get; }

        /// <summary>
        /// Confirms stock again, only for the stocks with the given references.
        /// </summary>
        void ReEfetivarEstoque(IEnumerable<ObjectId> estoques);
    }
}
