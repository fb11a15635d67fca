/*
 * Represents one service line of a contract as a text reference and a decimal value. It can also
 * hold the resolved service object, which is looked up from a caller-supplied list whose Id
 * matches the parsed reference. Instances come from the public constructor, or from Criar followed
 * by the chained Com setters. GetServico returns null until a lookup finds a match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos
{
    public class ServicoContrato
    {
        #region Membros

        /// <summary>
        /// Not set by either constructor; filled only by ComProdutoServicoEmpresa or
        /// PreencherServico.
        /// </summary>
        private ProdutoServicoEmpresa _servico;

        #endregion
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ServicoContrato()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServicoContrato(string produtoServicoEmpresaReferencia, decimal valor)
        {

            ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            Valor = valor;
        }

        #endregion
        #region Propriedades 

        public virtual string ProdutoServicoEmpresaReferencia { get; protected set; }
        public virtual decimal Valor { get; protected set; }

        #endregion
        #region Métodos

        /// <summary>
        /// The copy carries only the reference and value; the resolved _servico is not copied, so
        /// GetServico on the result is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ServicoContrato Build() =>
            new ServicoContrato(ProdutoServicoEmpresaReferencia, Valor);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ServicoContrato Criar() => new ServicoContrato();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ServicoContrato ComProdutoServicoEmpresa(IEnumerable<ProdutoServicoEmpresa> servicos)
        {
            // The reference is parsed inside the lambda, once per element compared. If nothing
            // matches, FirstOrDefault leaves _servico null. A null list makes FirstOrDefault throw
            // ArgumentNullException.
            _servico = servicos.FirstOrDefault(a => a.Id.Equals(HelperObjectId.TryParseReferencia(ProdutoServicoEmpresaReferencia)));

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ServicoContrato ComProdutoServicoEmpresaReferencia(string produtoServicoEmpresaReferencia)
        {
            // Changing the reference does not clear an already resolved _servico; call
            // PreencherServico again to match the new reference.
            ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ServicoContrato ComValor(decimal valor)
        {
            Valor = valor;

            return this;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoEmpresa GetServico() => _servico;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PreencherServico(IEnumerable<ProdutoServicoEmpresa> servicos)
        {
            // Same lookup as ComProdutoServicoEmpresa, without returning the instance for
            // chaining.
            _servico = servicos.FirstOrDefault(a => a.Id.Equals(HelperObjectId.TryParseReferencia(ProdutoServicoEmpresaReferencia)));
        }

        #endregion
    }
}
