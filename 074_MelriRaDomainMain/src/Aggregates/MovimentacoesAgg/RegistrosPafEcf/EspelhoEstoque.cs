/*
 * Turns one product's identity data, tax codes, unit, CNPJ and a set of stock quantities into a
 * RegistroE2 record. Every property is a plain read/write wrapper over its field with no checks.
 * Obter reads the current property values each time it is called, so all of them should be set
 * before calling it.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf
{
    using System.Collections.Generic;
    using System.Linq;
    using Infrastructure.Crosscutting.Attribute;
    using Infrastructure.Crosscutting.Helper;
    using Core;
    using Domain.Core;
    using MongoDB.Bson;
    using Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
    using Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;

    public class EspelhoEstoque
    {
        private ObjectId _produtoServicoReferencia;
        private string _codigoDaMercadoriaOuProduto;
        private string _codigoEspecificadorSubstituicaoTributaria;
        private string _ncmNbs;
        private string _descricaoDaMercadoriaOuProduto;
        private string _unidade;
        private string _cnpj;
        /// <summary>
        /// May be null or empty. Obter treats both cases as a total quantity of zero.
        /// </summary>
        private IEnumerable<EstoqueQuantidade> _quantidades;
        
        public virtual ObjectId ProdutoServicoReferencia
        {
            get { return _produtoServicoReferencia; }
            set
            {
                _produtoServicoReferencia = value;
            }
        }

        public virtual string CodigoDaMercadoriaOuProduto
        {
            get { return _codigoDaMercadoriaOuProduto; }
            set
            {
                _codigoDaMercadoriaOuProduto = value;
            }
        }

        public virtual string CodigoEspecificadorSubstituicaoTributaria
        {
            get { return _codigoEspecificadorSubstituicaoTributaria; }
            set
            {
                _codigoEspecificadorSubstituicaoTributaria = value;
            }
        }

        /// <summary>
        /// NCM/NBS
        /// </summary>
        public virtual string NcmNbs
        {
            get { return _ncmNbs; }
            set
            {
                _ncmNbs = value;
            }
        }

        public virtual string DescricaoDaMercadoriaOuProduto
        {
            get { return _descricaoDaMercadoriaOuProduto; }
            set
            {
                _descricaoDaMercadoriaOuProduto = value;
            }
        }

        public virtual string Unidade
        {
            get { return _unidade; }
            set
            {
                _unidade = value;
            }
        }

        public virtual string Cnpj
        {
            get { return _cnpj; }
            set
            {
                _cnpj = value;
            }
        }

        public virtual IEnumerable<EstoqueQuantidade> Quantidades
        {
            get { return _quantidades; }
            set
            {
                _quantidades = value;
            }
        }

        /// <summary>
        /// The arguments go to RegistroE2 in this order: CNPJ, product code, substitution code,
        /// NCM/NBS, description, unit, total quantity, reference. The substitution code passes
        /// through ToStringEmptyWhenNull, and the other strings are passed as they are. The total
        /// adds up the Quantidade of every entry. For example, entries of 2.5 and 3 give 5.5. A
        /// null Quantidades short-circuits through ?. and the ?? turns it into decimal.Zero. The
        /// ObjectId reference is sent in its string form.
        /// </summary>
        public virtual RegistroE2 Obter()
        {
            return new RegistroE2(Cnpj, CodigoDaMercadoriaOuProduto, CodigoEspecificadorSubstituicaoTributaria.ToStringEmptyWhenNull(), NcmNbs, DescricaoDaMercadoriaOuProduto, Unidade, Quantidades?.Sum(x => x.Quantidade) ?? decimal.Zero, ProdutoServicoReferencia.ToString());
        }
    }
}
