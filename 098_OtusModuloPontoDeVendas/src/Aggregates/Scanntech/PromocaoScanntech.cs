/*
 * Defines a promotion stored in the collection named by CollectionName, with validity dates, a
 * usage limit and a counter of times applied. PodeAplicarPromocao compares that counter with
 * Limite, and IncrementarPromocaoAplicada advances it. The specification helpers start from
 * PorIdPromocao and chain as extension methods, each ANDing one more condition, e.g.
 * PorIdPromocao(id).PorEmpresa(empresa).PorVigenteDataAtual().
 */
using System;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum.Scanntech;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Otus.Modulo.PontoDeVendas.Aggregates.Scanntech
{
    [CollectionName("PromocoesScanntech")]
    [BsonIgnoreExtraElements]
    public class PromocaoScanntech : Entity
    {
        /// <summary>
        /// Ativo, versao and id go to the base Entity; they default to true, a zero TimeSpan and a
        /// default ObjectId.
        /// </summary>
        public PromocaoScanntech(ObjectId empresaReferencia, string idPromocao, string titulo, string descricao, TipoPromocao tipo, Detalhe detalhe, Autor autor, DateTime dataVigenciaInicial, DateTime dataVigenciaFinal, int limite, bool somentePessoaCadastrada, bool ativadaSomenteNaLeituraDeTicket, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id= new ObjectId()) : base(ativo, versao, id)
        {
            EmpresaReferencia = empresaReferencia;
            IdPromocao = idPromocao;
            Titulo = titulo;
            Descricao = descricao;
            Tipo = tipo;
            Detalhe = detalhe;
            Autor = autor;
            DataVigenciaInicial = dataVigenciaInicial;
            DataVigenciaFinal = dataVigenciaFinal;
            Limite = limite;
            SomentePessoaCadastrada = somentePessoaCadastrada;
            AtivadaSomenteNaLeituraDeTicket = ativadaSomenteNaLeituraDeTicket;
            // Split() breaks the title on whitespace, so a title "Leve 3 Pague 2" passes four
            // words to AdicionarInformacaoPesquisa; a null Titulo throws here.
            AdicionarInformacaoPesquisa(Titulo.Split());
        }
        [Index("EmpresaReferencia")]
        public ObjectId EmpresaReferencia { get; protected set; }
        public string IdPromocao { get; protected set; }
        public string Titulo { get; protected set; }
        public string Descricao { get; protected set; }
        public TipoPromocao Tipo { get; protected set; }
        public Detalhe Detalhe { get; protected set; }
        public Autor Autor { get; protected set; }
        public DateTime DataVigenciaInicial { get; protected set; }
        public DateTime DataVigenciaFinal { get; protected set; }
        public int Limite { get; protected set; }
        public bool SomentePessoaCadastrada { get; protected set; }
        public bool AtivadaSomenteNaLeituraDeTicket { get; protected set; }
        /// <summary>
        /// This counter has a public setter, so it can be assigned directly as well as advanced
        /// through IncrementarPromocaoAplicada.
        /// </summary>
        public int PromocaoAplicada { get; set; }

        public void IncrementarPromocaoAplicada()
        {
            PromocaoAplicada++;
        }

        public bool PodeAplicarPromocao
        {
            // A Limite of 0 means no cap. Otherwise, with Limite 3, the promotion applies while
            // the counter is 0, 1 or 2 and is refused at 3.
            get { return Limite == 0 || Limite > PromocaoAplicada; }
        }
    }

    public static class PromocaoScanntechSpecifications
    {
        public static ISpecification<PromocaoScanntech> PorIdPromocao(string idPromocao)
        {
            // This is the usual starting point of a chain; the other helpers only extend an
            // existing specification.
            return new DirectSpecification<PromocaoScanntech>(x => x.IdPromocao.Equals(idPromocao));
        }

        public static ISpecification<PromocaoScanntech> PorVigenteDataAtual(
            this ISpecification<PromocaoScanntech> specification)
        {
            // Both bounds are inclusive. They are compared with DateTime.Now, the local clock at
            // evaluation time.
            return new AndSpecification<PromocaoScanntech>(specification,
                   new DirectSpecification<PromocaoScanntech>(
                       x => x.DataVigenciaInicial <= DateTime.Now && x.DataVigenciaFinal >= DateTime.Now));
        }

        public static ISpecification<PromocaoScanntech> PorEmpresa(this ISpecification<PromocaoScanntech> specification,
            ObjectId empresaId)
        {
            return new AndSpecification<PromocaoScanntech>(specification,
                   new DirectSpecification<PromocaoScanntech>(x => x.EmpresaReferencia.Equals(empresaId)));
        }

        public static ISpecification<PromocaoScanntech> PorMeioPagamentoNull(
            this ISpecification<PromocaoScanntech> specification)
        {
            // Matches promotions with no payment-method condition, whether the list is null or
            // empty; PorMeioPagamentoNotNull matches exactly the opposite set.
            return new AndSpecification<PromocaoScanntech>(specification,
                   new DirectSpecification<PromocaoScanntech>(
                       x => x.Detalhe.Condicao.FormasPagamento == null || !x.Detalhe.Condicao.FormasPagamento.Any()));
        }

        public static ISpecification<PromocaoScanntech> PorMeioPagamentoNotNull(
            this ISpecification<PromocaoScanntech> specification)
        {
            return new AndSpecification<PromocaoScanntech>(specification,
                   new DirectSpecification<PromocaoScanntech>(
                       x => x.Detalhe.Condicao.FormasPagamento != null && x.Detalhe.Condicao.FormasPagamento.Any()));
        }
    }
}
