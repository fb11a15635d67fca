/*
 * Turns one fiscal document into a Registro60 record whose nested Registro61 records come from the
 * document's items. The builder is fluent: Criar starts an empty instance, and each Com method
 * sets its value on the current instance and then returns a fresh copy carrying both the document
 * and the product lookup. Both values should be set before CriarRegistros60, which dereferences
 * the document and hands the lookup on to Registro61Builder.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesControleEntrega;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MongoDB.Bson;
using System;
using System.Linq;
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro60Builder
    {
        private Registro60Builder(DocumentoFiscal documentofiscal, Func<ObjectId, ProdutoServico> actionobterprodutoservicoporid)
        {
            DocumentoFiscal = documentofiscal;
            ActionObterProdutoServicoPorId = actionobterprodutoservicoporid;
        }

        private Registro60Builder()
        {
        }

        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }
        public virtual Func<ObjectId, ProdutoServico> ActionObterProdutoServicoPorId { get; set; }

        /// <summary>
        /// Copies both current values into a new builder, so each Com call returns a separate
        /// instance while the caller's instance keeps the value just set.
        /// </summary>
        protected virtual Registro60Builder Build() => new Registro60Builder(DocumentoFiscal, ActionObterProdutoServicoPorId);

        public static Registro60Builder Criar() => new Registro60Builder();

        public virtual Registro60Builder ComDocumentoFiscal(DocumentoFiscal documentofiscal)
        {
            DocumentoFiscal = documentofiscal;
            return Build();
        }

        public virtual Registro60Builder ComActionObterProdutoServicoPorId(Func<ObjectId, ProdutoServico> actionobterprodutoservicoporid)
        {
            ActionObterProdutoServicoPorId = actionobterprodutoservicoporid;
            return Build();
        }

        /// <summary>
        /// Throws if DocumentoFiscal, or its Modelo, Situacao or Pessoa, is null. The Ccf counter
        /// and the nature description are null when the matching To call yields null. The cast to
        /// Movimentacao throws for other document types, and OfType drops items that are not
        /// IItemDocumentoFiscal.
        /// </summary>
        public virtual Registro60 CriarRegistros60() => Registro60.Criar()
            .ComModeloDocumento(DocumentoFiscal.Modelo.Modelo)
            .ComCancelado(DocumentoFiscal.Situacao.Is<Cancelado>())
            .ComDataEmissao(DocumentoFiscal.DataHoraEmissao)
            .ComValorTotal(DocumentoFiscal.Total)
            .ComCpfCnpjAdquirente(DocumentoFiscal.Pessoa.CpfCnpj)
            .ComNomeAdquirente(DocumentoFiscal.Pessoa.Nome)
            .ComChaveEletronica(DocumentoFiscal.ObterChaveAcesso())
            .ComContadorCupomFiscal(DocumentoFiscal.To<CupomFiscal>()?.Ccf.ToString())
            .ComContadorOrdemOperacao(DocumentoFiscal.Numero)
            .ComRegistros61(Registro61Builder.Criar()
                                .ComItens(((Movimentacao)DocumentoFiscal).Itens.OfType<IItemDocumentoFiscal>())
                                .ComActionObterProdutoServicoPorId(ActionObterProdutoServicoPorId)
                                .ComNaturezaOperacao(DocumentoFiscal.To<NotaFiscal>()?.NaturezaOperacao.Descricao)
                                .CriarRegistros61());
    }
}
