/*
 * Defines a promotion entity stored in the PromocoesScanntech collection with an index on
 * EmpresaReferencia, plus reusable query specifications over it. The full constructor fills every
 * property and passes the title's words to the search data, while the parameterless constructor
 * leaves everything at defaults. Specifications combine with AND. PorIdPromocao or
 * PorPromocaoScanntech starts a chain, and the extension methods PorVigenteDataAtual and
 * PorEmpresa narrow it, so the order of the narrowing calls does not change the result.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum.Scanntech;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Scanntech
{
	[CollectionName("PromocoesScanntech")]
	public class PromocaoScanntech : Entity
	{
		public PromocaoScanntech(ObjectId empresaReferencia, string idPromocao, string titulo, string descricao, TipoPromocao tipo, Detalhe detalhe, Autor autor,
                                  DateTime dataVigenciaInicial, DateTime dataVigenciaFinal, int limite, bool somentePessoaCadastrada, bool ativadaSomenteNaLeituraDeTicket,
                                  bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
		{
		    // Passes the optional active flag, version and id to the base entity; when omitted,
		    // the record is active and the version and id keep their type defaults.
		    ActiveRecord(ativo, versao, id);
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
            // Split() with no arguments breaks on whitespace, so a title such as "Leve 3 Pague 2"
            // adds four terms; a null Titulo throws here.
            AdicionarInformacaoPesquisa(Titulo.Split());
		}

	    [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual String IdPromocao { get; protected set; }
        public virtual string Titulo { get; protected set; }
        public virtual string Descricao { get; protected set; }
        public virtual TipoPromocao Tipo { get; protected set; }
        public virtual Detalhe Detalhe { get; protected set; }
        public virtual Autor Autor { get; protected set; }
		public virtual DateTime DataVigenciaInicial { get; protected set; }
		public virtual DateTime DataVigenciaFinal { get; protected set; }
        public virtual int Limite { get; protected set; }
        public virtual Boolean SomentePessoaCadastrada { get; protected set; }
        public virtual Boolean AtivadaSomenteNaLeituraDeTicket { get; protected set; }

        public PromocaoScanntech()
        {
        }
    }

    public static class PromocaoScanntechSpecifications
    {
        public static ISpecification<PromocaoScanntech> PorIdPromocao(String idPromocao)
        {
            // string.Equals compares ordinally and is case-sensitive when the predicate runs in
            // memory.
            return new DirectSpecification<PromocaoScanntech>(x => x.IdPromocao.Equals(idPromocao));
        }

            
        public static ISpecification<PromocaoScanntech> PorPromocaoScanntech()
        {
            // Matches promotions with any non-empty IdPromocao; an id made only of spaces still
            // matches.
            return new DirectSpecification<PromocaoScanntech>(x => x.IdPromocao != null && x.IdPromocao != String.Empty);
        }


        public static ISpecification<PromocaoScanntech> PorVigenteDataAtual(this ISpecification<PromocaoScanntech> specification)
        {
            return new AndSpecification<PromocaoScanntech>
            (
                specification,
                new DirectSpecification<PromocaoScanntech>(x => x.DataVigenciaInicial <= DateTime.Now && x.DataVigenciaFinal >= DateTime.Now)
            );
        }

        public static ISpecification<PromocaoScanntech> PorEmpresa(this ISpecification<PromocaoScanntech> specification, ObjectId empresaId)
        {
            return new AndSpecification<PromocaoScanntech>(specification, new DirectSpecification<PromocaoScanntech>(x => x.EmpresaReferencia.Equals(empresaId)));
        }

    }

}
