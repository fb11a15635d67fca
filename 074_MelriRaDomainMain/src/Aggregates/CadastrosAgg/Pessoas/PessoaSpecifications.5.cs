using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MongoDB.Bson;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MoreLinq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.InformacoesOticas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public static partial class PessoaSpecifications
    {        
        /// <summary>
        /// Retorna uma especificação de Pessoa que responde com a pessoa requerida pelo Id do Estrangeiro
        /// </summary>
        /// <param name="idEstrangeiro">Id do Estrangeiro</param>
        /// <returns>Especificação de Pessoa</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorIdEstrangeiro(string idEstrangeiro)
        {
            // The id is stripped of dots, slashes and hyphens before comparing, so stored values
            // must already be kept in that bare form. Only Estrangeiro records can match.
            Expression<Func<Pessoa, bool>> _expression = x => x is Estrangeiro && ((Estrangeiro)x).IdEstrangeiro == idEstrangeiro.RemoverPontoBarraHifen();
            return new DirectSpecification<Pessoa>(_expression);
        }


        /// <summary>
        /// Retorna uma especificação de Pessoa que responde com a pessoa requerida pelo Tipo de Consumidor
        /// </summary>       
        /// <returns>Especificação de Pessoa</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> Consumidor()
        {
            // This matches by runtime type only, with no filter on the active flag.
            Expression<Func<Pessoa, bool>> _expression = x => x is Consumidor;
            return new DirectSpecification<Pessoa>(_expression);
        }


        /// <summary>
        /// Retorna uma especificação de Pessoa que responde com a pessoa requerida pelo Data Cadastro Maior Igual
        /// </summary>
        /// <param name="dataCadastro">DataCadastro da Pessoa</param>
        /// <returns>Especificação de Pessoa</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorDataCadastroMaiorOuIgual(DateTime dataCadastro)
        {
            //id que com a mesma data da data do cadastro continue retornando o cadastro de Pessoa.
            ObjectId id = ObjectId.GenerateNewId(dataCadastro);

            // ObjectId values begin with their creation timestamp in seconds, so an id built from
            // dataCadastro orders before records created later. Comparing ids therefore filters by
            // registration time without a separate date field. The comparison resolves only to the
            // second.
            Expression<Func<Pessoa, bool>> _expression = pessoa => pessoa.Id >= id;
            return new DirectSpecification<Pessoa>(_expression);
        }


        /// <summary>
        /// Retorna uma especificação de Pessoa que atenda a Especificação e que não possua os Ids passados como parâmetro
        /// </summary>
        /// <param name="ids">Ids das Pessoas</param>
        /// <returns>Especificação de Pessoa</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorIdNotIn(this ISpecification<Pessoa> specification, IEnumerable<ObjectId> ids)
        {
            // An empty ids collection excludes nothing and leaves the base specification
            // unchanged. The result is combined with the incoming specification, so both
            // conditions must hold.
            Expression<Func<Pessoa, bool>> expression = p => !ids.Contains(p.Id);
            return new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(expression));
        }


        /// <summary>
        /// Retorna uma especificação de Pessoa que atenda a Especificação Tipo Física  e que contenha
        /// o Tipo passado como parâmetro
        /// </summary>
        /// <param name="tipo">Tipo solicitado</param>
        /// <returns>Especificação de Pessoa</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorGenero(TipoPessoaCadastro tipo)
        {
            // Both enums are cast to int, so matching relies on their numeric values rather than
            // their names. Only active Fisica records qualify.
            Expression<Func<Pessoa, bool>> _expression = x => x is Fisica && ((int)((Fisica)x).Tipo == (int)tipo) && x.Ativo;
            return new DirectSpecification<Pessoa>(_expression);
        }


        /// <summary>
        /// Retorna uma especificação de Pessoa que responde com a pessoa requerida pelo Id
        /// </summary>
        /// <param name="pessoaId">Id da Pessoa</param>
        /// <returns>Especificação de Pessoa</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Pessoa> PorId(string pessoaId)
        {
            // The string is converted to an ObjectId through the helper, so callers pass the
            // textual reference rather than an ObjectId.
            Expression<Func<Pessoa, bool>> _expression = x => x.Id == HelperObjectId.TryParseReferencia(pessoaId);
            return new DirectSpecification<Pessoa>(_expression);
        }


        /// <summary>
        /// Retorna uma especificação de Pessoa que atenda a Especificação e que Possua os Ids passados como parâmetro
        /// </summary>
        /// <returns>Especificação de Pessoa</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorIds(this ISpecification<Pessoa> specification, IEnumerable<ObjectId> ids)
        {
            // An empty ids collection matches no one, whatever the base specification selects.
            // Duplicate ids have no effect on the result.
            Expression<Func<Pessoa, bool>> expression = p => ids.Contains(p.Id);
            return new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(expression));
        }

        /// <summary>
        /// Retorna uma especificação de Pessoa que responde com a pessoa que possua créditos serviços
        /// </summary>
        /// <returns>Especificação de Pessoa</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorCreditoServico(this ISpecification<Pessoa> specification)
        {
            // This keeps people with at least one service credit entry, and is ANDed with the
            // given specification.
            Expression<Func<Pessoa, bool>> expression = x => x.CreditosServicos.Any();
            return new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(expression));
        }

        /// <summary>
        /// Retorna uma especificação de Pessoa que responde com a pessoa que possua informação ótica no período informado
        /// </summary>
        /// <returns>Especificação de Pessoa</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorInformacaoOticaPorPeriodo(DateTime dataInicial, DateTime dataFinal)
        {
            // The range is inclusive on both ends. dataInicial is cut to midnight, so a start of
            // 14:30 still matches prescriptions issued earlier that day. dataFinal goes through
            // ToFinalDia before comparing. A person matches if any single prescription falls in
            // the range, and only Fisica records whose Paciente is set are considered.
            Expression<Func<Pessoa, bool>> expression = x => x is Fisica && ((Fisica)x).Paciente != null && ((Fisica)x).Paciente.InformacaoOtica.Any(y => y.DataEmissao >= dataInicial.Date && y.DataEmissao <= dataFinal.ToFinalDia());
            return new DirectSpecification<Pessoa>(expression);
        }

        /// <summary>
        /// Retorna uma Especificação de Pessoa que responde com o Prescritor passado como parâmetro        
        /// </summary>
        /// <param name="prescritorReferencia">Id do prescritor que está sendo consultado</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorPrescritorInformacaoOtica(this ISpecification<Pessoa> specification, string prescritorReferencia)
        {
            // The reference string is parsed with the same helper as PorId, so it must be in the
            // form that helper accepts. Only Fisica records with a Paciente are examined, and one
            // matching prescription is enough.
            Expression<Func<Pessoa, bool>> expression = x => x is Fisica && ((Fisica)x).Paciente != null && ((Fisica)x).Paciente.InformacaoOtica.Any(y => y.PrescritorReferencia.Equals(HelperObjectId.TryParseReferencia(prescritorReferencia)));
            return new DirectSpecification<Pessoa>(expression);
        }
    }
}
