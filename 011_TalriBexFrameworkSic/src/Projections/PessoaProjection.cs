/*
 * Converts source people into PessoaConversao models. The base data is set first, then either
 * legal-entity or individual details, chosen from the length of Cnpj, then contact and address.
 * Any exception is logged with the person and yields null, and the list method drops those nulls
 * before materializing.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Cadastros.Pessoas;
using TalriBex.Framework.Models.Enums.Configuracoes;
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.ServicesSic.Objects.Pessoas;
using TalriBex.Framework.Models.Cadastros.Pessoas;

namespace TalriBex.FrameworkSic.Projections
{
    public static class PessoaProjection
    {
        /// <summary>
        /// Retorna a lista de pessoas convertidas para o modelo JSON.
        /// </summary>
        /// <param name="pessoas"></param>
        /// <returns></returns>
        public static IEnumerable<PessoaConversao> ProjectListModelAsConversao(this IEnumerable<Pessoa> pessoas)
        {
            // ToList materializes the result, so logging happens once, here, and the returned list
            // holds only successful conversions.
            return pessoas.Select(pessoa => ProjectModelAsConversao(pessoa)).Where(p => p.IsNotNull()).ToList();
        }

        /// <summary>
        /// Retorna a pessoa convertida para o modelo JSON.
        /// </summary>
        /// <param name="pessoa"></param>
        /// <returns></returns>
        private static PessoaConversao ProjectModelAsConversao(Pessoa pessoa)
        {
            try
            {
                PessoaConversao pessoaConversao = new PessoaConversao();
                pessoaConversao.SetarPessoa(pessoa.Id,
                                            true,
                                            pessoa.Nome,
                                            false,
                                            false,
                                            false,
                                            (TipoFornecedor)pessoa.Flags4.GetHashCode(),
                                            TipoProdutor.Nenhum,
                                            pessoa.Observacao,
                                            false);

                // A Cnpj longer than 11 characters selects the legal-entity path, with the trimmed
                // Cnpj and state registration. Eleven characters or fewer selects the individual
                // path, with identity and birth date. The length is measured before Trim, so
                // surrounding spaces count toward it.
                if (pessoa.Cnpj.IsNotNull() && pessoa.Cnpj.Length > 11)
                {
                    pessoaConversao.SetarPessoaJuridica(pessoa.Cnpj.Trim(), pessoa.InscricaoEstadual?.Trim());
                }
                else
                {
                    pessoaConversao.SetarPessoaFisica(pessoa.Cnpj.Trim(), pessoa.Identidade, pessoa.DataNascimento);
                }

                pessoaConversao.SetarContato(pessoa.Telefone, pessoa.Celular, pessoa.Email);
                // The second address argument is fixed at 0, and the remaining fields pass through
                // unchanged.
                pessoaConversao.SetarEndereco(pessoa.Cep,
                                              0,
                                              pessoa.Endereco,
                                              pessoa.Numero,
                                              pessoa.Complemento,
                                              pessoa.Bairro,
                                              pessoa.Estado,
                                              pessoa.Cidade);

                return pessoaConversao;
            }
            catch (Exception ex)
            {
                // Logs the type name, the message and the person, then returns null rather than
                // rethrowing.
                ErrorInfo.AdicionarLog(nameof(Pessoa), ex.Message, pessoa);
                return null;
            }
        }
    }
}
