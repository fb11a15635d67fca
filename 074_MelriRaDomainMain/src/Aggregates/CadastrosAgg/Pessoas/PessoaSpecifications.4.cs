/*
 * Builds query filters for Pessoa records as specification objects that wrap lambda expressions.
 * Extension methods take an existing specification and combine it with a new condition: PorBairro
 * and PorSemTipoCadatro use AndSpecification, which narrows the result, and PorEndereco uses
 * OrSpecification, which widens it. PorSegmentacao, PorEmail, PorCpf and PorCnpj instead return a
 * standalone DirectSpecification for the caller to compose. The private Funcao method maps each
 * TipoPessoaCadastro value to a role condition. No state is shared between calls, and each call
 * builds a new specification.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public static partial class PessoaSpecifications
    {
        #region Carteira

        /// <summary>
        /// Checks the runtime type before casting, so only a principal address of type
        /// EnderecoNacional can match. The stored Bairro is lowercased but the argument is compared
        /// as given. For example, Bairro "Centro" becomes "centro", which matches the argument
        /// "cent" but not "Cent".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorBairro(this ISpecification<Pessoa> specification,
                                                      string bairro)
        {
            Expression<Func<Pessoa, bool>> funcPorBairro =
                x => (x.Carteira.EnderecoPrincipal is EnderecoNacional) &&
                     ((EnderecoNacional) x.Carteira.EnderecoPrincipal).Bairro.ToLower().
                     Contains(bairro);

            // The result must satisfy both the incoming specification and the bairro condition.
            return new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(funcPorBairro));
        }

        #endregion

        #region Segmentação

        /// <summary>
        /// Parses the reference string once, inside the expression, with
        /// HelperObjectId.TryParseReferencia. The result is then compared with the Id of the
        /// segmentation type through Equals.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorSegmentacao(string tipoSegmentacaoReferencia)
        {
            return new DirectSpecification<Pessoa>(x => x.Segmentacao.Tipo.Id.Equals(HelperObjectId.
                                                                                         TryParseReferencia(
                                                                                             tipoSegmentacaoReferencia)));
        }

        #endregion

        #region Tipo

        /// <summary>
        /// Turns a role enum into a single condition, mostly a not-null test on the matching role
        /// property. For example, Fornecedor yields x.Fornecedor != null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Specification<Pessoa> Funcao(TipoPessoaCadastro tipoPessoa)
        {
            // Any enum value without a case here reaches the default branch and throws.
            switch (tipoPessoa)
            {
                case TipoPessoaCadastro.Cliente:
                    return new DirectSpecification<Pessoa>(x => x.Cliente != null);
                case TipoPessoaCadastro.Fornecedor:
                    return new DirectSpecification<Pessoa>(x => x.Fornecedor != null);
                case TipoPessoaCadastro.Transportadora:
                    return new DirectSpecification<Pessoa>(x => x.Transportadora != null);
                // Entregadores, Tecnicos and Vendedores return the results of other builders in
                // this class instead of an inline lambda.
                case TipoPessoaCadastro.Entregadores:
                    return Entregadores();
                // Roles held only by a Fisica are guarded with an "is Fisica" test before the
                // cast, so a Pessoa of another type does not match.
                case TipoPessoaCadastro.Frentistas:
                    return new DirectSpecification<Pessoa>(x => x is Fisica && ((Fisica) x).Frentista != null);
                case TipoPessoaCadastro.Tecnicos:
                    return Tecnicos();
                case TipoPessoaCadastro.Vendedores:
                    return Vendedores();
                case TipoPessoaCadastro.Contabilistas:
                    return new DirectSpecification<Pessoa>(x => x is Fisica && ((Fisica) x).Contabilista != null);
                case TipoPessoaCadastro.Prescritores:
                    return new DirectSpecification<Pessoa>(x => x is Fisica && ((Fisica)x).Prescritor != null);
                case TipoPessoaCadastro.Pacientes:
                    return new DirectSpecification<Pessoa>(x => x is Fisica && ((Fisica)x).Paciente != null);
                case TipoPessoaCadastro.Farmaceuticos:
                    return new DirectSpecification<Pessoa>(x => x is Fisica && ((Fisica) x).Farmaceutico != null);
                // "x is Pessoa" holds for any non-null Pessoa, so this case adds no role
                // restriction.
                case TipoPessoaCadastro.ClientePessoa:
                    return new DirectSpecification<Pessoa>(x => x is Pessoa);
                case TipoPessoaCadastro.ClienteJuridica:
                    return new DirectSpecification<Pessoa>(x => x is Juridica && ((Juridica) x).Convenio != null);
                case TipoPessoaCadastro.ClienteSeguradora:
                    return new DirectSpecification<Pessoa>(x => x is Juridica && ((Juridica) x).Seguradora != null);
                // Matching depends on the runtime type Emitente alone, with no property check.
                case TipoPessoaCadastro.ClienteEmitente:
                    return new DirectSpecification<Pessoa>(p => p is Emitente);
                // These two cases cast without a type test, unlike the guarded Fisica and Juridica
                // cases above.
                case TipoPessoaCadastro.ClienteColaboradores:
                    return new DirectSpecification<Pessoa>(p => ((Fisica)p).ColaboradorIndustria != null);
                case TipoPessoaCadastro.FornecedorAdmCartao:
                    return new DirectSpecification<Pessoa>(p => ((Juridica)p).AdministradoraCartao != null);
                default:
                    throw new ArgumentOutOfRangeException("tipoPessoa", tipoPessoa, null);
            }
        }

        #endregion

        #region Cliente Fornecedor Spedfiscal3.2
        /// <summary>
        /// ANDs the incoming specification with a condition that requires every listed role
        /// property to be null. The result is the set of Pessoa records that have none of the
        /// listed roles.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorSemTipoCadatro(this ISpecification<Pessoa> specification)
        {
            return new AndSpecification<Pessoa>(specification, PorSemTipoCadatroEmAlgumRegistroAdicionalSped());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Specification<Pessoa> PorSemTipoCadatroEmAlgumRegistroAdicionalSped()
        {
            // The condition mixes base properties with properties reached through unguarded casts
            // to both Fisica and Juridica. All fourteen null tests must hold for a record to
            // match.
            return new DirectSpecification<Pessoa>(x => x.Cliente == null &&
                                                        x.Fornecedor == null &&
                                                        x.Transportadora == null &&
                                                        ((Fisica)x).Frentista == null &&
                                                        ((Fisica)x).Entregador == null &&
                                                        ((Fisica)x).Contabilista == null &&
                                                        ((Fisica)x).Prescritor == null &&
                                                        ((Fisica)x).Paciente == null &&
                                                        ((Fisica)x).Farmaceutico == null &&
                                                        ((Fisica)x).Vendedor == null &&
                                                        ((Fisica)x).Tecnico == null &&
                                                        ((Juridica)x).Convenio == null &&
                                                        ((Juridica)x).AdministradoraCartao == null &&
                                                        ((Juridica)x).Seguradora == null);
        }
        #endregion

        #region EnderecoPrincipal

        /// <summary>
        /// Because this uses OrSpecification, a Pessoa that fails the incoming specification still
        /// matches when InformacoesPesquisa contains the given text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ISpecification<Pessoa> PorEndereco(this ISpecification<Pessoa> specification,
                                                          string informacao)
        {
            // Contains is applied to InformacoesPesquisa exactly as given, without changing its
            // case.
            Expression<Func<Pessoa, bool>> funcaoURL = pessoa =>
                pessoa.InformacoesPesquisa.Contains(informacao);
            return new OrSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(funcaoURL));
        }

        #endregion

        #region Email

        /// <summary>
        /// Matches on exact equality of the principal email address, with no case folding. The path
        /// Carteira.EmailPrincipal.Endereco is navigated inside the expression.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorEmail(string email)
        {
            return new DirectSpecification<Pessoa>(x => x.Carteira.EmailPrincipal.Endereco.Equals(email));
        }
        #endregion

        #region Cpf e Cnpj

        /// <summary>
        /// The argument is run through HelperString.RemoverPontoBarraHifen before it is compared
        /// with the stored Cpf. The "is Fisica" guard keeps Juridica records out.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorCpf(string cpf)
        {
            return new DirectSpecification<Pessoa>(x => x is Fisica && ((Fisica) x).Cpf.Equals(HelperString.RemoverPontoBarraHifen(cpf)));
        }

        /// <summary>
        /// Works the same way as PorCpf but for Juridica and Cnpj. The argument is normalized with
        /// the same helper before the equality check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorCnpj(string cnpj)
        {
            return new DirectSpecification<Pessoa>(x => x is Juridica && ((Juridica) x).Cnpj.Equals(HelperString.RemoverPontoBarraHifen(cnpj)));
        }

        #endregion
    }
}
