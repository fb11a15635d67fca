/*
 * Builds query specifications that filter fiscal operations by CFOP code, either matching a single
 * code or any code in a given collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal
	{
    public class OperacaoFiscalSpecification
    {
        public static Specification<OperacaoFiscal> PorCfop(int codigoCfop)
        {
            return new DirectSpecification<OperacaoFiscal>(p => p.Cfop.Codigo.Equals(codigoCfop));
        }

        /// <summary>
        /// Cria uma especificação para pesquisar Operações Fiscais por uma lista de CFOPs.
        /// </summary>
        public static Specification<OperacaoFiscal> PorCfops(IEnumerable<int> codigosCfop)
        {
            // The lambda captures the collection itself, so Contains runs against its contents at
            // evaluation time.
            return new DirectSpecification<OperacaoFiscal>(p => codigosCfop.Contains(p.Cfop.Codigo));
        }
    }
}
