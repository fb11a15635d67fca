/*
 * Builds the optional Registro27 accounting record, which summarises the tax-substitution (ST)
 * items of a fiscal document. A caller gets an empty builder from Criar, supplies the items with
 * ComProdutos (which returns a fresh builder carrying them) and then calls CriaRegistro27. That
 * method keeps only the items whose Percentual implements the ST percentage interface, adds up
 * their ST base and ST value, and takes the MVA rate from the first of them. It returns null when
 * there are no ST items. Produtos is the only state, so CriaRegistro27 must come after
 * ComProdutos.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro27Builder
    {
        /// ***************************************************************************************************
        /// <summary>
        /// Propriedades/Atributos    
        /// </summary>
        /// ***************************************************************************************************

        #region Propriedades/Atributos

        public virtual IEnumerable<IItemDocumentoFiscalProduto> Produtos { get; protected set; }

        #endregion Propriedades/Atributos

        /// ***************************************************************************************************
        /// <summary>
        /// Construtor    
        /// </summary>
        /// ***************************************************************************************************

        #region Construtor

        private Registro27Builder()
        {
        }

        /// <summary>
        /// Only Build uses this constructor, to copy the configured items into the new instance.
        /// </summary>
        private Registro27Builder(IEnumerable<IItemDocumentoFiscalProduto> produtos)
        {
            Produtos = produtos;
        }

        #endregion Construtor

        /// ***************************************************************************************************
        /// <summary>
        ///     Metodos Que Constroem o Objeto
        ///     Funciona como um reset de objeto, pois todas as propriedades sao atribuidas novamente
        /// </summary>
        /// ***************************************************************************************************

        #region Metodos

        protected virtual Registro27Builder Build()
        {
            return new Registro27Builder(Produtos);
        }

        #endregion Metodos

        /// ***************************************************************************************************
        /// <summary>
        ///     Criar
        /// </summary>
        /// ***************************************************************************************************

        #region Criar

        public static Registro27Builder Criar()
        {
            return new Registro27Builder();
        }

        #endregion Criar

        /// ***************************************************************************************************
        /// <summary>
        ///     Funcoes para criar notas fiscal com alguns atributos pre definidos (oq é obrigatorio)
        /// </summary>
        /// ***************************************************************************************************

        #region Com

        public virtual Registro27Builder ComProdutos(IEnumerable<IItemDocumentoFiscalProduto> produtos)
        {
            // The current instance is also updated before Build returns a new one with the same
            // items, so both references see the list.
            Produtos = produtos;

            //reset
            return Build();
        }

        #endregion Com

        /// ***************************************************************************************************
        /// <summary>
        /// Construtor do Objeto    
        /// </summary>
        /// ***************************************************************************************************

        #region Construir Objeto

        public virtual Registro27 CriaRegistro27()
        {
            // The filter is deferred, so each Any, Sum and FirstOrDefault below runs it again over
            // Produtos. If Produtos is still null (Criar without ComProdutos), Where throws
            // ArgumentNullException.
            var produtosST = Produtos.Where(produto => produto.Percentual is IPercentualSubstituicaoTributaria);
            if (!produtosST.Any())
            {
                return null;
            }

            // An item whose conversion yields null adds 0 to the total; for example, ST bases of
            // 100 and 50 give a base of 150.
            var baseCalculoIcmsSt = Registro27.Criar().ComBaseCalculo(produtosST.Sum(produto => HelperObject.To<IPercentualSubstituicaoTributaria>(produto.Percentual)?.ValorBaseCalculoSt ?? 0));
            // Only the first ST item's percentage is read, so when items have different MVA rates
            // the record carries the first item's rate, or 0 if the conversion yields null.
            var percentualSt = HelperObject.To<IPercentualSubstituicaoTributaria>(produtosST.FirstOrDefault()?.Percentual);
            // The ST values are summed the same way as the base (18 and 9 give 27). Tipo de
            // lançamento and apuração are left null. Operação is "0" when any item in the full
            // list is fuel or lubricant, even one that is not an ST item, and null otherwise.
            return
                (Registro27) baseCalculoIcmsSt
                                .ComAliquota((percentualSt?.PercentualMva
                                              ?? 0))
                                .ComValorIcmsSubstituto(produtosST.Sum(produto => HelperObject.To<IPercentualSubstituicaoTributaria>(produto.Percentual)?.ValorSt ?? 0))
                                .ComTipoLancamento(null)
                                .ComApuracao(null)
                                .ComOperacao(Produtos.Any(produto => produto.Produto.IsCombustivelOuLubrificante()) ? "0" : null);
        }

        #endregion Construir Objeto
    }
}
